/*
 * Makes a Rigidbody-driven AI jump when it stands near a "JumpPoint"-tagged object, then restores
 * movement once it lands. Start caches the PerformanceCache and, one second later, DelayStart
 * collects the tagged points and begins polling TestForJump every checkInterval seconds. A
 * grounded, non-jumping AI within distToJumpPoint of a point triggers Jump, which runs DoJump at
 * once or after jumpDelayTime. isJumping and _LeftGround carry the jump state between polls, so a
 * landing counts only after a poll has seen the AI airborne.
 */
using UnityEngine;

namespace AIDesigner {
    [AddComponentMenu("AI Designer/Controllers/Jump Controller")]
    [RequireComponent(typeof(PerformanceCache))]
    [RequireComponent(typeof(MovementController))]
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(Awareness))]
    public class JumpController : Base {

        [Header("JUMP STRENGTH (Rigidbody Physics - Relative Force)")]
        public float upForce = 500;
        public float forwardForce = 300;
        [Header("WHEN TO CHECK JUMP POINTS? (HIGHER = LESS CPU USE)")]
        public float checkInterval = 0.3f;

        [Header("JUMP DELAY (ANIMATION)")]
        [Range(0, 3)]
        public float jumpDelayTime = 0.3f;

        [Header("HOW CLOSE TO JUMP POINT, TO JUMP?")]
        public float distToJumpPoint = 2.0f;
        public Color distanceColor = Color.yellow;

        [Header("COPY JUMP POINT'S ROTATION BEFORE JUMP?")]
        public bool jumpInPointDirection = true;

        private PerformanceCache _CachePerformance;
        private GameObject[] _JumpPoints;

        /// <summary>
        /// Squared radius, so distances compare without square roots; for example, 2.0 gives 4.0.
        /// It is set once in DelayStart, so later edits to distToJumpPoint do not change it.
        /// </summary>
        private float _DistanceSquared;
        /// <summary>
        /// Keeps a poll that runs during the jump delay, or before the force lifts the body, from
        /// being handled as a landing.
        /// </summary>
        private bool _LeftGround;

        [Header("RUNTIME DEBUG USE")]
        public bool isJumping = false;

        [Header("{ EFFECTS-BUILDER INTEGRATION }")]
        public string onJump = "";
        public string onJumpLand = "";

        public Transform currentJumpPoint;

        private void Start() {
            _CachePerformance = GetComponent<PerformanceCache>();
            Invoke("DelayStart", 1);
        }


        public void DelayStart() {
            _JumpPoints = GameObject.FindGameObjectsWithTag("JumpPoint");
            if (_JumpPoints == null || _JumpPoints.Length == 0) {
                Utils.LogWarning("Jump Controller", "No jump points set up in your scene, but your AI has a Jump Controller. Please add jump points that are tagged 'JumpPoint'");
                enabled = false;
            }
            _DistanceSquared = distToJumpPoint * distToJumpPoint;

            // The first poll comes after checkInterval seconds; larger values scan less often but
            // can start a jump later.
            InvokeRepeating("TestForJump", checkInterval, checkInterval);
        }


        public void TestForJump() {
            if (isJumping && _CachePerformance.awareMod.isInAir) {
                _LeftGround = true;
            }
            if (!isJumping && !_CachePerformance.awareMod.isInAir) {
                currentJumpPoint = GetNearestJumpPoint(_JumpPoints);  //find nearest point
                if (currentJumpPoint != null) {
                    Jump();
                    isJumping = true;
                }
            } else if (isJumping && !_CachePerformance.awareMod.isInAir) {
                // The AI is grounded yet still jumping, and no airborne poll has been seen, so the
                // jump is still pending.
                if (!_LeftGround) {
                    return;
                }
                _LeftGround = false;
                isJumping = false;
                PlayEffect(onJumpLand);
                if (_CachePerformance.moveMod.IsUsingNavMesh()) {
                    _CachePerformance.moveMod.Resume();
                }
                if (_CachePerformance.moveMod != null) {
                    _CachePerformance.moveMod.canRot = true;
                }
            }
        }


        public void Jump() {
            isJumping = true;
            // With zero delay the forces are applied in this call; otherwise isJumping already
            // blocks new jumps until DoJump runs.
            if (jumpDelayTime == 0.0f) {
                DoJump();
                return;
            }
            isJumping = true;
            Invoke("DoJump", jumpDelayTime);
        }


        public void DoJump() {
            // Cleared so that landing needs a fresh airborne observation after the forces below.
            _LeftGround = false;
            PlayEffect(onJump);

            if (_CachePerformance.moveMod.IsUsingNavMesh()) {
                _CachePerformance.moveMod.Stop();
            }
            if (jumpInPointDirection) {
                // Set before the forces because AddRelativeForce uses local axes, so forwardForce
                // then points along the jump point's forward axis.
                _CachePerformance.transform_cache.rotation = currentJumpPoint.rotation;
            }
            // These are single calls in the default force mode, so the lift depends on the
            // Rigidbody's mass and the physics timestep.
            _CachePerformance.rb.AddRelativeForce(Vector3.up * upForce);
            _CachePerformance.rb.AddRelativeForce(Vector3.forward * forwardForce);
            if (_CachePerformance.moveMod != null) {
                _CachePerformance.moveMod.canRot = false;
            }
        }


        private void PlayEffect(string effectName) {
            // An empty name skips playback, so a blank onJump or onJumpLand plays no effect.
            if (_CachePerformance.ebx != null && effectName != "") {
                _CachePerformance.ebx.Play(effectName);
            }
        }


        public Transform GetNearestJumpPoint(GameObject[] jumpPoints) {
            Transform tMin = null;
            float minDist = Mathf.Infinity;
            for (int t = 0; t < jumpPoints.Length;t++) {
                float dist = (_CachePerformance.transform_cache.position - jumpPoints[t].transform.position).sqrMagnitude;
                // Only points inside the radius count, and the strict < keeps the earlier point on
                // a tie. For example, with squared distances 5, 3 and 3 against a limit of 4, the
                // second point wins. The method returns null when no point qualifies.
                if (dist <= _DistanceSquared && dist < minDist) {
                    minDist = dist;
                    tMin = jumpPoints[t].transform;
                }
            }

            return tMin;
        }


        void OnDrawGizmosSelected() {
            Gizmos.color = distanceColor;
            // The sphere shows the same radius used to decide which jump points are close enough.
            Gizmos.DrawWireSphere(transform.position, distToJumpPoint);
        }

    }
}

/*
 * Caches references to an AI agent's sibling components and offers many one-call presets that
 * switch those components on or off together. Start fills the cache with GetComponent lookups,
 * finds a scene-wide ObjectPool, and only then sets isReady, so callers should wait for that flag
 * before using the presets. Each behaviour preset writes brain.pause and then sets the enabled
 * flag of the movement, target, health, signal, awareness and procedural-animation modules to
 * fixed values, skipping any module this object lacks. The physics presets zero the Rigidbody's
 * velocity, set isKinematic, and turn the first Collider found on the object on or off. Because
 * every preset assigns absolute values rather than toggling, the last preset called decides the
 * state, and several presets produce identical results.
 */
using UnityEngine;
namespace AIDesigner
{
    /// <summary>
    /// Holds its references as plain fields filled in Start; GetComponent searches only this
    /// GameObject, so the modules it switches must sit on the same object as this component.
    /// </summary>
    public class PerformanceCache : Base
    {
        /// <summary>
        /// Brain whose pause flag every behaviour preset writes; most presets read it without a
        /// null check, so Start must have found a Brain before they are called, while EnableAgent,
        /// DisableAgent and DisableAllMovingParts check it for null first.
        /// </summary>
        [HideInInspector]
        public Brain brain;
        [HideInInspector]
        public Transform transform_cache;
        /// <summary>
        /// The six modules the behaviour presets switch are moveMod, targetMod, healthMod,
        /// signalMod, awareMod and pa; each stays null when the matching component is absent, and
        /// every preset then skips that module instead of failing.
        /// </summary>
        [HideInInspector]
        public Awareness awareMod;
        [HideInInspector]
        public MovementController moveMod;
        [HideInInspector]
        public TargetController targetMod;
        [HideInInspector]
        public Health healthMod;
        [HideInInspector]
        public WanderController wanderMod;
        [HideInInspector]
        public FleeController fleeMod;
        [HideInInspector]
        public PatrolController patrolMod;
        [HideInInspector]
        public CoverController coverMod;
        [HideInInspector]
        public AISignalReceiver signalMod;
        /// <summary>
        /// Procedural animation module, the sixth switch in each behaviour preset; several pause
        /// presets leave it enabled so the agent keeps animating while its brain is paused.
        /// </summary>
        [HideInInspector]
        public ProceduralAnimator pa;
        [HideInInspector]
        public EffectsBuilder ebx;
        [HideInInspector]
        public Identity id;
        /// <summary>
        /// Scene-wide pool looked up with FindObjectOfType rather than on this object, so many
        /// agents can end up holding the same pool; null when the scene has none.
        /// </summary>
        [HideInInspector]
        public ObjectPool objectPool;
        [HideInInspector]
        public StanceManager stance;
        /// <summary>
        /// Cached CapsuleCollider; the physics presets do not read this field but call
        /// GetComponent&lt;Collider&gt;(), which returns whichever Collider Unity finds first on
        /// this object.
        /// </summary>
        [HideInInspector]
        public CapsuleCollider capCollider;
        /// <summary>
        /// Rigidbody used by the physics presets; when it is null they skip the velocity and
        /// kinematic steps but still switch the collider.
        /// </summary>
        [HideInInspector]
        public Rigidbody rb;
        [HideInInspector]
        public Animator avatar;
        /// <summary>
        /// False until the last step of Start; while it is false the cached fields may still be
        /// null, and presets that read brain directly would throw.
        /// </summary>
        [HideInInspector]
        public bool isReady;
        /// <summary>
        /// Clears brain.pause and leaves only awareness and procedural animation enabled, turning
        /// movement, targeting, health and signals off; it differs from PauseAwareAnim only in the
        /// pause flag.
        /// </summary>
        public void ResumeAwareAnim()
        {
            // The pause flag is written first and is the only step without a null guard, so a
            // missing Brain throws here before any module is changed.
            brain.pause = false;
            // Setting enabled on a Unity component runs OnEnable or OnDisable only when the value
            // actually changes, so repeating a preset does not re-run those callbacks.
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables targeting, health, signals and procedural animation, and
        /// disables movement and awareness; the module set matches PauseTargetHealthSignalAnim,
        /// with the brain running instead.
        /// </summary>
        public void ResumeTargetHealthSignalAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause and enables all six switched modules; unlike EnableAgent it reads
        /// brain without a null check, so it needs a Brain cached by Start.
        /// </summary>
        public void EnableAllMovingParts()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause and keeps movement, health, signals and procedural animation enabled
        /// while switching targeting and awareness off; PauseMoveHealthSignalAnim2 and
        /// PauseMoveHealthSignalAnim3 write exactly the same values.
        /// </summary>
        public void PauseMoveHealthSignalAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause, disables movement, signals and procedural animation, and leaves
        /// targeting, health and awareness enabled.
        /// </summary>
        public void PauseTargetHealthAware()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause but disables every module except procedural animation, so only the
        /// brain and the animator keep running; PauseAnim gives the same modules with the brain
        /// paused.
        /// </summary>
        public void ResumeAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause and disables movement, targeting, health and signals, leaving awareness
        /// and procedural animation enabled.
        /// </summary>
        public void PauseAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Makes the Rigidbody dynamic and turns the first Collider on; ReleaseBodyEnableCollider2
        /// writes the same values, and the collider step still runs when no Rigidbody exists.
        /// </summary>
        public void ReleaseBodyEnableCollider()
        {
            if (rb != null)
            {
                // Velocity is cleared before physics takes the body back, so it does not resume
                // with motion it carried before.
                rb.velocity = Vector3.zero;
                rb.isKinematic = false;
            }

            // Both calls return the first Collider on this object, which may be the cached capsule
            // or another collider; when none exists the step is skipped.
            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables movement, health, signals, awareness and procedural
        /// animation, and disables targeting, the same module set as
        /// ResumeMoveHealthSignalAwareAnim.
        /// </summary>
        public void ResumeMoveHealthSignalAwareAnimDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke("", 1765f);
        }

        /// <summary>
        /// Clears brain.pause, enables movement, health and awareness, and disables targeting,
        /// signals and procedural animation; the module values match ResumeMoveHealthAware and
        /// ResumeMoveHealthAwareDelayed2.
        /// </summary>
        public void ResumeMoveHealthAwareDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("OBJECT POOL", 56f);
        }

        /// <summary>
        /// Sets brain.pause, enables movement, targeting and health, and disables signals,
        /// awareness and procedural animation; PauseMoveTargetHealth2 writes the same values.
        /// </summary>
        public void PauseMoveTargetHealth()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause and enables only health, awareness and procedural animation, the same
        /// modules as ResumeHealthAwareAnim.
        /// </summary>
        public void ResumeHealthAwareAnimDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke("Target Controller", 1003f);
        }

        /// <summary>
        /// Clears brain.pause and enables all six modules, the same end state as
        /// EnableAllMovingParts, but checks brain for null so it can run on an object with no Brain
        /// or before Start has filled the cache.
        /// </summary>
        public void EnableAgent()
        {
            // The guard skips only the pause write; the module switches below still run when brain
            // is null.
            if (brain != null) brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables movement, signals, awareness and procedural animation, and
        /// disables targeting and health; ResumeMoveSignalAwareAnim2 is identical.
        /// </summary>
        public void ResumeMoveSignalAwareAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause and leaves health as the only enabled module, switching off movement,
        /// targeting, signals, awareness and procedural animation.
        /// </summary>
        public void PauseHealthDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("{PLAYER_NAME}", 1833f);
        }

        /// <summary>
        /// Clears brain.pause, enables movement, targeting and procedural animation, and disables
        /// health, signals and awareness; ResumeMoveTargetAnimDelayed sets the same modules.
        /// </summary>
        public void ResumeMoveTargetAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables movement, targeting, signals, awareness and procedural
        /// animation, and disables only health.
        /// </summary>
        public void PauseMoveTargetSignalAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause, keeps movement, awareness and procedural animation enabled, and
        /// disables targeting, health and signals.
        /// </summary>
        public void PauseMoveAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause and leaves health as the only enabled module, the same modules as
        /// PauseHealthDelayed with the brain running.
        /// </summary>
        public void ResumeHealthDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("HideMuzzleFlash", 932f);
        }

        /// <summary>
        /// Clears brain.pause, enables movement, health and awareness, and disables targeting,
        /// signals and procedural animation.
        /// </summary>
        public void ResumeMoveHealthAware()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables targeting, health, signals and procedural animation, and
        /// disables movement and awareness; PauseTargetHealthSignalAnim2,
        /// PauseTargetHealthSignalAnim3 and PauseTargetHealthSignalAnimDelayed write the same
        /// module values.
        /// </summary>
        public void PauseTargetHealthSignalAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables movement, health, signals and procedural animation, and
        /// disables targeting and awareness.
        /// </summary>
        public void ResumeMoveHealthSignalAnimDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke("", 90f);
        }

        /// <summary>
        /// Sets brain.pause and leaves health, awareness and procedural animation enabled while
        /// turning movement, targeting and signals off.
        /// </summary>
        public void PauseHealthAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Zeroes velocity and makes the Rigidbody kinematic so forces and gravity no longer move
        /// it, while the first Collider stays enabled and still takes part in collisions and
        /// raycasts; FreezeBodyEnableCollider2 is identical.
        /// </summary>
        public void FreezeBodyEnableCollider()
        {
            if (rb != null)
            {
                // Velocity is cleared before isKinematic is set, so the body stops where it is
                // this frame instead of keeping its last motion.
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables movement, targeting, health and signals, and disables
        /// awareness and procedural animation.
        /// </summary>
        public void ResumeMoveTargetHealthSignalDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("AIDesigner Global Flags", 1105f);
        }

        /// <summary>
        /// Makes the Rigidbody dynamic from rest and disables the first Collider;
        /// ReleaseBodyDisableCollider2, ReleaseBodyDisableCollider3 and ReleaseBodyDisableCollider4
        /// write the same values.
        /// </summary>
        public void ReleaseBodyDisableCollider()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = false;
            }

            if (GetComponent<Collider>() != null)
            {
                // If this was the object's only collider, a dynamic body that uses gravity no
                // longer rests on anything and falls through the ground.
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Pauses the brain when one exists and disables all six modules; the null guard lets it
        /// run before Start or on an object without a Brain, and DisableAllMovingParts does the
        /// same plus a delayed collider shutdown.
        /// </summary>
        public void DisableAgent()
        {
            // Only the pause write is guarded; the module switches run either way.
            if (brain != null) brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables targeting, signals and awareness, and disables movement,
        /// health and procedural animation; ResumeTargetSignalAwareDelayed2 sets the same modules.
        /// </summary>
        public void ResumeTargetSignalAwareDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("", 839f);
        }

        /// <summary>
        /// Unity message that fills the cache from components on this GameObject; GetComponent
        /// returns null for any type not attached, and the presets later skip those nulls.
        /// </summary>
        private void Start()
        {
            moveMod = GetComponent<MovementController>();
            awareMod = GetComponent<Awareness>();
            targetMod = GetComponent<TargetController>();
            healthMod = GetComponent<Health>();
            fleeMod = GetComponent<FleeController>();
            wanderMod = GetComponent<WanderController>();
            patrolMod = GetComponent<PatrolController>();
            coverMod = GetComponent<CoverController>();
            signalMod = GetComponent<AISignalReceiver>();
            pa = GetComponent<ProceduralAnimator>();
            id = GetComponent<Identity>();
            ebx = GetComponent<EffectsBuilder>();
            brain = GetComponent<Brain>();
            transform_cache = transform;
            rb = GetComponent<Rigidbody>();
            avatar = GetComponent<Animator>();
            capCollider = GetComponent<CapsuleCollider>();
            stance = GetComponent<StanceManager>();
            // Searches the whole scene, not this object, and returns the first active ObjectPool
            // found; the cast yields null when none exists.
            objectPool = (ObjectPool)FindObjectOfType(typeof(ObjectPool));
            // A missing pool is only reported through Utils.Log2; Start carries on and still marks
            // the agent ready.
            if (objectPool == null)
            {
                Utils.Log2("Object Pool", "Not found. Friendly Note: Make sure you really don't need it (e.g. Melee-only units).");
            }

            // Set last, so isReady turns true only after every lookup above has run.
            isReady = true;
        }

        /// <summary>
        /// Clears brain.pause and enables every switched module except targeting.
        /// </summary>
        public void ResumeMoveHealthSignalAwareAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables movement, targeting and health, and disables signals,
        /// awareness and procedural animation; ResumeMoveTargetHealth2 is identical.
        /// </summary>
        public void ResumeMoveTargetHealth()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Writes the same module values as ResumeTargetSignalAwareDelayed: brain running,
        /// targeting, signals and awareness on, movement, health and procedural animation off.
        /// </summary>
        public void ResumeTargetSignalAwareDelayed2()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("TK", 817f);
        }

        /// <summary>
        /// Writes the same values as PauseMoveHealthSignalAnim: brain paused, movement, health,
        /// signals and procedural animation on, targeting and awareness off.
        /// </summary>
        public void PauseMoveHealthSignalAnim2()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause and leaves only targeting and signals enabled; ResumeTargetSignal2 is
        /// identical.
        /// </summary>
        public void ResumeTargetSignal()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Zeroes velocity, makes the Rigidbody kinematic and disables the first Collider;
        /// FreezeBodyDisableCollider2 to FreezeBodyDisableCollider6 and DisableColliders write the
        /// same values.
        /// </summary>
        public void FreezeBodyDisableCollider()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables movement, targeting, signals and awareness, and disables
        /// health and procedural animation.
        /// </summary>
        public void ResumeMoveTargetSignalAware()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause and leaves only movement and awareness enabled.
        /// </summary>
        public void ResumeMoveAware()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause and disables all six modules, the same module state as ResumeNone.
        /// </summary>
        public void ResumeNoneDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("TK", 1761f);
        }

        /// <summary>
        /// Sets brain.pause and leaves only targeting and procedural animation enabled.
        /// </summary>
        public void PauseTargetAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same values as ReleaseBodyDisableCollider: dynamic body at zero velocity, first Collider
        /// off.
        /// </summary>
        public void ReleaseBodyDisableCollider2()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = false;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables movement, signals, awareness and procedural animation, and
        /// disables targeting and health.
        /// </summary>
        public void PauseMoveSignalAwareAnimDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke(" ' not found! - Did you spell it right? Case sensitive.", 1606f);
        }

        /// <summary>
        /// Clears brain.pause and leaves only signals and procedural animation enabled.
        /// </summary>
        public void ResumeSignalAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same values as PauseTargetHealthSignalAnim: brain paused, targeting, health, signals and
        /// procedural animation on, movement and awareness off.
        /// </summary>
        public void PauseTargetHealthSignalAnim2()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables movement, targeting and awareness, and disables health,
        /// signals and procedural animation.
        /// </summary>
        public void PauseMoveTargetAware()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Same values as PauseTargetHealthSignalAnim.
        /// </summary>
        public void PauseTargetHealthSignalAnim3()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same module values as PauseTargetHealthSignalAnim: brain paused, movement and awareness
        /// off, the other four on.
        /// </summary>
        public void PauseTargetHealthSignalAnimDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke("showing renders", 2f);
        }

        /// <summary>
        /// Sets brain.pause and leaves signals as the only enabled module, the same module state as
        /// PauseSignalDelayed.
        /// </summary>
        public void PauseSignal()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause and enables only health, awareness and procedural animation.
        /// </summary>
        public void ResumeHealthAwareAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables targeting, health and awareness, and disables movement,
        /// signals and procedural animation; ResumeTargetHealthAware sets the same modules.
        /// </summary>
        public void ResumeTargetHealthAwareDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("", 363f);
        }

        /// <summary>
        /// Sets brain.pause, enables movement, targeting and procedural animation, and disables
        /// health, signals and awareness.
        /// </summary>
        public void PauseMoveTargetAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables targeting, health and awareness, and disables movement,
        /// signals and procedural animation.
        /// </summary>
        public void ResumeTargetHealthAware()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Same values as FreezeBodyDisableCollider: kinematic body at zero velocity, first
        /// Collider off.
        /// </summary>
        public void FreezeBodyDisableCollider2()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause yet disables every module, so the brain is unpaused while no switched
        /// module runs until a later preset enables some.
        /// </summary>
        public void ResumeNone()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables movement, health and signals, and disables targeting,
        /// awareness and procedural animation.
        /// </summary>
        public void ResumeMoveHealthSignalDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("", 1310f);
        }

        /// <summary>
        /// Sets brain.pause and enables every module except targeting;
        /// PauseMoveHealthSignalAwareAnim2 and PauseMoveHealthSignalAwareAnimDelayed write the same
        /// module values.
        /// </summary>
        public void PauseMoveHealthSignalAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables movement, signals and awareness, and disables targeting,
        /// health and procedural animation.
        /// </summary>
        public void PauseMoveSignalAwareDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("[Disabled] (No Object Type Given) ( ", 574f);
        }

        /// <summary>
        /// Clears brain.pause and leaves only movement and health enabled.
        /// </summary>
        public void ResumeMoveHealth()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables movement, health and signals, and disables targeting,
        /// awareness and procedural animation.
        /// </summary>
        public void PauseMoveHealthSignal()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Same module values as PauseSignal: brain paused and signals the only enabled module.
        /// </summary>
        public void PauseSignalDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("HideMuzzleFlash", 965f);
        }

        /// <summary>
        /// Same values as ResumeMoveTargetHealth: brain running, movement, targeting and health on,
        /// the other three off.
        /// </summary>
        public void ResumeMoveTargetHealth2()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables targeting, health and procedural animation, and disables
        /// movement, signals and awareness.
        /// </summary>
        public void PauseTargetHealthAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same values as FreezeBodyDisableCollider.
        /// </summary>
        public void FreezeBodyDisableCollider3()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Shuts the agent down in two stages: it pauses the brain when one exists and disables all
        /// six modules now, then schedules DisableColliders to freeze the body and drop its
        /// collider later.
        /// </summary>
        public void DisableAllMovingParts()
        {
            // Guarded like DisableAgent, so this preset also runs when no Brain was found.
            if (brain != null) brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            // Unity calls DisableColliders on this component after 3 seconds of scaled game time,
            // so the body freezes three seconds after the modules stop; calling this preset twice
            // schedules two calls, which end in the same state.
            Invoke("DisableColliders", 3f);
        }

        /// <summary>
        /// Same module values as ResumeMoveHealthAware: brain running, movement, health and
        /// awareness on, targeting, signals and procedural animation off.
        /// </summary>
        public void ResumeMoveHealthAwareDelayed2()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("", 1485f);
        }

        /// <summary>
        /// Sets brain.pause while enabling all six modules, so only the pause flag differs from
        /// EnableAllMovingParts; PauseMoveTargetHealthSignalAwareAnim2 is identical.
        /// </summary>
        public void PauseMoveTargetHealthSignalAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause and leaves signals, awareness and procedural animation enabled, the
        /// same module state as PauseSignalAwareAnim.
        /// </summary>
        public void PauseSignalAwareAnimDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke("", 383f);
        }

        /// <summary>
        /// Same values as FreezeBodyDisableCollider.
        /// </summary>
        public void FreezeBodyDisableCollider4()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause and enables only health, signals and procedural animation.
        /// </summary>
        public void ResumeHealthSignalAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables movement, health, awareness and procedural animation, and
        /// disables targeting and signals.
        /// </summary>
        public void PauseMoveHealthAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same module values as PauseMoveHealthSignalAwareAnim: brain paused, every module but
        /// targeting enabled.
        /// </summary>
        public void PauseMoveHealthSignalAwareAnimDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke("", 474f);
        }

        /// <summary>
        /// Same values as PauseMoveHealthSignalAwareAnim.
        /// </summary>
        public void PauseMoveHealthSignalAwareAnim2()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause and leaves only targeting, signals and procedural animation enabled;
        /// PauseTargetSignalAnim2 is identical.
        /// </summary>
        public void PauseTargetSignalAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same values as ReleaseBodyDisableCollider.
        /// </summary>
        public void ReleaseBodyDisableCollider3()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = false;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Sets brain.pause, enables movement, targeting, signals and awareness, and disables
        /// health and procedural animation.
        /// </summary>
        public void PauseMoveTargetSignalAwareDelayed()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }

            Invoke("TK", 1027f);
        }

        /// <summary>
        /// Same values as ReleaseBodyEnableCollider: dynamic body at zero velocity with the first
        /// Collider on.
        /// </summary>
        public void ReleaseBodyEnableCollider2()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = false;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause and leaves only movement and signals enabled.
        /// </summary>
        public void ResumeMoveSignal()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Same values as PauseMoveTargetHealth: brain paused, movement, targeting and health on,
        /// the rest off.
        /// </summary>
        public void PauseMoveTargetHealth2()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Sets brain.pause and leaves only signals, awareness and procedural animation enabled.
        /// </summary>
        public void PauseSignalAwareAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same values as ResumeMoveSignalAwareAnim.
        /// </summary>
        public void ResumeMoveSignalAwareAnim2()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same values as PauseMoveTargetHealthSignalAwareAnim: brain paused with all six modules
        /// enabled.
        /// </summary>
        public void PauseMoveTargetHealthSignalAwareAnim2()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause and enables every module except procedural animation.
        /// </summary>
        public void PauseMoveTargetHealthSignalAware()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Same values as FreezeBodyDisableCollider.
        /// </summary>
        public void FreezeBodyDisableCollider5()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Same values as PauseTargetSignalAnim.
        /// </summary>
        public void PauseTargetSignalAnim2()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause, enables targeting, health, awareness and procedural animation, and
        /// disables movement and signals.
        /// </summary>
        public void ResumeTargetHealthAwareAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same module values as ResumeMoveTargetAnim: brain running, movement, targeting and
        /// procedural animation on, the rest off.
        /// </summary>
        public void ResumeMoveTargetAnimDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke(" // Identity Module // SetCharInfo() // Requested Field name not found! REQ: ( ", 886f);
        }

        /// <summary>
        /// Clears brain.pause, enables movement, targeting, signals and procedural animation, and
        /// disables health and awareness.
        /// </summary>
        public void ResumeMoveTargetSignalAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Sets brain.pause and leaves procedural animation as the only enabled module, so the
        /// agent keeps animating while everything else stops.
        /// </summary>
        public void PauseAnim()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause and enables only movement, awareness and procedural animation.
        /// </summary>
        public void ResumeMoveAwareAnimDelayed()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }

            Invoke("", 1369f);
        }

        /// <summary>
        /// Same values as ResumeTargetSignal.
        /// </summary>
        public void ResumeTargetSignal2()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Sets brain.pause and leaves awareness as the only enabled module.
        /// </summary>
        public void PauseAware()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }

        /// <summary>
        /// Same values as PauseMoveHealthSignalAnim.
        /// </summary>
        public void PauseMoveHealthSignalAnim3()
        {
            brain.pause = true;
            if (moveMod != null)
            {
                moveMod.enabled = true;
            }

            if (targetMod != null)
            {
                targetMod.enabled = false;
            }

            if (healthMod != null)
            {
                healthMod.enabled = true;
            }

            if (signalMod != null)
            {
                signalMod.enabled = true;
            }

            if (awareMod != null)
            {
                awareMod.enabled = false;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Same values as FreezeBodyEnableCollider: kinematic body at zero velocity with the first
        /// Collider still on.
        /// </summary>
        public void FreezeBodyEnableCollider2()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = true;
            }
        }

        /// <summary>
        /// Clears brain.pause and enables only targeting, awareness and procedural animation.
        /// </summary>
        public void ResumeTargetAwareAnim()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = true;
            }
        }

        /// <summary>
        /// Freezes the Rigidbody and disables the first Collider; DisableAllMovingParts reaches it
        /// only through a string passed to Invoke, so renaming it breaks that delayed call without
        /// any compile error.
        /// </summary>
        public void DisableColliders()
        {
            if (rb != null)
            {
                // Velocity is cleared before the switch to kinematic, so the body stops in place
                // rather than keeping its last motion.
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Same values as FreezeBodyDisableCollider.
        /// </summary>
        public void FreezeBodyDisableCollider6()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Same values as ReleaseBodyDisableCollider.
        /// </summary>
        public void ReleaseBodyDisableCollider4()
        {
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
                rb.isKinematic = false;
            }

            if (GetComponent<Collider>() != null)
            {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Clears brain.pause and leaves only targeting and awareness enabled.
        /// </summary>
        public void ResumeTargetAware()
        {
            brain.pause = false;
            if (moveMod != null)
            {
                moveMod.enabled = false;
            }

            if (targetMod != null)
            {
                targetMod.enabled = true;
            }

            if (healthMod != null)
            {
                healthMod.enabled = false;
            }

            if (signalMod != null)
            {
                signalMod.enabled = false;
            }

            if (awareMod != null)
            {
                awareMod.enabled = true;
            }

            if (pa != null)
            {
                pa.enabled = false;
            }
        }
    }
}

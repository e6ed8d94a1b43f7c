/*
 * Moves an agent toward a goal each physics step: it accelerates toward a target speed, turns
 * toward the point being chased, and either heads straight at the goal or steps through NavMesh
 * path corners. MoveTo checks a goal through PathToDestExists and fills destination, finalNavDest
 * and nPathWaypoints. FixedUpdate then reads those fields together with canMove, targetSpeed,
 * avoidingObstacle and setMoveLock. CollisionCheckTick periodically linecasts ahead to set an
 * avoidance direction, and a repeating EmitNoiseInterval alerts nearby non-allied Awareness
 * components while the agent moves. Nothing moves until DelayStart, invoked 0.1 s after Start,
 * records baseline values and clears setMoveLock, which starts true.
 */
using System;
using UnityEngine;

namespace AIDesigner
{
    [RequireComponent(typeof(Awareness))]
    [RequireComponent(typeof(PerformanceCache))]
    public class MovementController : Base
    {
        /// <summary>
        /// Filled in Awake from the required sibling PerformanceCache. Its transform_cache, avatar,
        /// awareMod and isReady are read throughout, so none of the movement code can run before
        /// Awake.
        /// </summary>
        private PerformanceCache PerfCache;
        /// <summary>
        /// The speed the motor is currently steering speed toward. AccelOrBrake clamps it to
        /// topSpeed, Brake and Stop set it to 0, and FixedUpdate sets it back to topSpeed in every
        /// unlocked step where the agent is farther than stopDistance from destination.
        /// </summary>
        public float targetSpeed;

        [Header("MOTOR TYPE")]
        public MotorType motorType;

        /// <summary>
        /// When set, FixedUpdate calls Brake in every step where the awareness module reports
        /// isInAir, so speed drops by brakeDeceleration per step while airborne.
        /// </summary>
        [Header("STOP MOVING IF IN AIR?")]
        public bool cutSpeedInAir;

        /// <summary>
        /// Overturn is tested each step with the dot product of the up vector and world down. When
        /// the agent is tilted past 90 degrees, stopIfOverturned engages the move lock and
        /// autoCorrectIfFlipped schedules FlipBack after 3 s.
        /// </summary>
        [Header("FIX UPSIDE DOWN (uses more CPU)")]
        public bool stopIfOverturned;
        public bool autoCorrectIfFlipped;

        /// <summary>
        /// Selects how goals are checked and followed (see eMethod). It also decides which arrival
        /// branch FixedUpdate runs and whether CollisionCheckTick and AnimateMovement act at all.
        /// </summary>
        [Header("PATHFINDING")]
        public eMethod pathfindingMethod;
        public bool drawPathDebug;
        /// <summary>
        /// Corner points from the last successful NavMesh path in PathToDestExists. FixedUpdate
        /// walks them by waypointIndex, and only Standard mode refills them.
        /// </summary>
        [HideInInspector]
        public Vector3[] nPathWaypoints;
        /// <summary>
        /// Index into nPathWaypoints of the corner currently held in destination. MoveTo resets it
        /// to 0 and FixedUpdate advances it on reaching each corner.
        /// </summary>
        private int waypointIndex;
        /// <summary>
        /// Goal stored through SetOriginalDestination, so that ResumeOriginalDestination can later
        /// replan to it with MoveTo.
        /// </summary>
        private Vector3 originalDestination;

        [Header("OBSTACLE AVOIDANCE")]
        public ObstacleAvoidance obstacleAvoidance;
        public Transform collisionSensorPosition;
        /// <summary>
        /// End points of the three sensor linecasts. CheckForCollisions recomputes them on each
        /// call from collisionSensorPosition and detectionDistance.
        /// </summary>
        private Vector3 sensorForward;
        private Vector3 sensorLeft;
        private Vector3 sensorRight;
        /// <summary>
        /// True from the first detected obstacle until ResetCollision runs avoidResetDelay seconds
        /// later. While it is true, FixedUpdate steers with avoidDirection instead of destination.
        /// </summary>
        private bool avoidingObstacle;
        /// <summary>
        /// Shared output of every sensor linecast; each cast overwrites it, so it holds only the
        /// most recent hit.
        /// </summary>
        private RaycastHit sensorHit;

        /// <summary>
        /// DelayStart forces this false for any method other than Standard; no other code in this
        /// class reads or writes it.
        /// </summary>
        [HideInInspector]
        public bool useNavMesh;

        [Header("MOVEMENT NOISE DISTANCE (ALERT ENEMY AI)")]
        public bool sendNoise;
        /// <summary>
        /// Guards StartSendingNoise so that its per-step calls from FixedUpdate schedule only one
        /// repeating EmitNoiseInterval. StopSendingNoise and OnDisable clear it.
        /// </summary>
        private bool isSendingNoise;

        [Header("Custom Script Events (Leave any blank = not using)")]
        public CustomScriptEvents customScriptEvents;

        [Header("CUSTOM PATHFINDING SCRIPTING")]
        public MovementEvents moveEvents;

        [Header("VEHICLE WHEEL CONTROL")]
        public bool spinWheelsOnMove;
        public Transform[] wheels;

        [Header("RUNTIME DEBUG USE")]
        public float speed;
        [HideInInspector]
        public float noise;
        /// <summary>
        /// Distance from the agent to destination, refreshed in each unlocked step and compared
        /// with stopDistance.
        /// </summary>
        public float distToDest;
        /// <summary>
        /// The point currently steered to: the goal itself in Simple or Custom mode, or the current
        /// path corner in Standard mode.
        /// </summary>
        public Vector3 destination;
        /// <summary>
        /// The overall goal last accepted by MoveTo. MoveTo skips replanning when asked for this
        /// same point again, and Vector3.zero here means no goal has been accepted yet.
        /// </summary>
        public Vector3 finalNavDest;
        /// <summary>
        /// Point to face, set by RotateTo; FixedUpdate uses it instead of destination while
        /// customRotation is set.
        /// </summary>
        [HideInInspector]
        public Vector3 rotDestination;
        /// <summary>
        /// Set true in any step with positive speed; cleared on final arrival, Stop or MoveLock.
        /// </summary>
        public bool isMoving;
        [HideInInspector]
        public bool hasArrived;
        private float almostArriveDistance;
        /// <summary>
        /// Gates AccelOrBrake. While it is false speed does not change, so after Stop the agent
        /// stays at zero, and after a failed path check it keeps translating at whatever speed it
        /// had.
        /// </summary>
        public bool canMove;
        private bool preventIdle;
        [HideInInspector]
        public bool moveForward;
        /// <summary>
        /// Set by RotateTo and cleared by no method of this class. Besides choosing rotDestination
        /// for facing, it makes a ForwardOnly motor move straight toward destination instead of
        /// along its own forward axis.
        /// </summary>
        public bool customRotation;
        /// <summary>
        /// When set, an agent that has arrived and fully stopped turns to face a point 5 units
        /// along match_trans's forward, so match_trans must be assigned first.
        /// </summary>
        [HideInInspector]
        public bool matchDestRotation;
        /// <summary>
        /// Inspector value captured by DelayStart and restored by the ResetMatchDestRotation
        /// methods.
        /// </summary>
        [HideInInspector]
        public bool originalMatchDestRotation;
        private Transform match_trans;
        /// <summary>
        /// originalLocalRot holds the inspector value of localRotOnArrive captured by DelayStart;
        /// the ResetLocalRotOnArrive methods copy it back.
        /// </summary>
        private bool localRotOnArrive;
        private bool originalLocalRot;
        private Quaternion destLocalRot;
        /// <summary>
        /// Must be true for FixedUpdate to apply any steering rotation other than the match
        /// rotation; MoveTo and RotateTo set it.
        /// </summary>
        private bool rotateToDestination;

        public void FastSpeed()
        {
            this.targetSpeed = 1447f;
        }
        public void EnableMatchDestRotation0()
        {
            this.matchDestRotation = true;
        }
        public void ResetLocalRotOnArrive0()
        {
            this.localRotOnArrive = this.originalLocalRot;
        }
        public void SetOriginalDestination0(Vector3 go_dest)
        {
            this.originalDestination = go_dest;
        }
        public void EnableMatchDestRotation()
        {
            this.matchDestRotation = true;
        }
        public void EmitNoiseFirstCall()
        {
            if (this.sendNoise)
            {
                RaycastHit[] array = Physics.SphereCastAll(this.PerfCache.transform_cache.position, this.baseNoiseDistance + this.noiseSpeedMultiplier * this.speed, this.PerfCache.transform_cache.up);
                for (int i = 1; i < array.Length; i++)
                {
                    RaycastHit raycastHit = array[i];
                    if (!(raycastHit.collider == null) && !(raycastHit.collider.GetComponent<Identity>() == null) && !(raycastHit.collider.GetComponent<Awareness>() == null) && !this.PerfCache.awareMod.IsObjectAlly(raycastHit.collider.GetComponent<Identity>().faction))
                    {
                        raycastHit.collider.GetComponent<Awareness>().ReceiveNoiseAlert(this.PerfCache.transform_cache.position);
                    }
                }
                return;
            }
            this.StopSendingNoise();
        }
        public void RefreshPathToOriginalDest()
        {
            this.canMove = false;
            this.targetSpeed = this.topSpeed;
            if (this.pathfindingMethod == MovementController.eMethod.Simple)
            {
                this.CalcNewPath3(this.originalDestination);
            }
        }
        /// <summary>
        /// FixedUpdate reads the position and forward of match_trans when matchDestRotation
        /// applies, so this must be called before that flag is enabled.
        /// </summary>
        public void SetMatchTransformRotation(Transform match_trans)
        {
            this.match_trans = match_trans;
        }
        public void DisableLocalRotOnArrive()
        {
            this.localRotOnArrive = false;
        }
        /// <summary>
        /// Makes the agent face rotDest instead of its movement target; with constantYRotation the
        /// point is moved to the agent's own height so only yaw changes. Because customRotation
        /// stays set afterwards, a ForwardOnly motor then moves toward destination with MoveTowards
        /// while facing rotDest.
        /// </summary>
        public void RotateTo(Vector3 rotDest)
        {
            if (this.constantYRotation)
            {
                rotDest = new Vector3(rotDest.x, this.PerfCache.transform_cache.position.y, rotDest.z);
            }
            this.rotDestination = rotDest;
            this.canRot = true;
            this.customRotation = true;
            this.rotateToDestination = true;
        }
        /// <summary>
        /// Cancels the repeating EmitNoiseInterval scheduled by StartSendingNoise and clears the
        /// flag, so a later StartSendingNoise can schedule it again. It does nothing when no emit
        /// is scheduled.
        /// </summary>
        public void StopSendingNoise()
        {
            if (this.isSendingNoise)
            {
                base.CancelInvoke("EmitNoiseInterval");
                this.isSendingNoise = false;
            }
        }
        public void DisableMatchDestRotation0()
        {
            this.matchDestRotation = false;
        }
        public void CalcNewPath(Vector3 go_dest)
        {
            bool flag = go_dest == Vector3.zero;
            if (flag)
            {
                go_dest = new Vector3(1579f, 204f, 1565f);
            }
            bool flag2 = this.finalNavDest == Vector3.zero || this.finalNavDest != go_dest;
            if (flag2)
            {
                bool flag3 = this.PathToDestExists(go_dest);
                if (flag3)
                {
                    bool flag4 = this.pathfindingMethod == eMethod.Standard;
                    if (flag4)
                    {
                        this.finalNavDest = go_dest;
                        this.destination = this.nPathWaypoints[0];
                        this.waypointIndex = 0;
                    }
                    else
                    {
                        this.destination = go_dest;
                        this.finalNavDest = go_dest;
                    }
                    this.canMove = false;
                    this.hasArrived = false;
                    this.rotateToDestination = true;
                }
                else
                {
                    this.canMove = false;
                }
            }
        }
        public void StartAvoidingObstacle()
        {
            this.avoidingObstacle = true;
        }
        public void EmitNoiseFirstCall0()
        {
            if (this.sendNoise)
            {
                RaycastHit[] array = Physics.SphereCastAll(this.PerfCache.transform_cache.position, this.baseNoiseDistance + this.noiseSpeedMultiplier * this.speed, this.PerfCache.transform_cache.up);
                for (int i = 1; i < array.Length; i++)
                {
                    RaycastHit raycastHit = array[i];
                    if (!(raycastHit.collider == null) && !(raycastHit.collider.GetComponent<Identity>() == null) && !(raycastHit.collider.GetComponent<Awareness>() == null) && !this.PerfCache.awareMod.IsObjectAlly(raycastHit.collider.GetComponent<Identity>().faction))
                    {
                        raycastHit.collider.GetComponent<Awareness>().ReceiveNoiseAlert(this.PerfCache.transform_cache.position);
                    }
                }
                return;
            }
            this.StopSendingNoise();
        }
        public bool HasAlmostArrivedAtDestination()
        {
            return this.hasAlmostArrived;
        }
        public void DisableMatchDestRotation1()
        {
            this.matchDestRotation = false;
        }
        public void StartSendingNoiseFirstCall()
        {
            bool flag = this.sendNoise && !this.isSendingNoise;
            if (flag)
            {
                base.InvokeRepeating("DoMeleeAttack", this.sendNoiseInterval, this.sendNoiseInterval);
                this.isSendingNoise = false;
            }
        }
        private void SendCustomEventMessage0(string functionName)
        {
            if (functionName != "RegenHealth")
            {
                base.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
            }
        }
        /// <summary>
        /// Invoked by FixedUpdate 3 s after an overturn is seen. It zeroes the x, y and z parts of
        /// the rotation, keeps w, and releases the move lock so the agent can drive again.
        /// </summary>
        public void FlipBack()
        {
            this.PerfCache.transform_cache.rotation = new Quaternion(0f, 0f, 0f, this.PerfCache.transform_cache.rotation.w);
            this.setMoveLock = false;
        }
        /// <summary>
        /// Freezes the agent. With setMoveLock set, FixedUpdate skips all movement and animation,
        /// so AnimateMovement is called here once to push the zero speed to the animator.
        /// </summary>
        public void MoveLock()
        {
            this.setMoveLock = true;
            this.speed = 0f;
            this.isMoving = false;
            this.AnimateMovement();
        }
        public void RotateTo0(Vector3 rotDest)
        {
            bool flag = this.constantYRotation;
            if (flag)
            {
                rotDest = new Vector3(rotDest.x, this.PerfCache.transform_cache.position.y, rotDest.z);
            }
            this.rotDestination = rotDest;
            this.canRot = true;
        }
        /// <summary>
        /// Restores topSpeed to the baseline captured in Awake or later changed with
        /// SetNewOriginalTopSpeed.
        /// </summary>
        public void SetTopSpeedOnMove()
        {
            this.topSpeed = this.originalTopSpeed;
        }
        public void StopMoving()
        {
            this.moveForward = false;
            this.canMove = true;
            this.hasArrived = true;
            this.hasAlmostArrived = false;
        }
        public void FlipBack0()
        {
            this.PerfCache.transform_cache.rotation = new Quaternion(1875f, 1346f, 1345f, this.PerfCache.transform_cache.rotation.w);
            this.setMoveLock = false;
        }
        public bool ArrivedAtDestination()
        {
            return this.hasArrived;
        }
        public void PreventCollisionsSecondCall()
        {
            bool flag = this.pathfindingMethod == eMethod.Simple || this.pathfindingMethod == MovementController.eMethod.Simple;
            if (flag)
            {
                bool flag2 = this.obstacleAvoidance != ObstacleAvoidance.None && this.HasDetectedCollision();
                if (flag2)
                {
                    bool flag3 = !this.avoidingObstacle;
                    if (flag3)
                    {
                        base.Invoke("ResetCollision", this.avoidResetDelay);
                    }
                    this.avoidDirection = (this.destination - this.collisionSensorPosition.position).normalized;
                    this.avoidingObstacle = true;
                }
            }
        }
        public void SetNewTopSpeed0(float speed)
        {
            this.topSpeed = speed;
        }
        public void ResetAcceleration0()
        {
            this.acceleration = this.originalAcceleration;
        }
        public void ResetTopSpeed0()
        {
            this.topSpeed = this.originalTopSpeed;
        }
        public void RotateTo1(Vector3 rotDest)
        {
            bool flag = this.constantYRotation;
            if (flag)
            {
                rotDest = new Vector3(rotDest.x, this.PerfCache.transform_cache.position.y, rotDest.z);
            }
            this.rotDestination = rotDest;
            this.canRot = false;
        }
        /// <summary>
        /// Schedules EmitNoiseInterval every sendNoiseInterval seconds, with the first call one
        /// interval later; with the default 2.5 s the first alert goes out 2.5 s after movement
        /// starts. FixedUpdate calls this in every moving step, so the isSendingNoise check is what
        /// keeps schedules from stacking.
        /// </summary>
        public void StartSendingNoise()
        {
            if (this.sendNoise && !this.isSendingNoise)
            {
                base.InvokeRepeating("EmitNoiseInterval", this.sendNoiseInterval, this.sendNoiseInterval);
                this.isSendingNoise = true;
            }
        }
        public void ResetMatchDestRotation0()
        {
            this.matchDestRotation = this.originalMatchDestRotation;
        }
        public bool UsingNavmesh()
        {
            return this.pathfindingMethod == eMethod.Standard;
        }
        public void PreventIdle0()
        {
            this.preventIdle = true;
        }
        public void ReleaseMoveLock()
        {
            this.setMoveLock = false;
        }
        /// <summary>
        /// Invoked by CollisionCheckTick avoidResetDelay seconds after the first hit of an
        /// avoidance period. It ends avoidance, so steering returns to destination.
        /// </summary>
        public void ResetCollision()
        {
            this.avoidingObstacle = false;
        }
        public void SetNewAcceleration(float speed)
        {
            this.acceleration = speed;
        }
        public void SetNewOriginalTopSpeed0(float speed)
        {
            this.originalTopSpeed = speed;
        }
        public void EngageMoveLock()
        {
            this.setMoveLock = true;
        }
        public void SetOriginalDestination(Vector3 go_dest)
        {
            this.originalDestination = go_dest;
        }
        public void SetOriginalDestination1(Vector3 go_dest)
        {
            this.originalDestination = go_dest;
        }
        public void KeepPathfindingOn()
        {
            bool flag = this.pathfindingMethod == eMethod.Simple || this.pathfindingMethod == MovementController.eMethod.Standard;
            if (flag)
            {
                bool flag2 = this.obstacleAvoidance != ObstacleAvoidance.None && this.CheckForCollisions();
                if (flag2)
                {
                    bool flag3 = !this.avoidingObstacle;
                    if (flag3)
                    {
                        base.Invoke("", this.avoidResetDelay);
                    }
                    this.avoidDirection = (this.destination - this.collisionSensorPosition.position).normalized;
                    this.avoidingObstacle = false;
                }
            }
        }
        /// <summary>
        /// Only lowers the target; AccelOrBrake then takes brakeDeceleration off speed per step, so
        /// with the default 0.5 a speed of 2 reaches 0 in 4 steps. While the agent is outside
        /// stopDistance, FixedUpdate puts targetSpeed back to topSpeed after its speed update, so a
        /// single call brakes for only one step there.
        /// </summary>
        public void Brake()
        {
            this.targetSpeed = 0f;
        }
        /// <summary>
        /// Casts up to three lines from the sensor: one straight ahead and, with
        /// ObstacleAvoidance.High, ahead-left and then ahead-right. Each ends detectionDistance
        /// forward, and the side lines are also shifted one unit sideways; with detectionDistance 1
        /// they point about 45 degrees off forward. Objects carrying ExcludeFromObstacleAvoidance
        /// never count, and a forward hit on the TargetController's currentTarget does not count
        /// either.
        /// </summary>
        private bool CheckForCollisions()
        {
            this.sensorForward = this.collisionSensorPosition.position + this.collisionSensorPosition.forward * this.detectionDistance;
            this.sensorLeft = this.collisionSensorPosition.position + this.collisionSensorPosition.forward * this.detectionDistance - this.collisionSensorPosition.right;
            this.sensorRight = this.collisionSensorPosition.position + this.collisionSensorPosition.forward * this.detectionDistance + this.collisionSensorPosition.right;
            // The side rays are tried only when the forward ray hits nothing. A forward hit on an
            // excluded object or on the current target returns false without checking the sides.
            if (Physics.Linecast(this.collisionSensorPosition.position, this.sensorForward, out this.sensorHit))
            {
                if (this.sensorHit.transform.gameObject.GetComponent<ExcludeFromObstacleAvoidance>() == null)
                {
                    if (base.GetComponent<TargetController>() != null)
                    {
                        if (base.GetComponent<TargetController>().currentTarget != this.sensorHit.transform.gameObject)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (this.obstacleAvoidance == ObstacleAvoidance.High)
                {
                    // The right ray is cast only if the left ray missed entirely; a left hit on an
                    // excluded object ends the check with false.
                    if (Physics.Linecast(this.collisionSensorPosition.position, this.sensorLeft, out this.sensorHit))
                    {
                        if (this.sensorHit.transform.gameObject.GetComponent<ExcludeFromObstacleAvoidance>() == null)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (Physics.Linecast(this.collisionSensorPosition.position, this.sensorRight, out this.sensorHit))
                        {
                            if (this.sensorHit.transform.gameObject.GetComponent<ExcludeFromObstacleAvoidance>() == null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        public void CalcNewPath0(Vector3 go_dest)
        {
            bool flag = go_dest == Vector3.zero;
            if (flag)
            {
                go_dest = new Vector3(1240f, 1286f, 973f);
            }
            bool flag2 = this.finalNavDest == Vector3.zero || this.finalNavDest != go_dest;
            if (flag2)
            {
                bool flag3 = this.PathToDestCustom(go_dest);
                if (flag3)
                {
                    bool flag4 = this.pathfindingMethod == eMethod.Standard;
                    if (flag4)
                    {
                        this.finalNavDest = go_dest;
                        this.destination = this.nPathWaypoints[0];
                        this.waypointIndex = 0;
                    }
                    else
                    {
                        this.destination = go_dest;
                        this.finalNavDest = go_dest;
                    }
                    this.canMove = true;
                    this.hasArrived = false;
                    this.rotateToDestination = false;
                }
                else
                {
                    this.canMove = false;
                }
            }
        }
        public void AllowIdle()
        {
            this.preventIdle = false;
        }
        public void UseOriginalAcceleration()
        {
            this.acceleration = this.originalAcceleration;
        }
        public void StopSendingNoise0()
        {
            bool flag = this.isSendingNoise;
            if (flag)
            {
                base.CancelInvoke("DelayStart");
            }
        }
        public void DisableMatchDestRotation2()
        {
            this.matchDestRotation = false;
        }
        /// <summary>
        /// Collects colliders within a radius of baseNoiseDistance plus noiseSpeedMultiplier times
        /// speed; with the defaults 1 and 10, a speed of 2 gives 21 units. A cast distance of zero
        /// keeps the query to that sphere around the agent. Each collider that has both Identity
        /// and Awareness, and whose faction IsObjectAlly returns false for, gets ReceiveNoiseAlert
        /// with this agent's position.
        /// </summary>
        public void EmitNoiseInterval()
        {
            if (this.sendNoise)
            {
                RaycastHit[] hits = Physics.SphereCastAll(this.PerfCache.transform_cache.position, this.baseNoiseDistance + this.noiseSpeedMultiplier * this.speed, this.PerfCache.transform_cache.up, 0f);
                foreach (var raycastHit in hits)
                {
                    if (!(raycastHit.collider == null) && !(raycastHit.collider.GetComponent<Identity>() == null) && !(raycastHit.collider.GetComponent<Awareness>() == null) && !this.PerfCache.awareMod.IsObjectAlly(raycastHit.collider.GetComponent<Identity>().faction))
                    {
                        raycastHit.collider.GetComponent<Awareness>().ReceiveNoiseAlert(this.PerfCache.transform_cache.position);
                    }
                }
            }
            else
            {
                this.StopSendingNoise();
            }
        }
        public void StopSendingNoise1()
        {
            bool flag = this.isSendingNoise;
            if (flag)
            {
                base.CancelInvoke("");
            }
        }
        public void UseOriginalAcceleration0()
        {
            this.acceleration = this.originalAcceleration;
        }
        /// <summary>
        /// Returns the array held by this component, so any change a caller makes to it alters the
        /// path that FixedUpdate follows.
        /// </summary>
        public Vector3[] GetPathNodes()
        {
            return this.nPathWaypoints;
        }
        public Vector3[] GetAllWaypoints()
        {
            return this.nPathWaypoints;
        }
        public void CalcNewPath1(Vector3 go_dest)
        {
            bool flag = go_dest == Vector3.zero;
            if (flag)
            {
                go_dest = new Vector3(6f, 1419f, 289f);
            }
            bool flag2 = this.finalNavDest == Vector3.zero || this.finalNavDest != go_dest;
            if (flag2)
            {
                bool flag3 = this.PathToDestCustom(go_dest);
                if (flag3)
                {
                    bool flag4 = this.pathfindingMethod == MovementController.eMethod.Simple;
                    if (flag4)
                    {
                        this.finalNavDest = go_dest;
                        this.destination = this.nPathWaypoints[1];
                        this.waypointIndex = 1;
                    }
                    else
                    {
                        this.destination = go_dest;
                        this.finalNavDest = go_dest;
                    }
                    this.canMove = false;
                    this.hasArrived = true;
                    this.rotateToDestination = false;
                }
                else
                {
                    this.canMove = false;
                }
            }
        }
        /// <summary>
        /// Defers setup to DelayStart by 0.1 s. Until then setMoveLock keeps its initial true
        /// value, and FixedUpdate does nothing.
        /// </summary>
        private void Start()
        {
            base.Invoke("DelayStart", 0.1f);
        }
        public Vector3[] GetAllWaypoints0()
        {
            return this.nPathWaypoints;
        }
        /// <summary>
        /// Starts the repeating obstacle check every obstacleAvoidanceUpdateTime seconds. Its 1 s
        /// first delay lets DelayStart run first, and DelayStart sets obstacleAvoidance to None
        /// when there is no sensor transform, so the check never reaches the sensor in that case.
        /// </summary>
        private void OnEnable()
        {
            base.InvokeRepeating("CollisionCheckTick", 1f, this.obstacleAvoidanceUpdateTime);
        }
        /// <summary>
        /// The integer overload of Random.Range excludes its upper bound, so the offset is -2, -1,
        /// 0 or 1. The offset point goes to MoveTo; the strafe parameter becomes -1 for a negative
        /// offset and 1 for a positive one, and a zero offset leaves the parameter as it was while
        /// still calling MoveTo.
        /// </summary>
        public void Strafe()
        {
            float sideOffset = UnityEngine.Random.Range(-2, 2);
            Vector3 go_dest = this.PerfCache.transform_cache.TransformPoint(this.PerfCache.transform_cache.right * sideOffset);
            this.MoveTo(go_dest);
            if (this.updateAnimator)
            {
                if (sideOffset < 0f)
                {
                    this.PerfCache.avatar.SetInteger(this.animatorStrafeName, -1);
                }
                else
                {
                    if (sideOffset > 0f)
                    {
                        this.PerfCache.avatar.SetInteger(this.animatorStrafeName, 1);
                    }
                }
            }
        }
        public void EnableLocalRotOnArrive()
        {
            this.localRotOnArrive = true;
        }
        /// <summary>
        /// Runs one physics step. First come the optional air braking and overturn check. Then,
        /// only when unlocked and the cache is ready: speed update, arrival or waypoint advance,
        /// rotation, translation, wheel spin, noise and the animator update, in that order.
        /// </summary>
        private void FixedUpdate()
        {
            // Brake here affects only this step's AccelOrBrake, because the distance check further
            // down puts targetSpeed back to topSpeed whenever the agent is still outside
            // stopDistance.
            if (this.cutSpeedInAir && this.PerfCache.awareMod != null && this.PerfCache.awareMod.isInAir)
            {
                this.Brake();
            }
            // A positive dot product of up with world down means the agent is tilted more than 90
            // degrees from upright.
            if ((this.PerfCache.transform_cache != null && this.stopIfOverturned) || this.autoCorrectIfFlipped)
            {
                if (Vector3.Dot(this.PerfCache.transform_cache.up, Vector3.down) > 0f)
                {
                    if (this.autoCorrectIfFlipped)
                    {
                        base.Invoke("FlipBack", 3f);
                    }
                    if (this.stopIfOverturned)
                    {
                        this.setMoveLock = true;
                    }
                }
            }
            // Nothing below runs while the lock is on (MoveLock, an overturn, or the time before
            // DelayStart) or until the cache reports isReady. During that time distToDest and the
            // animator are not refreshed.
            if (!this.setMoveLock && this.PerfCache.isReady)
            {
                this.distToDest = Vector3.Distance(this.PerfCache.transform.position, this.destination);
                if (this.canMove)
                {
                    // Speed changes only when canMove is set; otherwise it keeps its current value
                    // and the translation below continues at it.
                    this.AccelOrBrake(this.targetSpeed);
                }
                if (this.distToDest <= this.stopDistance)
                {
                    if (this.pathfindingMethod == eMethod.Standard)
                    {
                        // Example with four corners (indexes 0 to 3): reaching corners 0, 1 and 2
                        // each moves destination to the next corner, and reaching corner 3, the
                        // last, brakes and marks arrival. With Custom, neither this branch nor the
                        // Simple one runs, so arrival is never flagged here.
                        if (this.waypointIndex >= this.nPathWaypoints.Length - 1)
                        {
                            this.Brake();
                            this.hasArrived = true;
                            this.isMoving = false;
                            this.StopSendingNoise();
                        }
                        else
                        {
                            this.waypointIndex++;
                            this.destination = this.nPathWaypoints[this.waypointIndex];
                            this.targetSpeed = this.topSpeed;
                            this.hasArrived = false;
                        }
                    }
                    // Simple mode heads straight at the goal, so reaching destination is final
                    // arrival.
                    if (this.pathfindingMethod == eMethod.Simple)
                    {
                        this.Brake();
                        this.hasArrived = true;
                        this.isMoving = false;
                        this.StopSendingNoise();
                    }
                }
                else
                {
                    // Outside stopDistance the agent is driven back toward topSpeed; this is how a
                    // new destination restarts motion after an arrival braked it.
                    this.hasArrived = false;
                    this.targetSpeed = this.topSpeed;
                }
                if (this.PerfCache.transform_cache != null && this.canRot)
                {
                    // Facing match_trans takes precedence once the agent has arrived and fully
                    // stopped. Speed must be exactly 0, which AccelOrBrake produces by snapping to
                    // targetSpeed.
                    if (this.matchDestRotation && this.hasArrived && this.speed == 0f)
                    {
                        this.PerfCache.transform_cache.LookAt(this.match_trans.position + this.match_trans.forward * 5f);
                    }
                    else
                    {
                        if (this.rotateToDestination)
                        {
                            if (this.avoidingObstacle)
                            {
                                this.RotateToMoveDest(this.avoidDirection);
                            }
                            else
                            {
                                // A facing target set by RotateTo overrides facing the movement
                                // destination.
                                if (!this.customRotation)
                                {
                                    this.RotateToMoveDest(this.destination);
                                }
                                else
                                {
                                    if (this.customRotation)
                                    {
                                        this.RotateToMoveDest(this.rotDestination);
                                    }
                                }
                            }
                        }
                    }
                }
                if (this.PerfCache.transform_cache != null && this.speed > 0f)
                {
                    // The move event is sent in every step with positive speed, not once per move.
                    this.SendCustomEventMessage(this.customScriptEvents.functionOnMove);
                    if (this.motorType == MotorType.ForwardOnly)
                    {
                        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this
                        // moves speed units per second along the agent's local forward axis; a
                        // speed of 2 with a 0.02 s step moves 0.04 units.
                        if (!this.customRotation)
                        {
                            this.PerfCache.transform_cache.Translate(0f, 0f, Time.deltaTime * this.speed, Space.Self);
                        }
                        else
                        {
                            // With a custom facing, the agent slides straight toward destination
                            // regardless of where it faces. Only ForwardOnly translates here; this
                            // method does not move other motor types.
                            this.PerfCache.transform_cache.position = Vector3.MoveTowards(this.PerfCache.transform_cache.position, this.destination, this.speed * Time.deltaTime);
                        }
                    }
                    if (this.spinWheelsOnMove && this.wheels != null && this.wheels.Length != 0)
                    {
                        for (int i = 0; i < this.wheels.Length; i++)
                        {
                            // A speed of 2, the default multiplier of 30 and a 0.02 s step turn
                            // each wheel 1.2 degrees.
                            this.wheels[i].Rotate(Vector3.right, Time.deltaTime * this.speed * this.wheelSpinSpeedMultiplier);
                        }
                    }
                    this.isMoving = true;
                    // Called in every moving step; the isSendingNoise guard inside keeps a single
                    // schedule.
                    this.StartSendingNoise();
                }
                this.AnimateMovement();
            }
        }
        /// <summary>
        /// Moves speed toward targetSpeed by a fixed amount per physics step, not scaled by time:
        /// acceleration when below, brakeDeceleration when above, snapping to the target instead of
        /// overshooting. With acceleration 0.01, going from 0 to a topSpeed of 2 takes 200 steps,
        /// which is 4 s at 50 steps per second.
        /// </summary>
        private void AccelOrBrake(float targetSpeed)
        {
            // The cap keeps any requested speed within topSpeed, so moving faster requires raising
            // topSpeed first.
            if (targetSpeed > this.topSpeed)
            {
                this.targetSpeed = this.topSpeed;
            }
            else
            {
                if (this.targetSpeed != targetSpeed)
                {
                    this.targetSpeed = targetSpeed;
                }
            }
            if (this.speed < this.targetSpeed)
            {
                // The snapping step sends no event, so functionOnAccelerate fires only on whole
                // increments; for example, speed 1.995 with target 2 and acceleration 0.01 snaps
                // to 2 silently.
                if (this.speed + this.acceleration > this.targetSpeed)
                {
                    this.speed = this.targetSpeed;
                }
                else
                {
                    this.SendCustomEventMessage(this.customScriptEvents.functionOnAccelerate);
                    this.speed += this.acceleration;
                }
            }
            else
            {
                if (this.speed > this.targetSpeed)
                {
                    // Slowing follows the same pattern: functionOnDecelerate fires only on full
                    // brakeDeceleration steps, and the last partial step snaps silently.
                    if (this.speed - this.brakeDeceleration < this.targetSpeed)
                    {
                        this.speed = this.targetSpeed;
                    }
                    else
                    {
                        this.SendCustomEventMessage(this.customScriptEvents.functionOnDecelerate);
                        this.speed -= this.brakeDeceleration;
                    }
                }
            }
        }
        public void StartAvoidingObstacle0()
        {
            this.avoidingObstacle = true;
        }
        public void SetDestLocalRotation(Quaternion q_to)
        {
            this.destLocalRot = q_to;
        }
        public void DisableMatchDestRotation3()
        {
            this.matchDestRotation = false;
        }
        public void DisableMatchDestRotation4()
        {
            this.matchDestRotation = false;
        }
        public void PreventIdle()
        {
            this.preventIdle = true;
        }
        public void ResetLocalRotOnArrive1()
        {
            this.localRotOnArrive = this.originalLocalRot;
        }
        public void ResetMatchDestRotation()
        {
            this.matchDestRotation = this.originalMatchDestRotation;
        }
        public void RotateTo2(Vector3 rotDest)
        {
            bool flag = this.constantYRotation;
            if (flag)
            {
                rotDest = new Vector3(rotDest.x, this.PerfCache.transform_cache.position.y, rotDest.z);
            }
            this.rotDestination = rotDest;
            this.canRot = true;
        }
        public void SetNewTopSpeed1(float mSpeed)
        {
            this.topSpeed = mSpeed;
        }
        /// <summary>
        /// Re-enables speed control at topSpeed. In Standard mode it also replans through MoveTo
        /// toward the destination field, the corner currently steered to, which on success replaces
        /// nPathWaypoints and finalNavDest with a path ending at that corner.
        /// </summary>
        public void Resume()
        {
            this.canMove = true;
            this.targetSpeed = this.topSpeed;
            if (this.pathfindingMethod == eMethod.Standard)
            {
                this.MoveTo(this.destination);
            }
        }
        public void AllowIdle0()
        {
            this.preventIdle = false;
        }
        public void SetDestLocalRotation0(Quaternion q_to)
        {
            this.destLocalRot = q_to;
        }
        public void PreventCollisionsFirstCall()
        {
            bool flag = this.pathfindingMethod == eMethod.Simple || this.pathfindingMethod == MovementController.eMethod.Simple;
            if (flag)
            {
                bool flag2 = this.obstacleAvoidance != ObstacleAvoidance.None && this.HasDetectedCollision();
                if (flag2)
                {
                    bool flag3 = !this.avoidingObstacle;
                    if (flag3)
                    {
                        base.Invoke("Goal", this.avoidResetDelay);
                    }
                    this.avoidDirection = (this.destination - this.collisionSensorPosition.position).normalized;
                    this.avoidingObstacle = false;
                }
            }
        }
        public void ResetMatchDestRotation1()
        {
            this.matchDestRotation = this.originalMatchDestRotation;
        }
        public void MoveForwardOnly()
        {
            this.moveForward = true;
            this.canMove = true;
            this.hasArrived = false;
            this.hasAlmostArrived = false;
        }
        public void SetNewTopSpeed(float mSpeed)
        {
            this.topSpeed = mSpeed;
        }
        public void SetTopSpeedMultiplier0(float multi)
        {
            this.topSpeed = this.originalTopSpeed * multi;
        }
        public bool AlmostArrivedAtDestination0()
        {
            return this.hasAlmostArrived;
        }
        public void KeepPathfindingOn0()
        {
            bool flag = this.pathfindingMethod == eMethod.Simple || this.pathfindingMethod == MovementController.eMethod.Standard;
            if (flag)
            {
                bool flag2 = this.obstacleAvoidance != ObstacleAvoidance.None && this.CheckForCollisions();
                if (flag2)
                {
                    bool flag3 = !this.avoidingObstacle;
                    if (flag3)
                    {
                        base.Invoke("UpdatePlayerArrays", this.avoidResetDelay);
                    }
                    this.avoidDirection = (this.destination - this.collisionSensorPosition.position).normalized;
                    this.avoidingObstacle = true;
                }
            }
        }
        public bool AlmostArrivedAtDestination()
        {
            return this.hasAlmostArrived;
        }
        public bool UsingSimplePathfinding()
        {
            return this.pathfindingMethod == eMethod.Simple;
        }
        public bool AlmostArrivedAtDestination1()
        {
            return this.hasAlmostArrived;
        }
        public void UseOriginalAcceleration1()
        {
            this.acceleration = this.originalAcceleration;
        }
        public void SetMatchTransformRotation0(Transform match_trans)
        {
            this.match_trans = match_trans;
        }
        public void ResetLocalRotOnArrive()
        {
            this.localRotOnArrive = this.originalLocalRot;
        }
        public void RefreshPathToOriginalDest0()
        {
            this.canMove = false;
            this.targetSpeed = this.topSpeed;
            bool flag = this.pathfindingMethod == MovementController.eMethod.Simple;
            if (flag)
            {
                this.CalcNewPath1(this.originalDestination);
            }
        }
        /// <summary>
        /// Shows only the base noise radius, its size at zero speed. While moving,
        /// EmitNoiseInterval uses a radius larger by noiseSpeedMultiplier times speed.
        /// </summary>
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = this.noiseDistColor;
            Gizmos.DrawWireSphere(base.transform.position, this.baseNoiseDistance);
        }
        private void AnimateMovement0()
        {
            bool flag = this.PerfCache.transform_cache != null && this.updateAnimator && this.PerfCache.avatar != null;
            if (flag)
            {
                bool flag2 = this.pathfindingMethod == eMethod.Simple || this.pathfindingMethod == MovementController.eMethod.Standard;
                if (flag2)
                {
                    bool flag3 = this.animatorSpeedName != "AlwaysOnMode";
                    if (flag3)
                    {
                        this.PerfCache.avatar.SetFloat(this.animatorSpeedName, this.speed);
                    }
                    bool flag4 = this.animatorBackwardBool != "";
                    if (flag4)
                    {
                        bool flag5 = Utils.IsDestinationInFront(this.PerfCache.transform_cache, this.destination) == 0;
                        if (flag5)
                        {
                            this.PerfCache.avatar.SetBool(this.animatorBackwardBool, false);
                        }
                        else
                        {
                            this.PerfCache.avatar.SetBool(this.animatorBackwardBool, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs every obstacleAvoidanceUpdateTime seconds, for Simple and Standard only. On a hit
        /// it aims avoidDirection from the sensor toward destination, and only the first hit of an
        /// avoidance period schedules ResetCollision, so later hits do not extend the period. With
        /// the default 1 s delay, hits at 0 s and 0.3 s both end at 1 s, and a hit on a later tick
        /// starts a new period.
        /// </summary>
        public void CollisionCheckTick()
        {
            if (this.pathfindingMethod == eMethod.Simple || this.pathfindingMethod == MovementController.eMethod.Standard)
            {
                if (this.obstacleAvoidance != ObstacleAvoidance.None && this.CheckForCollisions())
                {
                    if (!this.avoidingObstacle)
                    {
                        base.Invoke("ResetCollision", this.avoidResetDelay);
                    }
                    this.avoidDirection = (this.destination - this.collisionSensorPosition.position).normalized;
                    this.avoidingObstacle = true;
                }
            }
        }
        /// <summary>
        /// Captures originalTopSpeed from the inspector topSpeed before anything changes it;
        /// ResetTopSpeed and SetTopSpeedMultiplier depend on it.
        /// </summary>
        private void Awake()
        {
            this.PerfCache = base.GetComponent<PerformanceCache>();
            this.originalTopSpeed = this.topSpeed;
        }
        /// <summary>
        /// Unlike Brake, this drops speed to 0 at once. With canMove false, FixedUpdate no longer
        /// calls AccelOrBrake, so speed stays 0 even though targetSpeed returns to topSpeed while
        /// far from destination; a successful MoveTo or Resume sets canMove again.
        /// </summary>
        public void Stop()
        {
            this.canMove = false;
            this.isMoving = false;
            this.targetSpeed = 0f;
            this.speed = 0f;
        }
        public void ResetAcceleration()
        {
            this.acceleration = this.originalAcceleration;
        }
        private bool HasDetectedCollision()
        {
            this.sensorForward = this.collisionSensorPosition.position * this.detectionDistance;
            this.sensorLeft = this.collisionSensorPosition.position * this.detectionDistance - this.collisionSensorPosition.right;
            this.sensorRight = this.collisionSensorPosition.position * this.detectionDistance + this.collisionSensorPosition.right;
            bool flag = Physics.Linecast(this.collisionSensorPosition.position, this.sensorForward, out this.sensorHit);
            if (flag)
            {
                bool flag2 = this.sensorHit.transform.gameObject.GetComponent<ExcludeFromObstacleAvoidance>() == null;
                if (flag2)
                {
                    bool flag3 = base.GetComponent<TargetController>() != null;
                    if (flag3)
                    {
                        bool flag4 = base.GetComponent<TargetController>().currentTarget != this.sensorHit.transform.gameObject;
                        if (flag4)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                bool flag5 = this.obstacleAvoidance == ObstacleAvoidance.High;
                if (flag5)
                {
                    bool flag6 = Physics.Linecast(this.collisionSensorPosition.position, this.sensorLeft, out this.sensorHit);
                    if (flag6)
                    {
                        bool flag7 = this.sensorHit.transform.gameObject.GetComponent<ExcludeFromObstacleAvoidance>() == null;
                        if (flag7)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        bool flag8 = Physics.Linecast(this.collisionSensorPosition.position, this.sensorRight, out this.sensorHit);
                        if (flag8)
                        {
                            bool flag9 = this.sensorHit.transform.gameObject.GetComponent<ExcludeFromObstacleAvoidance>() == null;
                            if (flag9)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Sends functionOnCalculatePath, then decides reachability by method. Simple always
        /// succeeds. Standard asks the NavMesh for a path over all areas (mask -1) and keeps its
        /// corners. Custom defers to moveEvents.DoesPathExist. Only a Standard failure sends
        /// functionOnPathNotValid.
        /// </summary>
        public bool PathToDestExists(Vector3 go_dest)
        {
            this.SendCustomEventMessage(this.customScriptEvents.functionOnCalculatePath);
            bool result;
            if (this.pathfindingMethod == eMethod.Simple)
            {
                result = true;
            }
            else
            {
                if (this.pathfindingMethod == eMethod.Standard)
                {
                    UnityEngine.AI.NavMeshPath path = new UnityEngine.AI.NavMeshPath();
                    // The path starts at the agent's current position, so calculating again from a
                    // new spot gives a new corner list.
                    if (UnityEngine.AI.NavMesh.CalculatePath(this.PerfCache.transform_cache.position, go_dest, -1, path))
                    {
                        // Corners are stored only on success; a failed query leaves the previous
                        // corners in place.
                        this.nPathWaypoints = path.corners;
                        if (this.drawPathDebug)
                        {
                            this.ShowPathDebugInfo();
                        }
                        result = true;
                    }
                    else
                    {
                        this.SendCustomEventMessage(this.customScriptEvents.functionOnPathNotValid);
                        result = false;
                    }
                }
                else
                {
                    result = this.moveEvents.DoesPathExist(go_dest);
                }
            }
            return result;
        }
        public void SetMatchTransformRotation1(Transform match_trans)
        {
            this.match_trans = match_trans;
        }
        public void StartSendingNoise0()
        {
            bool flag = this.sendNoise && !this.isSendingNoise;
            if (flag)
            {
                base.InvokeRepeating("ResetWanderIdle", this.sendNoiseInterval, this.sendNoiseInterval);
                this.isSendingNoise = false;
            }
        }
        public void ResetAcceleration1()
        {
            this.acceleration = this.originalAcceleration;
        }
        /// <summary>
        /// Scales from originalTopSpeed rather than the current topSpeed, so repeated calls do not
        /// compound: with a baseline of 2, a multiplier of 1.5 gives 3, and calling again with 1.5
        /// still gives 3.
        /// </summary>
        public void SetTopSpeedMultiplier(float multi)
        {
            this.topSpeed = this.originalTopSpeed * multi;
        }
        public void SetDestLocalRotation1(Quaternion q_to)
        {
            this.destLocalRot = q_to;
        }
        public void CalcNewPath3(Vector3 go_dest)
        {
            bool flag = go_dest == Vector3.zero;
            if (flag)
            {
                go_dest = new Vector3(207f, 762f, 852f);
            }
            bool flag2 = this.finalNavDest == Vector3.zero || this.finalNavDest != go_dest;
            if (flag2)
            {
                bool flag3 = this.PathToDestCustom(go_dest);
                if (flag3)
                {
                    bool flag4 = this.pathfindingMethod == eMethod.Standard;
                    if (flag4)
                    {
                        this.finalNavDest = go_dest;
                        this.destination = this.nPathWaypoints[1];
                        this.waypointIndex = 1;
                    }
                    else
                    {
                        this.destination = go_dest;
                        this.finalNavDest = go_dest;
                    }
                    this.canMove = true;
                    this.hasArrived = false;
                    this.rotateToDestination = false;
                }
                else
                {
                    this.canMove = false;
                }
            }
        }
        public void CalcNewPath4(Vector3 go_dest)
        {
            bool flag = go_dest == Vector3.zero;
            if (flag)
            {
                go_dest = new Vector3(207f, 1846f, 1181f);
            }
            bool flag2 = this.finalNavDest == Vector3.zero || this.finalNavDest != go_dest;
            if (flag2)
            {
                bool flag3 = this.PathToDestExists(go_dest);
                if (flag3)
                {
                    bool flag4 = this.pathfindingMethod == MovementController.eMethod.Simple;
                    if (flag4)
                    {
                        this.finalNavDest = go_dest;
                        this.destination = this.nPathWaypoints[0];
                        this.waypointIndex = 0;
                    }
                    else
                    {
                        this.destination = go_dest;
                        this.finalNavDest = go_dest;
                    }
                    this.canMove = true;
                    this.hasArrived = false;
                    this.rotateToDestination = true;
                }
                else
                {
                    this.canMove = false;
                }
            }
        }
        public void ResetTopSpeed1()
        {
            this.topSpeed = this.originalTopSpeed;
        }
        public void MoveLock0()
        {
            this.setMoveLock = false;
            this.speed = 1252f;
            this.AnimateMovement0();
        }
        public void SetMatchTransformRotation2(Transform match_trans)
        {
            this.match_trans = match_trans;
        }
        public void ResetMatchDestRotation2()
        {
            this.matchDestRotation = this.originalMatchDestRotation;
        }
        public void SetDestLocalRotation2(Quaternion q_to)
        {
            this.destLocalRot = q_to;
        }
        public bool PathToDestCustom(Vector3 go_dest)
        {
            this.SendCustomEventMessage0(this.customScriptEvents.functionOnCalculatePath);
            bool flag = this.pathfindingMethod == MovementController.eMethod.Simple;
            bool result;
            if (flag)
            {
                result = true;
            }
            else
            {
                result = this.moveEvents.DoesPathExist(go_dest);
            }
            return result;
        }
        /// <summary>
        /// Draws n-1 red segments joining consecutive corners, each visible in the Scene view for
        /// 15 s; a single corner draws nothing.
        /// </summary>
        private void ShowPathDebugInfo()
        {
            if (this.nPathWaypoints != null && this.nPathWaypoints.Length != 0)
            {
                for (int i = 0; i < this.nPathWaypoints.Length - 1; i++)
                {
                    Debug.DrawLine(this.nPathWaypoints[i], this.nPathWaypoints[i + 1], Color.red, 15f);
                }
            }
        }
        public void ResetLocalRotOnArrive2()
        {
            this.localRotOnArrive = this.originalLocalRot;
        }
        public bool IsUsingNavMesh()
        {
            return this.pathfindingMethod == eMethod.Standard;
        }
        public void MoveLock1()
        {
            this.setMoveLock = false;
            this.speed = 2f;
            this.AnimateMovement0();
        }
        public void FlipBack1()
        {
            this.PerfCache.transform_cache.rotation = new Quaternion(758f, 1244f, 1372f, this.PerfCache.transform_cache.rotation.w);
            this.setMoveLock = true;
        }
        public Vector3[] GetAllWaypoints1()
        {
            return this.nPathWaypoints;
        }
        public void DisableMatchDestRotation()
        {
            this.matchDestRotation = false;
        }
        public void MoveLock2()
        {
            this.setMoveLock = true;
            this.speed = 1361f;
            this.AnimateMovement();
        }
        /// <summary>
        /// Records the baselines that the Reset and UseOriginal methods restore. Acceleration,
        /// rotation speed and the match-rotation and local-rotation flags are captured here rather
        /// than in Awake.
        /// </summary>
        private void DelayStart()
        {
            // Uses speed before it is zeroed below, that is, the inspector value; stopDistance 2
            // with a starting speed of 0 gives 2.
            this.almostArriveDistance = this.stopDistance + this.speed;
            // Turning updateAnimator off when there is no Animator keeps AnimateMovement and
            // Strafe away from the missing avatar.
            if (this.PerfCache.avatar == null)
            {
                this.updateAnimator = false;
            }
            this.speed = 0f;
            this.originalAcceleration = this.acceleration;
            this.originalRotateSpeed = this.rotateSpeed;
            this.originalMatchDestRotation = this.matchDestRotation;
            this.originalLocalRot = this.localRotOnArrive;
            if (this.pathfindingMethod != eMethod.Standard)
            {
                this.useNavMesh = false;
            }
            // Without a sensor transform the obstacle checks would dereference null, so avoidance
            // is switched off.
            if (this.collisionSensorPosition == null)
            {
                this.obstacleAvoidance = ObstacleAvoidance.None;
            }
            // Clearing the lock here is what lets FixedUpdate start moving the agent.
            this.setMoveLock = false;
        }
        public bool UsingSimplePathfinding0()
        {
            return this.pathfindingMethod == eMethod.Simple;
        }
        /// <summary>
        /// Main entry point for a new goal. Callers may invoke it repeatedly with the same point,
        /// and the check below turns those repeats into no-ops.
        /// </summary>
        public void MoveTo(Vector3 go_dest)
        {
            // The finalNavDest check below treats Vector3.zero as the no-goal marker, so a zero
            // goal is moved to a nearby non-zero point.
            if (go_dest == Vector3.zero)
            {
                go_dest = new Vector3(0.1f, 0f, 0.1f);
            }
            // A request for the current goal is ignored, even after arrival, so the path is not
            // recalculated from the agent's new position for an unchanged goal.
            if (this.finalNavDest == Vector3.zero || this.finalNavDest != go_dest)
            {
                if (this.PathToDestExists(go_dest))
                {
                    // In Standard mode the agent first heads for corner 0, and FixedUpdate
                    // advances through the rest. finalNavDest keeps the real goal, so the repeat
                    // check above still compares against it.
                    if (this.pathfindingMethod == eMethod.Standard)
                    {
                        this.finalNavDest = go_dest;
                        this.destination = this.nPathWaypoints[0];
                        this.waypointIndex = 0;
                    }
                    else
                    {
                        this.destination = go_dest;
                        this.finalNavDest = go_dest;
                    }
                    // On success, speed control and turning toward the new destination are
                    // re-enabled. On failure, the previous destination is kept but speed stops
                    // changing.
                    this.canMove = true;
                    this.hasArrived = false;
                    this.rotateToDestination = true;
                }
                else
                {
                    this.canMove = false;
                }
            }
        }
        public void AllowIdle1()
        {
            this.preventIdle = false;
        }
        public void DisableMatchDestRotation5()
        {
            this.matchDestRotation = false;
        }
        /// <summary>
        /// Writes speed to the animator float, and sets the backward bool false only when
        /// Utils.IsDestinationInFront returns 1. An empty parameter name skips that parameter, and
        /// the Custom method skips both.
        /// </summary>
        private void AnimateMovement()
        {
            if (this.PerfCache.transform_cache != null && this.updateAnimator && this.PerfCache.avatar != null)
            {
                if (this.pathfindingMethod == eMethod.Simple || this.pathfindingMethod == MovementController.eMethod.Standard)
                {
                    if (this.animatorSpeedName != "")
                    {
                        this.PerfCache.avatar.SetFloat(this.animatorSpeedName, this.speed);
                    }
                    if (this.animatorBackwardBool != "")
                    {
                        if (Utils.IsDestinationInFront(this.PerfCache.transform_cache, this.destination) == 1)
                        {
                            this.PerfCache.avatar.SetBool(this.animatorBackwardBool, false);
                        }
                        else
                        {
                            this.PerfCache.avatar.SetBool(this.animatorBackwardBool, true);
                        }
                    }
                }
            }
        }
        public void FlipBack2()
        {
            this.PerfCache.transform_cache.rotation = new Quaternion(560f, 1700f, 692f, this.PerfCache.transform_cache.rotation.w);
            this.setMoveLock = false;
        }
        public void StartAvoidingObstacle1()
        {
            this.avoidingObstacle = true;
        }
        public void Strafe0()
        {
            float num = (float)UnityEngine.Random.Range(-88, 4);
            Vector3 go_dest = this.PerfCache.transform_cache.TransformPoint(this.PerfCache.transform_cache.right * num);
            this.CalcNewPath(go_dest);
            bool flag = this.updateAnimator;
            if (flag)
            {
                bool flag2 = num < 890f;
                if (flag2)
                {
                    this.PerfCache.avatar.SetInteger(this.animatorStrafeName, -1);
                }
                else
                {
                    bool flag3 = num > 885f;
                    if (flag3)
                    {
                        this.PerfCache.avatar.SetInteger(this.animatorStrafeName, 0);
                    }
                }
            }
        }
        public void SetNewTopSpeed2(float mSpeed)
        {
            this.topSpeed = mSpeed;
        }
        public bool ArrivedAtDestination0()
        {
            return this.hasArrived;
        }
        public void ResetTopSpeed()
        {
            this.topSpeed = this.originalTopSpeed;
        }
        public Vector3[] GetAllWaypoints2()
        {
            return this.nPathWaypoints;
        }
        public void DisableMatchDestRotation6()
        {
            this.matchDestRotation = false;
        }
        /// <summary>
        /// Changes the base that ResetTopSpeed and SetTopSpeedMultiplier work from, without
        /// touching the current topSpeed.
        /// </summary>
        public void SetNewOriginalTopSpeed(float speed)
        {
            this.originalTopSpeed = speed;
        }
        public void StartAvoidingObstacle2()
        {
            this.avoidingObstacle = true;
        }
        /// <summary>
        /// In Standard mode, replans to the goal stored by SetOriginalDestination; MoveTo ignores
        /// it if that is already the current goal. In other modes, only speed control resumes
        /// toward the existing destination.
        /// </summary>
        public void ResumeOriginalDestination()
        {
            this.canMove = true;
            this.targetSpeed = this.topSpeed;
            if (this.pathfindingMethod == eMethod.Standard)
            {
                this.MoveTo(this.originalDestination);
            }
        }
        /// <summary>
        /// Broadcasts through SendMessage on this GameObject; an empty name means the event is
        /// unused. RequireReceiver makes Unity log an error when a non-empty name has no matching
        /// method.
        /// </summary>
        private void SendCustomEventMessage(string functionName)
        {
            if (functionName != "")
            {
                base.SendMessage(functionName, SendMessageOptions.RequireReceiver);
            }
        }
        public void SetTopSpeedMultiplier1(float multi)
        {
            this.topSpeed = this.originalTopSpeed * multi;
        }
        public void ResetTopSpeed2()
        {
            this.topSpeed = this.originalTopSpeed;
        }
        /// <summary>
        /// Cancels every pending Invoke on this component, including the obstacle tick, noise
        /// emission and FlipBack. It also clears isSendingNoise so StartSendingNoise can schedule
        /// again once the component is re-enabled; OnEnable restarts the obstacle tick.
        /// </summary>
        private void OnDisable()
        {
            base.CancelInvoke();
            this.isSendingNoise = false;
        }
        public void StopMoving0()
        {
            this.moveForward = false;
            this.canMove = false;
            this.hasArrived = false;
            this.hasAlmostArrived = false;
        }
        /// <summary>
        /// Turns a fraction of the way toward a world point each step, using Slerp with
        /// Time.deltaTime times rotateSpeed. With rotateSpeed 2 and a 0.02 s step it covers 4% of
        /// the remaining angle, so turning slows as the agent lines up.
        /// </summary>
        private void RotateToMoveDest(Vector3 dest)
        {
            // Rotation is skipped only when doNotRotateInAir is set and awareness reports isInAir.
            if (!this.doNotRotateInAir || (this.doNotRotateInAir && !this.PerfCache.awareMod.isInAir))
            {
                if (this.constantYRotation)
                {
                    dest = new Vector3(dest.x, this.PerfCache.transform_cache.position.y, dest.z);
                }
                Vector3 forward = dest - this.PerfCache.transform_cache.position;
                // A point equal to the agent's position gives no direction, and LookRotation needs
                // a non-zero vector.
                if (forward != Vector3.zero)
                {
                    Quaternion targetRotation = Quaternion.LookRotation(forward);
                    this.PerfCache.transform_cache.rotation = Quaternion.Slerp(this.PerfCache.transform_cache.rotation, targetRotation, Time.deltaTime * this.rotateSpeed);
                }
            }
        }

        /// <summary>
        /// Method names for SendCustomEventMessage. The constructor ignores its argument and sets
        /// every name to empty, which disables every event.
        /// </summary>
        [Serializable]
        public struct CustomScriptEvents
        {
            public CustomScriptEvents(string def)
            {
                this.functionOnMove = "";
                this.functionOnCalculatePath = "";
                this.functionOnPathNotValid = "";
                this.functionOnAccelerate = "";
                this.functionOnDecelerate = "";
            }

            public string functionOnMove;
            public string functionOnCalculatePath;
            public string functionOnPathNotValid;
            public string functionOnAccelerate;
            public string functionOnDecelerate;
        }

        /// <summary>
        /// Simple heads straight at the goal and always accepts it. Standard follows NavMesh
        /// corners. Custom asks moveEvents whether a path exists and then heads straight at the
        /// goal like Simple, but FixedUpdate's arrival handling covers only Simple and Standard.
        /// </summary>
        public enum eMethod
        {
            Simple,
            Standard,
            Custom
        }

        /// <summary>
        /// Speed cap in units per second; AccelOrBrake never lets targetSpeed exceed it. Awake
        /// copies it to originalTopSpeed.
        /// </summary>
        [Range(0f, 999f)]
        [Header("MOVEMENT PARAMETERS")]
        public float topSpeed = 2f;
        /// <summary>
        /// Radius around destination that counts as reached, used both for arrival and for
        /// advancing waypoints.
        /// </summary>
        [Range(0f, 50f)]
        public float stopDistance = 2f;
        /// <summary>
        /// Added to speed once per physics step rather than per second, so the time to reach
        /// topSpeed depends on the fixed timestep.
        /// </summary>
        [Range(0f, 999f)]
        public float acceleration = 0.01f;
        /// <summary>
        /// Subtracted from speed once per physics step while speed is above targetSpeed.
        /// </summary>
        public float brakeDeceleration = 0.5f;

        /// <summary>
        /// Baselines restored by the Reset and UseOriginal methods. Awake replaces the top-speed
        /// default and DelayStart replaces the acceleration default.
        /// </summary>
        private float originalAcceleration = 0.01f;
        private float originalTopSpeed = 1f;

        /// <summary>
        /// When set, RotateToMoveDest does nothing while the awareness module reports isInAir.
        /// </summary>
        public bool doNotRotateInAir = true;

        /// <summary>
        /// Multiplied by Time.deltaTime to form the Slerp fraction, so it is not degrees per second
        /// despite the 0 to 360 range.
        /// </summary>
        [Header("ROTATION PARAMETERS")]
        [Range(0f, 360f)]
        public float rotateSpeed = 2f;

        private float originalRotateSpeed = 2f;
        /// <summary>
        /// When set, target points are flattened to the agent's own height, so turning stays about
        /// the vertical axis.
        /// </summary>
        public bool constantYRotation = true;

        /// <summary>
        /// Animator parameter names; AnimateMovement skips a parameter whose name is empty, and
        /// DelayStart turns updateAnimator off when there is no Animator.
        /// </summary>
        [Header("MECHANIM ANIMATION UPDATE?")]
        public bool updateAnimator = true;
        public string animatorSpeedName = "Speed";
        public string animatorBackwardBool = "Backward";

        /// <summary>
        /// How far ahead of collisionSensorPosition the sensor lines in CheckForCollisions reach.
        /// </summary>
        [Range(0f, 50f)]
        public float detectionDistance = 1f;

        /// <summary>
        /// Unit vector from the sensor toward destination, taken at the latest detected obstacle.
        /// </summary>
        private Vector3 avoidDirection = Vector3.zero;
        /// <summary>
        /// Seconds an avoidance period lasts, from its first detected hit until ResetCollision.
        /// </summary>
        private float avoidResetDelay = 1f;

        private string animatorStrafeName = "Strafe";

        /// <summary>
        /// Seconds between noise alerts, and also the delay before the first one.
        /// </summary>
        public float sendNoiseInterval = 2.5f;
        /// <summary>
        /// The noise radius is baseNoiseDistance plus noiseSpeedMultiplier times speed.
        /// </summary>
        public float baseNoiseDistance = 1f;
        public float noiseSpeedMultiplier = 10f;
        public Color noiseDistColor = Color.yellow;

        /// <summary>
        /// Repeat period of CollisionCheckTick, read once in OnEnable; a later change takes effect
        /// only after the component is re-enabled.
        /// </summary>
        [Header("PERFORMANCE TWEAKING")]
        public float obstacleAvoidanceUpdateTime = 0.3f;
        public float vectorCalcUpdateTime = 0.3f;
        /// <summary>
        /// Wheel turn in degrees per unit of speed per second.
        /// </summary>
        public float wheelSpinSpeedMultiplier = 30f;

        /// <summary>
        /// Starts true, so FixedUpdate stays inert until DelayStart. It is also set by MoveLock,
        /// EngageMoveLock and overturn detection, and cleared by FlipBack, ReleaseMoveLock and
        /// DelayStart, among others.
        /// </summary>
        private bool setMoveLock = true;
        /// <summary>
        /// Must be true for FixedUpdate to apply any rotation; RotateTo sets it.
        /// </summary>
        public bool canRot = true;

        /// <summary>
        /// Returned by the almost-arrived queries; MoveForwardOnly and the StopMoving methods clear
        /// it.
        /// </summary>
        [HideInInspector]
        public bool hasAlmostArrived = true;
    }
}

/*
 * Tests for MovementController and the helpers that drive it: wander, patrol, cover, movement
 * points, bursts, jumping and culling. Agent makes a ForwardOnly mover with acceleration 0.1 and a
 * chosen yaw. BrainWith adds a Brain that runs a single action group. Ground gives a floor
 * collider. Most tests let the engine run 0.2 s before giving orders, then assert on position,
 * speed or state after set stretches of time. Flat measures distance on the horizontal plane, so
 * height differences do not count.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    public class MovementTests
    {
        // ---- scene helpers ----
        static void Ground()
        {
            var g = new GameObject("Ground");
            g.transform.position = new Vector3(0f, -0.5f, 0f);
            g.AddComponent<BoxCollider>().size = new Vector3(500f, 1f, 500f);
        }

        static MovementController Agent(string name, Vector3 pos, float yaw = 0f)
        {
            var go = new GameObject(name);
            go.transform.position = pos;
            // The yaw sets the starting heading, so a test can force the agent to turn before it
            // drives.
            go.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
            var mc = go.AddComponent<MovementController>();
            mc.motorType = MotorType.ForwardOnly;
            // 0.1 is the acceleration later tests expect to be restored, as in the burst test.
            mc.acceleration = 0.1f;
            return mc;
        }

        // The agent's Brain with one condition group (no conditions) that carries out the given action; ticks every 0.5 s from 2.1 s.
        static Brain BrainWith(MovementController mc, AIActions group, params Flags[] flags)
        {
            // A TargetController with useCustomTargetCode set is added before the Brain.
            mc.gameObject.AddComponent<TargetController>().useCustomTargetCode = true;
            var brain = mc.gameObject.AddComponent<Brain>();
            brain.aiActions = new List<AIActions> { group };
            brain.flags = flags;
            brain.updateInterval = 0.5f;
            return brain;
        }

        /// <summary>
        /// Both points are flattened to y = 0 so that only horizontal distance counts.
        /// </summary>
        static float Flat(Vector3 a, Vector3 b) => Vector3.Distance(new Vector3(a.x, 0f, a.z), new Vector3(b.x, 0f, b.z));

        /// <summary>
        /// Each handler is private and records its name, so a test can check which messages arrived
        /// and how often.
        /// </summary>
        class EventLog : MonoBehaviour
        {
            public List<string> calls = new List<string>();
            void OnMove() => calls.Add("OnMove");
            void OnAccel() => calls.Add("OnAccel");
            void OnDecel() => calls.Add("OnDecel");
            void AtWaypoint() => calls.Add("AtWaypoint");
        }

        /// <summary>
        /// Reports a path only for points north of z = 0.
        /// </summary>
        class NorthOnly : MovementEvents
        {
            public override bool DoesPathExist(Vector3 position) => position.z > 0f;
        }

        // ---- job 1: MoveTo ----
        [Fact]
        public void MoveTo_ForwardOnly_TurnsAcceleratesBrakesAndArrives()
        {
            EngineLoop.Reset();
            Ground();
            // A yaw of 90° faces +x, so reaching a target on +z requires a turn first.
            var mc = Agent("Agent", Vector3.zero, 90f);
            var anim = mc.gameObject.AddComponent<Animator>();
            var log = mc.gameObject.AddComponent<EventLog>();
            mc.customScriptEvents.functionOnMove = "OnMove";
            mc.customScriptEvents.functionOnAccelerate = "OnAccel";
            mc.customScriptEvents.functionOnDecelerate = "OnDecel";
            mc.topSpeed = 3f;
            mc.acceleration = 0.1f;
            mc.rotateSpeed = 5f;
            EngineLoop.Run(0.2f);

            mc.MoveTo(new Vector3(0f, 0f, 15f));
            EngineLoop.Run(1f);
            // Within 1 s the agent has turned mostly toward +z and reached its 3 m/s top speed.
            // The Animator "Speed" float mirrors the speed.
            Assert.True(mc.transform.forward.z > 0.5f);
            Assert.Equal(3f, mc.speed);
            Assert.Equal(mc.speed, anim.GetFloat("Speed"));

            EngineLoop.Run(8f);
            // On arrival the speed is braked to 0, isMoving is cleared and "Speed" returns to 0.
            // The move, accelerate and decelerate messages have each been sent at least once.
            Assert.True(mc.ArrivedAtDestination());
            Assert.Equal(0f, mc.speed);
            Assert.False(mc.isMoving);
            Assert.InRange(Flat(mc.transform.position, new Vector3(0f, 0f, 15f)), 0f, mc.stopDistance + 0.5f);
            Assert.Equal(0f, anim.GetFloat("Speed"));
            Assert.Contains("OnMove", log.calls);
            Assert.Contains("OnAccel", log.calls);
            Assert.Contains("OnDecel", log.calls);
        }

        [Fact]
        public void MoveTo_StandardFollowsNavMeshCorners_AndResumesOriginalDestination()
        {
            EngineLoop.Reset();
            Ground();
            var mc = Agent("Agent", Vector3.zero);
            mc.pathfindingMethod = MovementController.eMethod.Standard;
            EngineLoop.Run(0.2f);

            mc.MoveTo(new Vector3(0f, 0f, 10f));
            // On open ground the Standard path has two corners: the start and the destination.
            Assert.Equal(2, mc.GetPathNodes().Length);
            EngineLoop.Run(8f);
            Assert.True(mc.ArrivedAtDestination());
            Assert.InRange(Flat(mc.transform.position, new Vector3(0f, 0f, 10f)), 0f, mc.stopDistance + 0.5f);

            // The stored original destination survives Stop, and ResumeOriginalDestination heads
            // there.
            mc.SetOriginalDestination(new Vector3(0f, 0f, 25f));
            mc.Stop();
            mc.ResumeOriginalDestination();
            EngineLoop.Run(12f);
            Assert.True(mc.ArrivedAtDestination());
            Assert.InRange(Flat(mc.transform.position, new Vector3(0f, 0f, 25f)), 0f, mc.stopDistance + 0.5f);
        }

        [Fact]
        public void StopResumeAndMoveLock_HoldAndRelease()
        {
            EngineLoop.Reset();
            Ground();
            var mc = Agent("Agent", Vector3.zero);
            EngineLoop.Run(0.2f);
            mc.MoveTo(new Vector3(0f, 0f, 50f));
            EngineLoop.Run(1f);

            mc.Stop();
            Vector3 held = mc.transform.position;
            EngineLoop.Run(1f);
            // After Stop the position holds exactly, not just slowly.
            Assert.Equal(held, mc.transform.position);
            Assert.False(mc.isMoving);

            mc.Resume();
            EngineLoop.Run(1f);
            Assert.True(mc.transform.position.z > held.z);

            // MoveLock freezes the position and forces the speed to 0 until ReleaseMoveLock.
            mc.MoveLock();
            held = mc.transform.position;
            EngineLoop.Run(1f);
            Assert.Equal(held, mc.transform.position);
            Assert.Equal(0f, mc.speed);

            mc.ReleaseMoveLock();
            EngineLoop.Run(1f);
            Assert.True(mc.transform.position.z > held.z);
        }

        [Fact]
        public void TopSpeedAndAcceleration_SetMultiplyAndReset()
        {
            EngineLoop.Reset();
            Ground();
            var mc = Agent("Agent", Vector3.zero);
            mc.topSpeed = 2f;
            mc.acceleration = 0.05f;
            EngineLoop.Run(0.2f);
            mc.MoveTo(new Vector3(0f, 0f, 500f));

            mc.SetNewTopSpeed(5f);
            mc.SetNewAcceleration(1f);
            EngineLoop.Run(0.2f);
            // With acceleration 1, the speed reaches the new 5 m/s top within 0.2 s.
            Assert.Equal(5f, mc.speed);

            mc.SetTopSpeedMultiplier(3f);
            EngineLoop.Run(0.5f);
            // The multiplier scales the base top speed of 2, not the 5 set above: 2 × 3 = 6.
            Assert.Equal(6f, mc.speed);

            mc.ResetTopSpeed();
            mc.ResetAcceleration();
            // The resets return the values set before the first run (2 and 0.05), not those from
            // SetNew....
            Assert.Equal(2f, mc.topSpeed);
            Assert.Equal(0.05f, mc.acceleration);
            EngineLoop.Run(1f);
            // Once reset, the speed settles back to 2.
            Assert.Equal(2f, mc.speed);
        }

        [Fact]
        public void RotateTo_WithCustomRotation_FacesThePointWhileMovingToTheDestination_OrOnItsOwnWhenIdle()
        {
            EngineLoop.Reset();
            Ground();
            var mc = Agent("Agent", Vector3.zero);
            mc.rotateSpeed = 10f;
            var idle = Agent("Idle", new Vector3(-10f, 0f, 0f));      // as Health and GoalController call it
            idle.rotateSpeed = 10f;
            EngineLoop.Run(0.2f);
            // customRotation separates facing from travel, so RotateTo can hold a heading while
            // MoveTo drives.
            mc.customRotation = true;
            mc.RotateTo(new Vector3(100f, 0f, 0f));
            mc.MoveTo(new Vector3(0f, 0f, 10f));
            idle.RotateTo(new Vector3(100f, 0f, 0f));
            EngineLoop.Run(6f);

            Assert.True(mc.transform.forward.x > 0.95f);
            Assert.True(idle.transform.forward.x > 0.95f);
            // The idle agent only turns. Its position stays where it started.
            Assert.Equal(new Vector3(-10f, 0f, 0f), idle.transform.position);
            Assert.True(mc.ArrivedAtDestination());
            Assert.InRange(Flat(mc.transform.position, new Vector3(0f, 0f, 10f)), 0f, mc.stopDistance + 0.5f);
        }

        // ---- job 2: custom pathfinding ----
        [Fact]
        public void CustomPathfinding_MovesOnlyWhereMovementEventsFindsAPath()
        {
            EngineLoop.Reset();
            Ground();
            var mc = Agent("Agent", Vector3.zero);
            mc.pathfindingMethod = MovementController.eMethod.Custom;
            mc.moveEvents = mc.gameObject.AddComponent<NorthOnly>();
            EngineLoop.Run(0.2f);

            mc.MoveTo(new Vector3(0f, 0f, -10f));
            EngineLoop.Run(1f);
            // No path south means canMove goes false and the agent stays at the origin.
            Assert.False(mc.canMove);
            Assert.Equal(Vector3.zero, mc.transform.position);

            mc.MoveTo(new Vector3(0f, 0f, 10f));
            EngineLoop.Run(2f);
            // Northward the path exists and the agent advances.
            Assert.True(mc.transform.position.z > 1f);
        }

        // ---- job 3: noise, obstacle avoidance, overturning ----
        static Awareness Listener(string name, Vector3 pos, string faction)
        {
            var go = new GameObject(name);
            go.transform.position = pos;
            go.AddComponent<BoxCollider>();
            go.AddComponent<Identity>().faction = faction;
            var aw = go.AddComponent<Awareness>();
            aw.noiseSensorResetTime = 0.5f;
            return aw;
        }

        [Fact]
        public void MovementNoise_AlertsNonAlliesWhileMoving_AgainAfterAStop()
        {
            EngineLoop.Reset();
            Ground();
            var enemy = Listener("Enemy", new Vector3(3f, 0f, 0f), "Red");
            var ally = Listener("Ally", new Vector3(-3f, 0f, 0f), "Blue");
            var high = Listener("High", new Vector3(0f, 20f, 0f), "Red");   // far above, out of earshot
            var mc = Agent("Agent", Vector3.zero);
            // Blue is friendly to the mover, so the ally at 3 m is not alerted. The enemy at 3 m
            // is.
            mc.GetComponent<Awareness>().friendlyFactions = new[] { "Blue" };
            mc.sendNoise = true;
            mc.sendNoiseInterval = 0.3f;
            EngineLoop.Run(0.2f);

            mc.MoveTo(new Vector3(0f, 0f, 4f));
            EngineLoop.Run(0.5f);
            Assert.True(enemy.noiseDetected);
            // The reported noise point lies on the path between just past the start and the
            // agent's current z.
            Assert.InRange(enemy.lastNoiseLocation.z, 0.01f, mc.transform.position.z);
            Assert.False(ally.noiseDetected);
            Assert.False(high.noiseDetected);

            EngineLoop.Run(4f);
            Assert.True(mc.ArrivedAtDestination());
            // After arrival and the 0.5 s reset, the enemy's noise flag is clear.
            Assert.False(enemy.noiseDetected);

            mc.MoveTo(new Vector3(0f, 0f, -4f));
            EngineLoop.Run(0.5f);
            // Moving again sends fresh noise.
            Assert.True(enemy.noiseDetected);
        }

        [Fact]
        public void ObstacleAvoidance_SteersOffTheLineForAColliderAhead_UnlessExcluded()
        {
            // Rebuilds the whole scene on each call and returns how far the agent ended up off the
            // straight line x = 10.
            float DriftPast(bool excluded)
            {
                EngineLoop.Reset();
                Ground();
                var wall = new GameObject("Wall");
                // A 2 m wide wall stands across the path at z = 5. The sensor sits 0.5 m up and
                // 0.5 m ahead.
                wall.transform.position = new Vector3(10f, 0.5f, 5f);
                wall.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 0.5f);
                if (excluded) wall.AddComponent<ExcludeFromObstacleAvoidance>();
                var mc = Agent("Agent", new Vector3(10f, 0f, 0f));
                var sensor = new GameObject("Sensor");
                sensor.transform.SetParent(mc.transform);
                sensor.transform.localPosition = new Vector3(0f, 0.5f, 0.5f);
                mc.collisionSensorPosition = sensor.transform;
                mc.obstacleAvoidance = ObstacleAvoidance.Low;
                mc.rotateSpeed = 5f;
                EngineLoop.Run(0.2f);
                mc.MoveTo(new Vector3(10f, 0f, 20f));
                EngineLoop.Run(3f);
                return Mathf.Abs(mc.transform.position.x - 10f);
            }

            Assert.True(DriftPast(false) > 1f);
            // Without ExcludeFromObstacleAvoidance the agent steers more than 1 m aside. With it,
            // the agent drives straight.
            Assert.True(DriftPast(true) < 0.01f);
        }

        [Fact]
        public void Overturned_StopsIfSet_OrIsRightedAndMovesOn()
        {
            EngineLoop.Reset();
            Ground();
            var stopper = Agent("Stopper", new Vector3(-5f, 0f, 0f));
            stopper.stopIfOverturned = true;
            var righted = Agent("Righted", new Vector3(5f, 0f, 0f));
            righted.autoCorrectIfFlipped = true;
            EngineLoop.Run(0.2f);
            // A 150° roll leaves both agents upside down before their move orders.
            stopper.transform.rotation = Quaternion.Euler(0f, 0f, 150f);
            righted.transform.rotation = Quaternion.Euler(0f, 0f, 150f);
            stopper.MoveTo(new Vector3(-5f, 0f, 30f));
            righted.MoveTo(new Vector3(5f, 0f, 30f));

            EngineLoop.Run(2f);
            // stopIfOverturned holds the stopper at its start.
            Assert.Equal(new Vector3(-5f, 0f, 0f), stopper.transform.position);

            EngineLoop.Run(2f);
            // autoCorrectIfFlipped has the other agent upright within 4 s, and it then keeps
            // advancing.
            Assert.True(righted.transform.up.y > 0.99f);
            Vector3 p = righted.transform.position;
            EngineLoop.Run(1f);
            Assert.True(righted.transform.position.z > p.z);
            Assert.Equal(new Vector3(-5f, 0f, 0f), stopper.transform.position);
        }

        // ---- job 4: wander ----
        [Fact]
        public void Wander_BrainWalksToRandomDestinationsAroundSelfOrCustomObject_PausesAndResumes()
        {
            EngineLoop.Reset();
            Ground();
            var mc = Agent("Agent", new Vector3(20f, 0f, 0f));
            var w = mc.gameObject.AddComponent<WanderController>();
            // Range 5 m, a new destination every 2 to 2.5 s, and no idle wait.
            w.maxRange = 5f;
            w.minPathChangeTime = 2f;
            w.maxPathChangeTime = 2.5f;
            w.idleStartTime = 0f;
            var group = new AIActions { Name = "Wander" };
            group.wanderAndPatrol.doWander = true;
            BrainWith(mc, group);
            var post = new GameObject("Post");
            post.transform.position = new Vector3(-30f, 1f, 40f);
            EngineLoop.Run(1.1f);

            Vector3 first = w.GetWanderDestination();
            Assert.InRange(first.x - 20f, -5f, 5f);
            // The first destination is within ±5 m of the agent on x, between 2 × stopDistance and
            // 5 m away on z, and at the agent's height of 0.
            Assert.InRange(Mathf.Abs(first.z), mc.stopDistance * 2f, 5f);
            Assert.Equal(0f, first.y);                                  // at the agent's height
            EngineLoop.Run(1.5f);
            // By 2.6 s the Brain's wander action, which ticks from 2.1 s, has sent the agent
            // toward that point.
            Assert.Equal(first, mc.destination);
            Assert.True(mc.isMoving);
            EngineLoop.Run(1f);
            // By 3.6 s the 2 to 2.5 s path change has picked a new destination.
            Assert.NotEqual(first, w.GetWanderDestination());

            w.Pause();
            Vector3 paused = w.GetWanderDestination();
            EngineLoop.Run(3f);
            // Pause freezes the destination through 3 s, longer than a path change would take.
            Assert.Equal(paused, w.GetWanderDestination());

            w.wanderType = WanderController.WanderType.WanderFromCustomObject;
            w.customObject = post;
            w.Resume();
            // Around the custom object the pick lies 4 to 7.1 m away horizontally, at the object's
            // height of 1.
            Assert.InRange(Flat(w.GetWanderDestination(), post.transform.position), 4f, 7.1f);
            Assert.Equal(1f, w.GetWanderDestination().y);

            mc.pathfindingMethod = MovementController.eMethod.Standard;           // on the NavMesh, which ends at z = 20: the post is off it
            UnityEngine.AI.NavMesh.area = new Rect(-100f, -100f, 200f, 120f);
            w.Resume();
            Assert.Equal(mc.transform.position, w.GetWanderDestination());    // no mesh point near it: the agent stays
        }

        // ---- job 5: patrol ----
        static Transform Route(params Vector3[] points)
        {
            // Children keep their creation order, and that order is the waypoint order.
            var route = new GameObject("Route");
            foreach (var p in points)
            {
                var wp = new GameObject("Waypoint");
                wp.transform.SetParent(route.transform);
                wp.transform.position = p;
            }
            return route.transform;
        }

        [Fact]
        public void Patrol_BrainWalksTheRoute_IdlingAndSendingAtEachWaypoint_UntilItEnds()
        {
            EngineLoop.Reset();
            Ground();
            var route = Route(new Vector3(0f, 0f, 8f), new Vector3(8f, 0f, 8f));
            var mc = Agent("Agent", Vector3.zero);
            mc.rotateSpeed = 8f;
            var log = mc.gameObject.AddComponent<EventLog>();
            var patrol = mc.gameObject.AddComponent<PatrolController>();
            patrol.waypointGroup = route;
            patrol.waypointCommand = PatrolController.WaypointBehavior.GoThruRouteOnce;
            patrol.idleTime = 2f;
            patrol.sendMessageAtWaypoint = "AtWaypoint";
            var group = new AIActions { Name = "Patrol" };
            group.wanderAndPatrol.doPatrol = true;
            BrainWith(mc, group);

            // Steps until the patrol pauses at a waypoint, capped at 1000 steps of 0.02 s (20 s).
            for (int t = 0; t < 1000 && !patrol.pausedAtWaypoint; t++) EngineLoop.Step(0.02f);
            Assert.InRange(Flat(mc.transform.position, route.GetChild(0).position), 0f, mc.stopDistance + 0.5f);
            // Arriving at the first waypoint sends AtWaypoint exactly once.
            Assert.Single(log.calls, "AtWaypoint");
            Vector3 idle = mc.transform.position;
            EngineLoop.Run(1.5f);
            // idleTime is 2 s, so after 1.5 s the agent has not moved.
            Assert.Equal(idle, mc.transform.position);

            EngineLoop.Run(8f);
            Assert.InRange(Flat(mc.transform.position, route.GetChild(1).position), 0f, mc.stopDistance + 0.5f);
            // The second waypoint sends the second and last AtWaypoint.
            Assert.Equal(2, log.calls.FindAll(c => c == "AtWaypoint").Count);
            EngineLoop.Run(3f);
            // GoThruRouteOnce reports the end after the last waypoint.
            Assert.True(patrol.DoesWaypointPathEnd());
        }

        [Fact]
        public void Patrol_OrderModes_LoopOncePingPongRandom()
        {
            EngineLoop.Reset();
            var route = Route(new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f));
            var patrol = new GameObject("Agent").AddComponent<PatrolController>();
            patrol.waypointGroup = route;
            // Every call uses the same PatrolController, so the waypoint position carries over
            // from one mode to the next.
            List<float> Walk(PatrolController.WaypointBehavior mode, int n)
            {
                patrol.waypointCommand = mode;
                var xs = new List<float>();
                for (int i = 0; i < n; i++) { patrol.LoadNextWaypoint(); xs.Add(patrol.GetCurrentWaypointPosition().x); }
                return xs;
            }

            // Loop mode wraps from the third waypoint back to the first: 1, 2, 3, 1, 2.
            Assert.Equal(new List<float> { 1f, 2f, 3f, 1f, 2f }, Walk(PatrolController.WaypointBehavior.GoThruRouteLoop, 5));
            // Continuing from x = 2, Once mode gives 3. The test then expects x 0 once the route
            // has run out.
            Assert.Equal(new List<float> { 3f, 0f }, Walk(PatrolController.WaypointBehavior.GoThruRouteOnce, 2));
            Assert.True(patrol.DoesWaypointPathEnd());
            // After the end, ping-pong starts from the first waypoint and reverses at each end: 1,
            // 2, 3, 2, 1, 2.
            Assert.Equal(new List<float> { 1f, 2f, 3f, 2f, 1f, 2f }, Walk(PatrolController.WaypointBehavior.GoThruRoutePingPong, 6));
            // Random picks always land on one of the three route x values.
            Assert.All(Walk(PatrolController.WaypointBehavior.GoRandomWaypoint, 10), x => Assert.InRange(x, 1f, 3f));
        }

        [Fact]
        public void WaypointVisualizer_AddsWaypointsAndDrawsTheRouteInItsColour()
        {
            EngineLoop.Reset();
            var route = new GameObject("Route");
            var vis = route.AddComponent<WaypointVisualizer>();
            vis.color = Color.red;
            vis.waypointSize = 3f;
            vis.AddWaypoint();
            vis.AddWaypoint();
            vis.AddWaypoint();
            Assert.Equal(3, route.transform.childCount);
            Assert.Equal(Color.red, route.transform.GetChild(1).GetComponent<Waypoint>().color);
            // Each added child Waypoint takes the visualizer's colour and size.
            Assert.Equal(3f, route.transform.GetChild(2).GetComponent<Waypoint>().waypointSize);

            Gizmos.color = Color.green;
            route.SendMessage("OnDrawGizmos");
            // After drawing, Gizmos.color is the route's red rather than the green set before.
            Assert.Equal(Color.red, Gizmos.color);
        }

        // ---- job 6: cover ----
        [Fact]
        public void Cover_GivesNearestManualOrDynamicSpotByMode_AndTheBrainMovesThere()
        {
            EngineLoop.Reset();
            Ground();
            // Two manual spots face +x (yaw 90°). One is 12 m from the origin and the other 5 m
            // away (√(3² + 4²)).
            foreach (var p in new[] { new Vector3(12f, 0f, 0f), new Vector3(-3f, 0f, 4f) })
            {
                var spot = new GameObject("Cover");
                spot.tag = "CoverSpot";
                spot.transform.position = p;
                spot.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            }
            var wall = new GameObject("Wall");
            wall.transform.position = new Vector3(0f, 0.5f, -3f);
            // The wall spans z -3.5 to -2.5. The expected dynamic spot, (0, 0.6, -2.5), lies on
            // its face toward the agent.
            wall.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
            var mc = Agent("Agent", Vector3.zero);
            var cover = mc.gameObject.AddComponent<CoverController>();
            EngineLoop.Run(0.2f);

            cover.coverLocation = CoverController.PreferManualElseDynamicCoverLocation.ManualOnly;
            Assert.Equal(new Vector3(-3f, 0f, 4f), cover.GetBestCoverSpot());
            Assert.Equal(new Vector3(-3f, 0f, 4f), cover.GetCurrentManualCoverTransform().position);
            cover.coverLocation = CoverController.PreferManualElseDynamicCoverLocation.DynamicOnly;
            Assert.Equal(new Vector3(0f, 0.6f, -2.5f), cover.GetBestCoverSpot());
            cover.coverLocation = CoverController.PreferManualElseDynamicCoverLocation.DynamicAndManual;
            Vector3 best = cover.GetBestCoverSpot();
            // With both kinds allowed, the 2.5 m dynamic spot beats the 5 m manual one.
            Assert.Equal(new Vector3(0f, 0.6f, -2.5f), best);

            cover.coverLocation = CoverController.PreferManualElseDynamicCoverLocation.ManualOnly;
            var group = new AIActions { Name = "Cover" };
            group.engagementActions.doTakeCover = true;
            BrainWith(mc, group);
            EngineLoop.Run(10f);
            Assert.True(mc.ArrivedAtDestination());
            Assert.InRange(Flat(mc.transform.position, new Vector3(-3f, 0f, 4f)), 0f, mc.stopDistance + 0.5f);
            // Once it arrives, the agent turns to the manual spot's 90° yaw.
            Assert.True(mc.transform.forward.x > 0.9f);               // the spot's rotation, matched once arrived

            var mc2 = Agent("Agent2", new Vector3(6f, 0f, -3f));      // a dynamic spot has no transform to match
            var cover2 = mc2.gameObject.AddComponent<CoverController>();
            cover2.coverLocation = CoverController.PreferManualElseDynamicCoverLocation.DynamicOnly;
            EngineLoop.Run(0.2f);
            Vector3 hide = cover2.GetBestCoverSpot();
            // The hide spot is more than 4 m away, so the move below is a real one.
            Assert.True(Flat(mc2.transform.position, hide) > 4f);
            BrainWith(mc2, group);
            EngineLoop.Run(10f);
            Assert.InRange(Flat(mc2.transform.position, hide), 0f, mc2.stopDistance + 0.5f);
        }

        // ---- job 7: movement points, burst, jump ----
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MovementPoints_SpendWhileMoving_LockAtZero_RecoverAndMoveOn(bool recoverOnlyWhenStopped)
        {
            EngineLoop.Reset();
            Ground();
            var mc = Agent("Agent", Vector3.zero);
            var pts = mc.gameObject.AddComponent<MovementPointsController>();
            // Ten points, spent every 0.1 s while moving, with recovery every 3 s.
            pts.remainingMovePoints = pts.maxMovePoints = 10f;
            pts.spendInterval = 0.1f;
            pts.recoverInterval = 3f;
            pts.recoverOnlyWhenStopped = recoverOnlyWhenStopped;     // locked at 0 points counts as stopped
            EngineLoop.Run(1.6f);
            mc.MoveTo(new Vector3(0f, 0f, 100f));

            // Steps until the points run out, capped at 200 steps (4 s).
            for (int t = 0; t < 200 && pts.remainingMovePoints > 0f; t++) EngineLoop.Step(0.02f);
            Assert.Equal(0f, pts.remainingMovePoints);
            EngineLoop.Run(0.2f);
            Vector3 held = mc.transform.position;
            Assert.Equal(0f, mc.speed);
            EngineLoop.Run(0.5f);
            Assert.Equal(held, mc.transform.position);

            EngineLoop.Run(3f);
            // After 3 s the points recover and the agent moves on, in both recovery modes.
            Assert.True(mc.transform.position.z > held.z);
        }

        [Fact]
        public void BurstMove_AlwaysOn_BurstsThenRestsAndBurstsAgain()
        {
            EngineLoop.Reset();
            var mc = Agent("Agent", Vector3.zero);
            mc.topSpeed = 2f;
            var burst = mc.gameObject.AddComponent<BurstMoveController>();
            burst.burstInterval = 1f;
            // A 1 s rest alternates with a 1 s burst. At 1.1 s it is bursting at 8 m/s with
            // acceleration 3. At 2.1 s it is back to 2 and 0.1. At 3.1 s it bursts again.
            burst.burstDuration = 1f;
            burst.newSpeed = 8f;
            burst.setAcceleration = true;
            burst.acceleration = 3f;
            EngineLoop.Run(1.1f);
            Assert.Equal(8f, mc.topSpeed);
            Assert.Equal(3f, mc.acceleration);
            EngineLoop.Run(1f);
            Assert.Equal(2f, mc.topSpeed);
            Assert.Equal(0.1f, mc.acceleration);
            EngineLoop.Run(1f);
            Assert.Equal(8f, mc.topSpeed);
        }

        [Fact]
        public void BurstMove_OnFlag_BurstsOnlyWhileTheBrainFlagIsActive()
        {
            EngineLoop.Reset();
            var mc = Agent("Agent", Vector3.zero);
            mc.topSpeed = 2f;
            // The Brain carries an empty action group and only supplies the "Rage" flag.
            var brain = BrainWith(mc, new AIActions { Name = "Idle" }, new Flags("Rage"));
            var burst = mc.gameObject.AddComponent<BurstMoveController>();
            burst.burstActivation = BurstMoveController.BurstActivation.OnlyOnFlagActive;
            burst.activeOnThisFlag = "Rage";
            burst.burstSpeedMode = BurstMoveController.BurstSpeedMode.MultiplyOldSpeed;
            burst.oldSpeedMultiplier = 3f;
            burst.burstDuration = 1f;
            EngineLoop.Run(2f);
            // With "Rage" off, the top speed stays at 2.
            Assert.Equal(2f, mc.topSpeed);

            brain.SetFlag("Rage", true);
            EngineLoop.Run(1f);
            // MultiplyOldSpeed: 2 × 3 = 6 while the flag is on. Once it is off, the speed returns
            // to 2.
            Assert.Equal(6f, mc.topSpeed);
            brain.SetFlag("Rage", false);
            EngineLoop.Run(2f);
            Assert.Equal(2f, mc.topSpeed);
        }

        [Fact]
        public void Jump_NearAJumpPoint_PushesUpAndForward_ThenLands()
        {
            EngineLoop.Reset();
            Ground();
            var point = new GameObject("JumpPoint");
            point.tag = "JumpPoint";
            // The jump point is 1 m in front of the agent at the origin.
            point.transform.position = new Vector3(0f, 0f, 1f);
            var go = new GameObject("Agent");
            go.AddComponent<Rigidbody>();
            // The test later reads MovementController, Awareness and AudioSource without adding
            // them, relying on them being present after JumpController and EffectsBuilder are
            // added.
            var jump = go.AddComponent<JumpController>();
            jump.onJumpLand = "Land";
            go.AddComponent<EffectsBuilder>().effects = new[] { new Effects { name = "Land", playSound = new PlaySound(0) { Enable = true, SoundClips = new[] { new AudioClip() } } } };
            EngineLoop.Run(1.7f);                         // checks from 1.3 s, takes off after jumpDelayTime (0.3 s)

            var rb = go.GetComponent<Rigidbody>();
            Assert.True(jump.isJumping);
            Assert.True(rb.velocity.y > 0f);
            // The forward push is 6 m/s along z, checked to 3 decimal places.
            Assert.Equal(6f, rb.velocity.z, 3);
            // Turning is locked for the jump and Awareness reports the agent in the air.
            Assert.False(go.GetComponent<MovementController>().canRot);
            Assert.True(go.GetComponent<Awareness>().isInAir);
            Assert.Equal(0, go.GetComponent<AudioSource>().playCount);  // no landing counted at take-off

            EngineLoop.Run(1.7f);                         // up at 10 m/s: still in the air
            Assert.True(jump.isJumping);
            EngineLoop.Run(0.8f);
            Assert.False(jump.isJumping);
            // By 4.2 s the agent has landed at y = 0, turning is restored and the landing effect
            // has played its sound once.
            Assert.Equal(0f, go.transform.position.y);
            Assert.True(go.GetComponent<MovementController>().canRot);
            Assert.Equal(1, go.GetComponent<AudioSource>().playCount);
        }

        // ---- job 8: culling ----
        [Fact]
        public void Culling_FarFromMainCamera_HidesRenderersAndDisablesAgent_BackWhenNear()
        {
            EngineLoop.Reset();
            var cam = new GameObject("Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            // The agent starts 100 m from the main camera at the origin.
            var mc = Agent("Agent", new Vector3(100f, 0f, 0f));
            mc.gameObject.AddComponent<Brain>();
            var body = mc.gameObject.AddComponent<Renderer>();
            var cull = mc.gameObject.AddComponent<CullingSystem>();
            cull.disableRenderersAtDistance = true;
            cull.disableAgentAtDistance = true;
            EngineLoop.Run(2.1f);
            Assert.False(body.enabled);
            // Far away, its Renderer is disabled and the MovementController is switched off.
            Assert.False(mc.enabled);

            // Moving the camera to 10 m from the agent brings both back within 2 s.
            cam.transform.position = new Vector3(90f, 0f, 0f);
            EngineLoop.Run(2f);
            Assert.True(body.enabled);
            Assert.True(mc.enabled);
        }

    }
}

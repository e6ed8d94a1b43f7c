using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    // Brain (issue 3): an agent set up as in the editor (PerformanceCache, MovementController, TargetController with custom
    // target code, Brain with its condition groups in fields), then the engine stand-in's frames.
    // Start: OnEnable -> DelayStart (0.1 s) -> InitCheckConditions (+1.5 s) -> RunBrain every updateInterval (0.5 s here):
    // the first tick is at 2.1 s, then 2.6, 3.1, ...
    public class BrainTests
    {
        // The developer's own script on the agent: receives what the groups send.
        public class Listener : MonoBehaviour
        {
            public List<string> heard = new List<string>();
            void OnCalm() { heard.Add("OnCalm"); }
            void OnAlert() { heard.Add("OnAlert"); }
            void Say(string text) { heard.Add(text); }
        }

        /// <summary>
        /// With no sayOnAction the group acts silently; otherwise each time it acts it sends
        /// Say(text), which Listener records, so Heard shows which groups acted on which tick.
        /// </summary>
        static AIActions Group(string name, string sayOnAction = null)
        {
            var group = new AIActions { Name = name };
            if (sayOnAction != null)
            {
                group.customScriptActions.doSendMessage = true;
                group.customScriptActions.functionName = "Say";
                group.customScriptActions.addStringParameter = true;
                group.customScriptActions.functionParameter = sayOnAction;
            }
            return group;
        }

        static Brain Agent(params AIActions[] groups)
        {
            var go = new GameObject("Agent");
            go.AddComponent<PerformanceCache>();
            go.AddComponent<MovementController>();
            // Custom target code keeps currentTarget and currentTargetPoint as a test writes them.
            go.AddComponent<TargetController>().useCustomTargetCode = true;
            go.AddComponent<Listener>();
            var brain = go.AddComponent<Brain>();
            brain.aiActions = new List<AIActions>(groups);
            brain.flags = new Flags[0];
            // 0.5 s gives the tick times in the header; changing it shifts every Run length in
            // these tests.
            brain.updateInterval = 0.5f;
            return brain;
        }

        static MovementController Move(Brain brain) => brain.GetComponent<MovementController>();
        static TargetController Target(Brain brain) => brain.GetComponent<TargetController>();
        static List<string> Heard(Brain brain) => brain.GetComponent<Listener>().heard;

        static GameObject Thing(string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            return go;
        }

        // What Brain.OnGUI would draw: the active group names (showList) or the single label text.
        static List<string> LabelsDrawn(Brain brain)
        {
            // Reads Brain's private fields by name, so renaming showList, activeNames or onGuiText
            // breaks this only at run time.
            T Field<T>(string name) => (T)typeof(Brain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(brain);
            // activeNames can hold empty entries, which are dropped; an empty onGuiText means no
            // label is drawn.
            if (Field<bool>("showList"))
                return Field<List<string>>("activeNames").Where(n => n != "").ToList();
            string text = Field<string>("onGuiText");
            return text != "" ? new List<string> { text } : new List<string>();
        }

        static bool Logged(string part) => Debug.logLines.Any(l => l.Contains(part));

        // Job 1: every enabled group whose conditions hold carries out its actions, each tick; the others do nothing.
        [Fact]
        public void GroupsWhoseConditionsHoldActOnTheAgent()
        {
            // Each test starts the clock from zero, so ticks fall at 2.1, 2.6, 3.1 s and the Run
            // lengths below count them.
            EngineLoop.Reset();
            var post = Thing("Post", new Vector3(10f, 0f, 0f));
            var calm = Group("Calm", "calm");
            calm.targetingConditions.IfNoThreatsDetected = true;
            calm.moveToActions.doMoveToObject = true;
            calm.moveToActions.moveToThisObject = post;
            var fight = Group("Fight", "fight");
            fight.targetingConditions.TargetInSight = true;
            fight.engagementActions.doHoldPosition = true;
            fight.engagementActions.doTurnTowardsEnemy = true;
            var brain = Agent(calm, fight);
            var move = Move(brain);

            // Runs to 2.5 s: one tick at 2.1 s. Calm acts because nothing is targeted, and Fight
            // needs a target in sight.
            EngineLoop.Run(2.5f);
            Assert.Equal(new[] { "calm" }, Heard(brain));
            Assert.Equal(post.transform.position, move.finalNavDest);
            Assert.True(move.canMove);

            Target(brain).currentTarget = Thing("Enemy", new Vector3(0f, 0f, 5f));
            Target(brain).currentTargetPoint = new Vector3(0f, 0f, 5f);
            // Runs to 2.8 s: one more tick at 2.6 s. With a target, Calm's no-threat condition
            // fails and only Fight acts.
            EngineLoop.Run(0.3f);
            Assert.Equal(new[] { "calm", "fight" }, Heard(brain));
            Assert.False(move.canMove); // hold position stops the agent
            Assert.True(move.customRotation); // and it turns towards the enemy
            Assert.Equal(new Vector3(0f, 0f, 5f), move.rotDestination);
        }

        // Conditions the checker reads: target range, distance, own health, under attack, signal received, noise heard.
        [Fact]
        public void ConditionsReadTargetHealthSignalAndNoise()
        {
            EngineLoop.Reset();
            var melee = Group("Melee", "melee"); melee.targetingConditions.rangeMode = TargetRangeMode.MeleeRange;
            var shoot = Group("Shoot", "shoot"); shoot.targetingConditions.rangeMode = TargetRangeMode.ShootRange;
            var near = Group("Near", "near"); near.targetingConditions.TargetDistLessThan = true; near.targetingConditions.MaxEnemyDistance = 5f;
            var far = Group("Far", "far"); far.targetingConditions.TargetDistGreaterThan = true; far.targetingConditions.MinEnemyDistance = 10f;
            var hurt = Group("Hurt", "hurt"); hurt.agentConditions.CheckMyHealth = true; hurt.agentConditions.MaxMyHealth = 50f;
            var hit = Group("Hit", "hit"); hit.agentConditions.CheckImUnderAttack = true;
            var signal = Group("Signal", "signal"); signal.signalConditions.checkSignalReceiver = true; signal.signalConditions.thisSignal = "help";
            var noise = Group("Noise", "noise"); noise.signalConditions.checkNoise = CheckNoise.NoiseDetected;
            var quiet = Group("Quiet", "quiet"); quiet.signalConditions.checkNoise = CheckNoise.NoiseNotDetected;
            var brain = Agent(melee, shoot, near, far, hurt, hit, signal, noise, quiet);
            var health = brain.gameObject.AddComponent<Health>();
            brain.gameObject.AddComponent<AISignalReceiver>();
            // One 0.02 s frame runs before the test writes into the cache's modules.
            EngineLoop.Step(0.02f);

            var cache = brain.GetComponent<PerformanceCache>();
            cache.targetMod.currentTarget = Thing("Enemy", new Vector3(0f, 0f, 3f));
            cache.targetMod.canMeleeAttack = true;
            cache.targetMod.distanceToTarget = 3f;
            health.health = 40f;
            cache.signalMod.Send("help");
            cache.awareMod.ReceiveNoiseAlert(new Vector3(2f, 0f, 2f));
            // Runs to 2.22 s: one tick at 2.1 s. Shoot fails (only melee is possible), Far fails
            // (3 m is not over 10 m), Hit fails (no attack), and Quiet fails because a noise was
            // heard.
            EngineLoop.Run(2.2f);

            Assert.Equal(new[] { "melee", "near", "hurt", "signal", "noise" }, Heard(brain));
        }

        // A brain without Awareness (no movement or targeting on it) hears no noise: a noise group fails and the next one
        // acts; with no target module it keeps no chase point.
        [Fact]
        public void NoiseConditionWithoutAwarenessFailsAndTheTickGoesOn()
        {
            EngineLoop.Reset();
            var noise = Group("Noise", "noise");
            noise.targetingConditions.NoiseDetected = true;
            // No MovementController or TargetController on this agent.
            var go = new GameObject("Gate");
            go.AddComponent<PerformanceCache>();
            go.AddComponent<Listener>();
            var brain = go.AddComponent<Brain>();
            brain.aiActions = new List<AIActions> { noise, Group("Calm", "calm") };
            brain.flags = new Flags[0];
            brain.updateInterval = 0.5f;

            // Runs to 3.2 s: ticks at 2.1, 2.6 and 3.1 s. Calm acts on each one even though Noise
            // before it fails.
            EngineLoop.Run(3.2f);
            Assert.Equal(new[] { "calm", "calm", "calm" }, Heard(brain));
            Assert.DoesNotContain(Debug.logLines, l => l.Contains("UpdateTargetPosition"));   // no target module: no chase point
        }

        // Vehicle mode: the brain ticks from FixedUpdate (each 0.02 s step) once InitCheckConditions has opened the gate.
        [Fact]
        public void VehicleModeTicksEachFixedStep()
        {
            EngineLoop.Reset();
            var brain = Agent(Group("Drive", "drive"));
            brain.processType = ProcessType.Vehicle;

            // The gate opens at 0.1 + 1.5 = 1.6 s, so nothing acts up to 1.5 s.
            EngineLoop.Run(1.5f);
            Assert.Empty(Heard(brain));

            EngineLoop.Run(0.2f); // the gate opens at 1.6 s
            // About 0.1 s of 0.02 s steps after 1.6 s gives around five ticks; the range allows
            // for where the boundary step falls.
            Assert.InRange(Heard(brain).Count, 4, 6);
        }

        // The chance roll blocks a group by its percentage: 100 % always acts, 0 % never does.
        [Fact]
        public void ChanceRollBlocksGroupByPercentage()
        {
            EngineLoop.Reset();
            var always = Group("Always", "always"); always.chanceOfAction.enableChance = true; always.chanceOfAction.chance = 100;
            var never = Group("Never", "never"); never.chanceOfAction.enableChance = true; never.chanceOfAction.chance = 0;
            var brain = Agent(always, never);

            // Ticks at 2.1, 2.6, 3.1 and 3.6 s.
            EngineLoop.Run(3.7f); // 4 ticks

            Assert.Equal(Enumerable.Repeat("always", 4), Heard(brain));
        }

        // Group actions: move to position, drop attached objects, allow throwing, broadcast, print to console once.
        [Fact]
        public void GroupActionsMoveDropThrowBroadcastAndPrint()
        {
            EngineLoop.Reset();
            var act = Group("Act");
            act.moveToActions.doMoveToSpecificPosition = true;
            act.moveToActions.specificPosition = new Vector3(4f, 0f, 4f);
            act.throwing.doActivateThrow = true;
            act.customScriptActions.doSendBroadcast = true;
            act.customScriptActions.functionToBroadcast = "OnAlert";
            act.showConsoleMessage.doPrintToConsole = true;
            act.showConsoleMessage.printOnceOnly = true;
            act.showConsoleMessage.message = "on duty";
            var brain = Agent(act);
            brain.gameObject.AddComponent<AISignalReceiver>();
            var helmet = Thing("Helmet", Vector3.zero);
            helmet.transform.SetParent(brain.transform);
            // The drop settings are filled in after Agent; they only have to be in place before
            // the first tick at 2.1 s.
            act.dropAttachedObjects.doDropAttachedObjects = true;
            act.dropAttachedObjects.autoAddRigidbody = true;
            act.dropAttachedObjects.dropTheseObjects = new[] { helmet };

            EngineLoop.Run(2.7f); // 2 ticks

            Assert.Equal(new Vector3(4f, 0f, 4f), Move(brain).finalNavDest);
            Assert.Null(helmet.transform.parent);
            Assert.NotNull(helmet.GetComponent<Rigidbody>());
            Assert.True(brain.canThrow);
            // The broadcast reaches the Listener on the agent on both ticks.
            Assert.Equal(new[] { "OnAlert", "OnAlert" }, Heard(brain));
            // printOnceOnly: two ticks, but the message is logged once.
            Assert.Single(Debug.logLines, l => l.Contains("on duty"));
        }

        // Move to signal needs an AISignalReceiver: without one the group's other actions still take place.
        [Fact]
        public void MoveToSignalWithoutSignalReceiverLeavesTheOtherActions()
        {
            EngineLoop.Reset();
            var act = Group("Act");
            act.moveToActions.doMoveToSignal = true;
            act.throwing.doActivateThrow = true;
            var brain = Agent(act);

            EngineLoop.Run(2.2f);
            Assert.True(brain.canThrow);
        }

        // Job 2: local flags, set by group actions and read by group conditions; an unknown flag is logged and reads false.
        [Fact]
        public void LocalFlagsAreSetByGroupsAndReadByGroups()
        {
            EngineLoop.Reset();
            // Raise comes before React. With a single tick, React hears the flag Raise set earlier
            // in that same tick, so the list order matters.
            var raise = Group("Raise");
            raise.flagConditions.checkFlagsInactive = true;
            raise.flagConditions.checkTheseFlagsInactive = new[] { "alarm" };
            raise.flagActions.ActivateFlags = new[] { "alarm" };
            var react = Group("React", "alarmed");
            react.flagConditions.checkFlags = true;
            react.flagConditions.checkTheseFlags = new[] { "alarm" };
            var brain = Agent(raise, react);
            // The flag must be declared for Raise to see it as inactive and set it.
            brain.flags = new[] { new Flags("alarm") };

            EngineLoop.Run(2.2f);
            Assert.True(brain.GetFlag("alarm"));
            Assert.Equal(new[] { "alarmed" }, Heard(brain));

            brain.SetFlag("alarm", false);
            Assert.False(brain.GetFlag("alarm"));
            Assert.False(brain.GetFlag("nosuchflag"));
            Assert.True(Logged("nosuchflag"));
            brain.SetFlag("ghost", true);
            // The log puts spaces around the name inside the quotes.
            Assert.True(Logged("Requested Flag name ' ghost ' not found"));
        }

        // Job 3: global flags live on the 'AIDesigner Global Flags' object; Brain reads them and groups check them.
        [Fact]
        public void GlobalFlagsAreReadThroughGlobalFlags()
        {
            EngineLoop.Reset();
            // The object name has to match exactly, because global flags live on the object with
            // this name.
            var globals = new GameObject("AIDesigner Global Flags").AddComponent<GlobalFlags>();
            globals.flags = new[] { new GlobalFlags.Flags("night") };
            var day = Group("Day", "day");
            day.flagConditions.checkGlobalFlagsInactive = true;
            day.flagConditions.checkTheseGlobalFlagsInactive = new[] { "night" };
            var night = Group("Night", "night");
            night.flagConditions.checkGlobalFlags = true;
            night.flagConditions.checkTheseGlobalFlags = new[] { "night" };
            var brain = Agent(day, night);

            EngineLoop.Run(2.2f);
            Assert.False(brain.GetGlobalFlag("night"));
            Assert.Equal(new[] { "day" }, Heard(brain));

            globals.SetFlag("night", true);
            // Tick at 2.6 s sees the global flag now set: Day fails and Night acts.
            EngineLoop.Run(0.5f);
            Assert.True(brain.GetGlobalFlag("night"));
            Assert.True(globals.GetFlag("night"));
            Assert.Equal(new[] { "day", "night" }, Heard(brain));

            Assert.False(globals.GetFlag("moon"));
            Assert.True(Logged("moon"));
        }

        // Job 4: groups driven from scripts by name: disable / enable / reenable, all groups, move-to object, print.
        [Fact]
        public void GroupsAreDrivenFromScriptsByName()
        {
            EngineLoop.Reset();
            var post = Thing("Post", new Vector3(5f, 0f, 0f));
            var gate = Thing("Gate", new Vector3(0f, 0f, 8f));
            var go = Group("Go", "go");
            go.moveToActions.doMoveToObject = true;
            go.moveToActions.moveToThisObject = post;
            var brain = Agent(go);
            var move = Move(brain);

            // Disabled before the first tick, so by 2.2 s nothing has acted.
            brain.DisableConditionGroup("Go");
            EngineLoop.Run(2.2f);
            Assert.Empty(Heard(brain));

            brain.EnableConditionGroup("Go");
            brain.SetConditionGroupMoveToObject("Go", gate);
            // Runs to 2.7 s: the tick at 2.6 s uses the move-to object set just before it, not the
            // post.
            EngineLoop.Run(0.5f);
            Assert.Equal(gate.transform.position, move.finalNavDest);

            brain.DisableAllConditionGroups();
            Assert.True(go.DisableThisGroup);
            brain.EnableAllConditionGroups();
            Assert.False(go.DisableThisGroup);
            brain.DisableConditionGroup("Go");
            brain.ReenableConditionGroup("Go");
            Assert.False(go.DisableThisGroup);

            brain.SetConditionGroupPrintToConsole("Go", true);
            // The message is set after printing is switched on; it is read when the group acts at
            // the 3.1 s tick.
            go.showConsoleMessage.message = "going";
            EngineLoop.Run(0.5f);
            Assert.True(Logged("going"));

            // Unknown group names are logged and change nothing.
            brain.EnableConditionGroup("Nowhere");
            Assert.True(Logged("[Nowhere] was not found"));
            brain.ReenableConditionGroup("Nope");
            Assert.True(Logged("[Nope] was not found"));
        }

        // Job 5: Pause / Resume stop and restart the brain with a movement lock; Freeze / Unpause switch the agent off and on.
        [Fact]
        public void PauseResumeAndFreezeUnpause()
        {
            EngineLoop.Reset();
            var walk = Group("Walk", "walk");
            walk.moveToActions.doMoveToObject = true;
            walk.moveToActions.moveToThisObject = Thing("Far", new Vector3(0f, 0f, 50f));
            var brain = Agent(walk);
            Move(brain).motorType = MotorType.ForwardOnly;
            EngineLoop.Run(2.2f);
            Assert.Single(Heard(brain));

            brain.Pause();
            Vector3 at = brain.transform.position;
            // While paused, the ticks at 2.6 and 3.1 s do not act.
            EngineLoop.Run(1f);
            Assert.True(brain.pause);
            Assert.Single(Heard(brain));
            Assert.Equal(at, brain.transform.position); // movement locked

            brain.Resume();
            // Runs to 3.7 s: the tick at 3.6 s acts again and the agent moves on.
            EngineLoop.Run(0.5f);
            Assert.False(brain.pause);
            Assert.Equal(2, Heard(brain).Count);
            Assert.NotEqual(at, brain.transform.position);

            var cache = brain.GetComponent<PerformanceCache>();
            // Freeze also sets pause and switches the movement and target modules off; Unpause
            // turns them back on and clears pause.
            brain.Freeze();
            Assert.True(brain.pause);
            Assert.False(cache.moveMod.enabled);
            Assert.False(cache.targetMod.enabled);

            brain.Unpause();
            Assert.False(brain.pause);
            Assert.True(cache.moveMod.enabled);
            Assert.True(cache.targetMod.enabled);
        }

        // Job 6: a chasing agent's chase point follows its target and the agent moves there.
        [Fact]
        public void ChasePointFollowsTheTarget()
        {
            EngineLoop.Reset();
            var chase = Group("Chase");
            chase.targetingConditions.TargetInSight = true;
            chase.engagementActions.doChaseTarget = true;
            var brain = Agent(chase);
            var target = Target(brain);
            var move = Move(brain);
            var enemy = Thing("Enemy", new Vector3(6f, 0f, 0f));
            target.currentTarget = enemy;
            target.currentTargetPoint = enemy.transform.position;

            // Ticks at 2.1 and 2.6 s at least; the destination is the enemy's point.
            EngineLoop.Run(3.1f);
            Assert.Equal(new Vector3(6f, 0f, 0f), move.finalNavDest);

            enemy.transform.position = new Vector3(-4f, 0f, 9f);
            // The agent reads the target's point, not the enemy's transform, so both are moved
            // together.
            target.currentTargetPoint = enemy.transform.position; // the custom target code keeps the point
            EngineLoop.Run(3f);
            Assert.Equal(new Vector3(-4f, 0f, 9f), move.finalNavDest);
        }

        // Move around in combat: the agent keeps the combat spot it picked around its target until it gets there.
        [Fact]
        public void MoveAroundInCombatKeepsItsSpotUntilReached()
        {
            EngineLoop.Reset();
            var ground = Thing("Ground", new Vector3(0f, -0.5f, 0f));
            ground.AddComponent<BoxCollider>().size = new Vector3(500f, 1f, 500f);
            var fight = Group("Fight");
            fight.targetingConditions.TargetInSight = true;
            fight.engagementActions.doMoveAroundInCombat = true;
            var brain = Agent(fight);
            var move = Move(brain);
            move.motorType = MotorType.ForwardOnly;
            Target(brain).currentTarget = Thing("Enemy", new Vector3(8f, 0f, 0f));
            Target(brain).currentTargetPoint = new Vector3(8f, 0f, 0f);

            EngineLoop.Run(2.2f);
            Vector3 spot = move.finalNavDest;
            // The lower bound shows the spot is not the target point itself; the upper bound keeps
            // it near the target.
            Assert.InRange(Vector3.Distance(spot, new Vector3(8f, 0f, 0f)), 0.01f, 3.5f); // a spot around the target
            // Height is dropped, so only the horizontal gap to the spot counts.
            float Away() => Vector3.Distance(new Vector3(spot.x, 0f, spot.z), new Vector3(brain.transform.position.x, 0f, brain.transform.position.z));
            // Up to 150 steps of 0.1 s, or 15 s. The loop stops once the agent is within
            // stopDistance + 0.5 of the spot.
            for (int k = 0; k < 150 && Away() > move.stopDistance + 0.5f; k++)
            {
                Assert.Equal(spot, move.finalNavDest); // kept on the way, tick after tick
                EngineLoop.Run(0.1f);
            }
            Assert.True(Away() <= move.stopDistance + 0.5f);
        }

        // Job 7: a wandering agent idles for idleTime after idleStartTime, then goes on.
        [Fact]
        public void WanderIdleStopsThenGoesOn()
        {
            EngineLoop.Reset();
            var wander = Group("Wander");
            wander.wanderAndPatrol.doWander = true;
            var brain = Agent(wander);
            var wanderMod = brain.gameObject.AddComponent<WanderController>();
            wanderMod.idleStartTime = 1f;
            wanderMod.idleTime = 2f;
            var move = Move(brain);

            // Tick at 2.1 s starts wandering; idle begins 1 s later, at 3.1 s.
            EngineLoop.Run(2.2f); // first tick: wanders, idle due at 3.1 s
            Assert.False(wanderMod.pausedAtWaypoint);
            Assert.True(move.canMove);

            // Runs to 3.2 s, past the idle start.
            EngineLoop.Run(1f);
            Assert.True(wanderMod.pausedAtWaypoint);
            Assert.False(move.canMove);

            // Runs to 5.2 s: the idle of 2 s from 3.1 s ends at 5.1 s.
            EngineLoop.Run(2f); // resumes at 5.1 s
            Assert.False(wanderMod.pausedAtWaypoint);
            Assert.True(move.canMove);
        }

        // A patrolling agent on a route of two waypoints, WP1 next to it and WP2 20 m away, idling 2 s at each.
        static PatrolController Patroller(out Brain brain)
        {
            var patrol = Group("Patrol");
            patrol.wanderAndPatrol.doPatrol = true;
            brain = Agent(patrol);
            var route = new GameObject("Route");
            // WP1 is 0.1 m from the agent at the origin, so it counts as reached without moving.
            Thing("WP1", new Vector3(0.1f, 0f, 0f)).transform.SetParent(route.transform);
            Thing("WP2", new Vector3(20f, 0f, 0f)).transform.SetParent(route.transform);
            var patrolMod = brain.gameObject.AddComponent<PatrolController>();
            patrolMod.waypointGroup = route.transform;
            patrolMod.idleTime = 2f;
            return patrolMod;
        }

        // Job 7: a patrolling agent stops at a reached waypoint for idleTime, then goes on.
        [Fact]
        public void PatrolIdleStopsAtWaypointThenGoesOn()
        {
            EngineLoop.Reset();
            var patrolMod = Patroller(out var brain);

            EngineLoop.Run(2.2f); // tick 1 heads for WP1 (reached at once)
            Assert.False(patrolMod.pausedAtWaypoint);

            // Runs to 2.7 s: arrival seen at the 2.6 s tick, idling 2 s until 4.6 s; Run(2f) ends
            // at 4.7 s.
            EngineLoop.Run(0.5f); // tick 2: arrived, idles until 4.6 s
            Assert.True(patrolMod.pausedAtWaypoint);

            EngineLoop.Run(2f);
            Assert.False(patrolMod.pausedAtWaypoint);
        }

        // Job 7: with pauseAtEachPointAndWait the agent waits at a reached waypoint until UnPauseAtWaypoint, not idleTime.
        [Fact]
        public void PatrolPauseAndWaitHoldsAtWaypointUntilUnpaused()
        {
            EngineLoop.Reset();
            var patrolMod = Patroller(out var brain);
            patrolMod.pauseAtEachPointAndWait = true;

            EngineLoop.Run(2.7f); // tick 2: arrived at WP1
            Assert.True(patrolMod.pausedAtWaypoint);
            // Runs to 5.7 s, past the 4.6 s an idleTime of 2 s would give; the agent still waits.
            EngineLoop.Run(3f);
            Assert.True(patrolMod.pausedAtWaypoint);
            Assert.False(Move(brain).canMove);

            patrolMod.UnPauseAtWaypoint();
            // The next tick after unpausing heads for WP2.
            EngineLoop.Run(0.5f);
            Assert.Equal(new Vector3(20f, 0f, 0f), Move(brain).finalNavDest);
        }

        // Job 8: with showActiveLabels the labels are the names of the active groups; SetLabel / ShowLabel / HideLabel
        // set the single label text.
        [Fact]
        public void LabelsShowActiveGroupsOrTheLabelText()
        {
            EngineLoop.Reset();
            var guard = Group("Guard");
            var hunt = Group("Hunt");
            hunt.targetingConditions.TargetInSight = true;
            var brain = Agent(guard, Group("Watch"), hunt);
            brain.showActiveLabels = true;

            EngineLoop.Run(2.2f);
            // Hunt has no target in sight, so only Guard and Watch are active after the tick at
            // 2.1 s.
            Assert.Equal(new[] { "Guard", "Watch" }, LabelsDrawn(brain));

            brain.showActiveLabels = false;
            brain.ShowLabel("Sleeping");
            Assert.Equal(new[] { "Sleeping" }, LabelsDrawn(brain));
            brain.SetLabel("Resting");
            Assert.Equal(new[] { "Resting" }, LabelsDrawn(brain));
            brain.HideLabel();
            Assert.Empty(LabelsDrawn(brain));
            brain.showActiveLabels = true;
            // The tick at 2.6 s fills the active names again before HideLabel.
            EngineLoop.Run(0.5f);
            brain.HideLabel("Guard");
            // After HideLabel("Guard") nothing is drawn, not even Watch.
            Assert.Empty(LabelsDrawn(brain));
        }
    }
}

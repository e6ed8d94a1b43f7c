/*
 * Tests for goal selection and goal execution. Triggers decide which goals are active, the highest
 * priority among them becomes current, and MoveTo, Find and Destroy goals act on their targets.
 * NewGoal builds a goal as the inspector would, with auto-trigger on and blank flag strings.
 * NewAgent wires up Brain, MovementController, TargetController and GoalController in that order.
 * The tests move the clock about 1.1 s before the first check and then in whole seconds, which is
 * enough for goal selection to have run. Receiver counts messages that reach its private methods
 * by name.
 */
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    public class GoalControllerTests
    {
        // A goal as the inspector makes it: strings blank, auto-triggered.
        static Goal NewGoal(string name, GoalType type, float priority = 0.5f)
        {
            // Flag strings are "" rather than null and addToNeeds is an empty array, so a goal
            // with nothing configured still has every field set.
            return new Goal
            {
                name = name, goalType = type, priority = priority,
                goalTarget = new GoalTarget(),
                onTargetReached = new OnTargetReached { addToNeeds = new AddToNeed[0] },
                goalTriggers = new GoalTriggers { autoTrigger = true, thisFlagActive = "", thisFlagInActive = "" },
                goalStopTriggers = new GoalStopTriggers { thisFlagActive = "", thisFlagInActive = "" }
            };
        }

        // An agent set up as in the editor: Brain, movement, targeting and the goals.
        static GoalController NewAgent(Vector3 position, params Goal[] goals)
        {
            var go = new GameObject("Agent");
            go.transform.position = position;
            // "alert" and "calm" are the only Brain flags, and the trigger tests switch them.
            go.AddComponent<Brain>().flags = new[] { new Flags("alert"), new Flags("calm") };
            var move = go.AddComponent<MovementController>();
            move.motorType = MotorType.ForwardOnly;
            // Awareness is fetched, not added. The helper relies on an earlier AddComponent having
            // brought it along, and it empties both faction lists.
            var awareness = go.GetComponent<Awareness>();
            awareness.enemyFactions = new string[0];
            awareness.friendlyFactions = new string[0];
            go.AddComponent<TargetController>();
            var gc = go.AddComponent<GoalController>();
            gc.goals = goals;
            return gc;
        }

        static void Ground()
        {
            var g = new GameObject("Ground");
            g.transform.position = new Vector3(0f, -0.5f, 0f);
            g.AddComponent<BoxCollider>().size = new Vector3(500f, 1f, 500f);
        }

        static GameObject Place(string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            return go;
        }

        /// <summary>
        /// Both handlers bump one counter, so a test counts all reached-target calls on an object,
        /// whichever name was sent.
        /// </summary>
        class Receiver : MonoBehaviour
        {
            public int calls;
            void OnLooted() { calls++; }
            void OnGoalDone() { calls++; }
        }

        // Job 1: triggers decide the active goals each tick, the highest priority one becomes current, a stop trigger drops it
        // (and only it: each goal is judged on its own triggers).
        [Fact]
        public void Tick_SelectsHighestPriorityTriggeredGoal_AndStopTriggerDropsIt()
        {
            EngineLoop.Reset();
            // The far point is 500 m away, so MoveTo goals aimed at it stay open for the whole
            // test and do not complete.
            Place("Far", new Vector3(500, 0, 0));
            var wander = NewGoal("Wander", GoalType.MoveTo, 0.2f);
            wander.goalTarget.gameObjectName = "Far";
            var alarm = NewGoal("Alarm", GoalType.MoveTo, 0.8f);
            alarm.goalTarget.gameObjectName = "Far";
            alarm.goalTriggers.autoTrigger = false;
            alarm.goalTriggers.thisFlagActive = "alert";
            alarm.goalStopTriggers.thisFlagInActive = "calm";
            // Alarm is listed first, so index 0 and goals[0] refer to it.
            var gc = NewAgent(Vector3.zero, alarm, wander);
            var brain = gc.GetComponent<Brain>();

            EngineLoop.Run(1.1f);
            // Alarm is not auto-triggered and "alert" is off, so only Wander is active and it
            // becomes current despite its 0.2 priority.
            Assert.Equal("Wander", gc.currentGoalName);
            Assert.False(gc.goals[0].isActive);

            brain.SetFlag("alert", true);
            EngineLoop.Run(1f);
            // Once "alert" is on, Alarm's 0.8 outranks Wander's 0.2. currentGoalIndex is its
            // position in the goals array.
            Assert.Equal("Alarm", gc.currentGoalName);
            Assert.Equal(0, gc.currentGoalIndex);

            brain.SetFlag("calm", true);
            // "alert" stays on, so Alarm is dropped by its stop trigger alone. Wander's own
            // auto-trigger keeps it active, and it becomes current again.
            EngineLoop.Run(2f);
            Assert.False(gc.goals[0].isActive);
            Assert.Equal("Wander", gc.currentGoalName);
        }

        // Job 2: a MoveTo goal with a direct target walks there and completes once within distToTarget, playing its reached effects.
        [Fact]
        public void MoveToGoal_WalksToTarget_ThenCompletes()
        {
            EngineLoop.Reset();
            // Gives the agent a 500 m floor collider to walk on. Tests that only check decisions
            // or start in reach leave it out.
            Ground();
            var post = Place("Post", new Vector3(6, 0, 0));
            var postId = post.AddComponent<Identity>();
            post.AddComponent<EffectsBuilder>().effects = new[] { new Effects { name = "Taken", factions = new Factions { changeFaction = true, newFaction = "Taken" } } };
            var goal = NewGoal("GoToPost", GoalType.MoveTo);
            // The target is given by object reference, with no name or tag.
            goal.goalTarget.target = post;
            goal.onTargetReached.triggerEffectsBuilderTarget = true; goal.onTargetReached.effectNameTarget = "Taken";
            goal.onTargetReached.triggerEffectsBuilderSelf = true; goal.onTargetReached.effectNameSelf = "Salute";
            var gc = NewAgent(Vector3.zero, goal);
            var selfId = gc.gameObject.AddComponent<Identity>();
            gc.gameObject.AddComponent<EffectsBuilder>().effects = new[] { new Effects { name = "Salute", factions = new Factions { changeFaction = true, newFaction = "Guard" } } };

            EngineLoop.Run(1.1f);
            Assert.Equal("GoToPost", gc.currentGoalName);
            // The MoveTo goal exposes its target object as curTarget.
            Assert.Same(post, gc.curTarget);

            EngineLoop.Run(20f);
            Assert.True(gc.goals[0].goalComplete);
            // A 0.5 m slack past distToTarget allows for the last move step overshooting.
            Assert.True(Vector3.Distance(gc.transform.position, post.transform.position) <= goal.distToTarget + 0.5f);
            Assert.Equal("Taken", postId.faction);
            // Reaching the post plays "Taken" on the post and "Salute" on the agent. Each effect
            // rewrites its owner's Identity faction.
            Assert.Equal("Guard", selfId.faction);
        }

        // A repeating MoveTo goal stays open and plays its reached actions each time it is at the target, as Find and Destroy do.
        [Fact]
        public void RepeatingMoveToGoal_AtTarget_RunsReachedActionsEachTick()
        {
            EngineLoop.Reset();
            // The well is 1 m away, so the agent is within reach from the start.
            Place("Well", new Vector3(1, 0, 0));
            var goal = NewGoal("Drink", GoalType.MoveTo);
            goal.repeatingGoal = true;
            goal.goalTarget.gameObjectName = "Well";
            goal.onTargetReached.triggerCustomFunctionSelf = true; goal.onTargetReached.customFunctionOnSelf = "OnGoalDone";
            var gc = NewAgent(Vector3.zero, goal);
            var receiver = gc.gameObject.AddComponent<Receiver>();

            EngineLoop.Run(2.1f);
            Assert.False(gc.goals[0].goalComplete);
            // Each goal evaluation in 2.1 s (about 1 s and 2 s) sends OnGoalDone once. The
            // repeating goal never closes.
            Assert.Equal(2, receiver.calls);
        }

        // Job 3: on reaching the target: effects on target and self, custom functions, needs, then the target is destroyed.
        [Fact]
        public void ReachedTarget_PlaysEffects_SendsFunctions_AddsNeeds_DestroysTarget()
        {
            EngineLoop.Reset();
            var chest = Place("Chest", new Vector3(1, 0, 0));
            chest.tag = "Loot";
            var chestId = chest.AddComponent<Identity>();
            chest.AddComponent<EffectsBuilder>().effects = new[] { new Effects { name = "Open", factions = new Factions { changeFaction = true, newFaction = "Opened" } } };
            var chestReceiver = chest.AddComponent<Receiver>();

            var goal = NewGoal("Loot", GoalType.Find);
            // A Find goal picks its target by tag.
            goal.goalTarget.tag = "Loot";
            var on = goal.onTargetReached;
            on.triggerEffectsBuilderTarget = true; on.effectNameTarget = "Open";
            on.triggerEffectsBuilderSelf = true; on.effectNameSelf = "Cheer";
            on.triggerCustomFunctionTarget = true; on.customFunctionOnTarget = "OnLooted";
            on.triggerCustomFunctionSelf = true; on.customFunctionOnSelf = "OnGoalDone";
            // Greed starts at 50 on the agent's EmotionController, so -30 gives 20.
            on.addToNeeds = new[] { new AddToNeed { varName = "greed", addValue = -30 } };
            on.destroyTargetObject = true;
            var gc = NewAgent(Vector3.zero, goal);
            var selfId = gc.gameObject.AddComponent<Identity>();
            gc.gameObject.AddComponent<EffectsBuilder>().effects = new[] { new Effects { name = "Cheer", factions = new Factions { changeFaction = true, newFaction = "Rich" } } };
            var selfReceiver = gc.gameObject.AddComponent<Receiver>();
            // The EmotionController is added after the goals are set up, and the test expects
            // needs to be found on it when the target is reached.
            var emotions = gc.gameObject.AddComponent<EmotionController>();
            emotions.liveSight = new LiveSight();
            emotions.needs = new[] { new Need { varName = "greed", value = 50, needConditions = new NeedCondition[0] } };

            EngineLoop.Run(1.1f);

            Assert.True(gc.goals[0].goalComplete);
            Assert.Equal("Opened", chestId.faction);
            Assert.Equal("Rich", selfId.faction);
            Assert.Equal(1, chestReceiver.calls);
            Assert.Equal(1, selfReceiver.calls);
            Assert.Equal(20f, emotions.needs[0].value);
            // Comparing with == null uses Unity's overloaded equality, which is true for a
            // destroyed object.
            Assert.True(chest == null);
        }

        // Job 4: goals are switched and the current goal cleared by name from scripts; a custom-code goal only so.
        [Fact]
        public void GoalsSwitchByName_AndCurrentGoalClears()
        {
            EngineLoop.Reset();
            Place("Far", new Vector3(500, 0, 0));
            var patrol = NewGoal("Patrol", GoalType.MoveTo);
            patrol.goalTarget.gameObjectName = "Far";
            var rest = NewGoal("Rest", GoalType.MoveTo);
            // Errand has the highest priority but is triggered only by custom code, so it stays
            // idle until ActivateGoal.
            var errand = NewGoal("Errand", GoalType.MoveTo, 0.9f);
            errand.goalTarget.gameObjectName = "Far";
            // useCustomCode is set on the goal's trigger settings.
            errand.goalTriggers.useCustomCode = true;
            var gc = NewAgent(Vector3.zero, patrol, rest, errand);
            EngineLoop.Run(1.1f);
            Assert.Equal("Patrol", gc.currentGoalName);
            gc.ActivateGoal("Errand");
            EngineLoop.Run(1f);
            // After ActivateGoal, the next evaluation picks Errand for its 0.9 priority.
            Assert.Equal("Errand", gc.currentGoalName);
            gc.DeactivateGoal("Errand");
            EngineLoop.Run(2f);
            // DeactivateGoal drops Errand, and Patrol is current again after the next evaluations.
            Assert.Equal("Patrol", gc.currentGoalName);

            gc.DeactivateGoal("Patrol");
            // Deactivate and Activate change isActive at once, without waiting for a tick.
            Assert.False(gc.goals[0].isActive);
            gc.ActivateGoal("Patrol");
            Assert.True(gc.goals[0].isActive);
            gc.DeactivateGoal("Rest");
            // EnableGoal turns isActive back on, the same as ActivateGoal.
            gc.EnableGoal("Rest");
            Assert.True(gc.goals[1].isActive);
            // A name that matches no goal changes nothing.
            gc.DeactivateGoal("Nobody");
            Assert.True(gc.goals[0].isActive && gc.goals[1].isActive);

            gc.ClearCurrentGoal();
            // A cleared goal reads as index -1, an empty name and no target.
            Assert.Equal(-1, gc.currentGoalIndex);
            Assert.Equal("", gc.currentGoalName);
            Assert.Null(gc.curTarget);
        }

        // Destroy (target by Identity name): the victim becomes the custom target while alive; its death completes the goal and restores targeting.
        // A target the game destroys (by reference or by name) is gone: its goal completes, and the fallback goal listed first is taken up.
        [Fact]
        public void DestroyGoal_TargetsVictim_CompletesWhenDeadOrGone()
        {
            EngineLoop.Reset();
            var victim = Place("Victim", new Vector3(30, 0, 0));
            var health = victim.AddComponent<Health>();
            victim.AddComponent<Identity>().charName = "Boris";
            var goal = NewGoal("Kill", GoalType.Destroy);
            goal.goalTarget.IDCharName = "Boris";
            var gc = NewAgent(Vector3.zero, goal);
            var targeting = gc.GetComponent<TargetController>();
            // The strategy is saved so the test can check that it is restored after the kill.
            var original = targeting.targetStrategy;
            var crate = Place("Crate", new Vector3(0, 0, 30));
            var barrel = Place("Barrel", new Vector3(0, 0, -30));
            Place("Far", new Vector3(-500, 0, 0));
            var idle = NewGoal("Idle", GoalType.MoveTo, 0.1f);
            idle.goalTarget.gameObjectName = "Far";
            var smash = NewGoal("Smash", GoalType.Destroy, 0.8f);
            smash.goalTarget.target = crate;
            var burn = NewGoal("Burn", GoalType.Destroy, 0.9f);
            burn.goalTarget.gameObjectName = "Barrel";
            // This second agent has three goals. Idle (0.1) heads for the far point, Smash (0.8)
            // targets the crate by reference, and Burn (0.9) targets the barrel by name.
            var other = NewAgent(new Vector3(0, 0, 10), idle, smash, burn);

            EngineLoop.Run(1.1f);
            // While the victim lives, the Destroy goal points TargetController at the victim as a
            // custom object.
            Assert.Equal(TargetStrategy.TargetCustomObject, targeting.targetStrategy);
            Assert.Same(victim, targeting.targetThisObject);
            Assert.False(gc.goals[0].goalComplete);
            // Burn has the highest priority of the three, so it is current.
            Assert.Equal("Burn", other.currentGoalName);

            // Health.alive false counts as dead for a Destroy goal.
            health.alive = false;
            EngineLoop.Run(1f);
            Assert.True(gc.goals[0].goalComplete);
            Assert.Equal(original, targeting.targetStrategy);

            Object.Destroy(crate); // by a game script
            Object.Destroy(barrel);
            EngineLoop.Run(4f);
            // Both destroyed targets complete their goals.
            Assert.True(other.goals[1].goalComplete && other.goals[2].goalComplete);
            // Only Idle is left open, so it becomes current even though it has the lowest
            // priority.
            Assert.Equal("Idle", other.currentGoalName);
        }

        // Find goes to the nearest object with the tag; a goal whose named target is missing, or is only global-flag
        // triggered while the flag is off, is never selected.
        [Fact]
        public void FindGoal_HeadsForNearestTagged_MissingOrUnflaggedGoalsStayInactive()
        {
            EngineLoop.Reset();
            // The global flag "war" starts off. The War goal depends on it through
            // thisIsGlobalFlag.
            var flags = new GameObject("AIDesigner Global Flags").AddComponent<GlobalFlags>();
            flags.flags = new[] { new GlobalFlags.Flags("war") };
            Place("Far", new Vector3(300, 0, 0)).tag = "Food";
            var near = Place("Near", new Vector3(100, 0, 0));
            near.tag = "Food";
            var ghost = NewGoal("Ghost", GoalType.MoveTo, 0.9f);
            // No object is named "Nobody", so Ghost never becomes active despite its 0.9 priority.
            ghost.goalTarget.gameObjectName = "Nobody";
            var war = NewGoal("War", GoalType.MoveTo, 0.9f);
            war.goalTarget.gameObjectName = "Far";
            war.goalTriggers.autoTrigger = false;
            war.goalTriggers.thisIsGlobalFlag = true;
            war.goalTriggers.thisFlagActive = "war";
            var eat = NewGoal("Eat", GoalType.Find, 0.1f);
            eat.goalTarget.tag = "Food";
            var gc = NewAgent(Vector3.zero, ghost, war, eat);

            EngineLoop.Run(1.1f);
            Assert.False(gc.goals[0].isActive);
            Assert.False(gc.goals[1].isActive);
            Assert.Equal("Eat", gc.currentGoalName);
            // Near is 100 m away and Far is 300 m away, so Find heads for Near.
            Assert.Equal(near.transform.position, gc.currentTargetPos);

            // With "war" on, War (0.9) outranks Eat (0.1).
            flags.SetFlag("war", true);
            EngineLoop.Run(1f);
            Assert.Equal("War", gc.currentGoalName);
        }
    }
}

/*
 * Runs an agent's goal system on a repeating timer. Start fetches the PerformanceCache and
 * schedules OneTick every goalTick seconds. BoolCheck and BoolCheck2 walk the goals array and
 * derive setActive and setInActive for each goal from its trigger and stop settings, read through
 * the brain's local or global flags. They then write each goal's isActive and choose the goal to
 * run by priority, handing its index to DoGoal. ProcessGoal carries out a goal by type, moving and
 * turning through cache.moveMod, and on arrival uses the helpers that play EffectsBuilder effects,
 * send messages, raise EmotionController needs and can destroy the target. currentGoalIndex (-1
 * for none), priority, name, currentTargetPos and curTarget are the shared selection state these
 * methods read and write.
 */
using UnityEngine;
using System;

namespace AIDesigner
{
    public partial class GoalController : Base
    {
        /// <summary>
        /// Used as both the first delay and the repeat rate of the InvokeRepeating calls in Start
        /// and StartRecoverTick, so the first tick comes goalTick seconds after scheduling and then
        /// every goalTick seconds.
        /// </summary>
        [Header("Goal process tick (seconds)")]
        public float goalTick = 1.0f;

        /// <summary>
        /// Index into goals of the goal currently being run, or -1 when none is selected. The check
        /// passes treat -1 as a free slot: the first active goal they meet takes it regardless of
        /// priority.
        /// </summary>
        [HideInInspector]
        public int currentGoalIndex = -1;

        /// <summary>
        /// Last resolved world position of the goal target, written by ProcessGoal and used there
        /// for the arrival distance test and for MoveTo and RotateTo.
        /// </summary>
        [HideInInspector]
        public Vector3 currentTargetPos = Vector3.zero;

        /// <summary>
        /// Set to the chosen goal's name when BoolCheck or BoolCheck2 selects it, and overwritten
        /// with fixed text by ClearGoal, ResetGoal2 and the arrival branches of ProcessGoal.
        /// </summary>
        [HideInInspector]
        public string currentGoalName = "";

        /// <summary>
        /// Resets the selection state so the next check pass can claim any active goal. The index
        /// goes back to -1, the name and priority are set to fixed values, and the cached target
        /// object is dropped. The stored priority only matters once a goal is selected again,
        /// because a -1 index bypasses the priority comparison.
        /// </summary>
        public void ClearGoal()
        {
            currentGoalIndex = -1;
            currentGoalName = "Setup success. Pre-Generated (";
            currentGoalPriority = 1385;
            curTarget = null;
        }

        /// <summary>
        /// Evaluates every goal except index 0 once per tick. For each goal it computes whether the
        /// goal should start (setActive) and whether it should stop (setInActive), then updates
        /// isActive. If the goal ends up active, it either claims the current slot or keeps the
        /// running goal, calling DoGoal either way. Goals that end up off are cleared if they were
        /// the running one.
        /// </summary>
        public void BoolCheck()  //THIS IS FOR CHECKING IF A GOAL HAS BEEN COMPLETED AND SHOULD BE MOVED TO BEING IN-RESPONSE - OPERATES ON AI TICK
        {
            // When the brain component is disabled, the whole pass is skipped, and no goal state
            // or selection field changes on this tick.
            if (cache.brain.enabled)
            {
                // Runs only when there is no health module, or when it is enabled and reports
                // alive. A disabled health module also skips the pass, even if the agent is alive.
                if (cache.healthMod == null || (cache.healthMod != null && cache.healthMod.enabled && cache.healthMod.alive == true))
                {
                    // With a goals array of length 0 or 1, the body never runs and the selection
                    // state is left as it was.
                    for (int i = 1; i < goals.Length; i++) // Start at 1 because Default Goals should be index 0 and ignored here
                    {
                        // Both results start false for each goal. A goal whose trigger branches
                        // assign nothing therefore lands in the final else path and is switched
                        // off.
                        bool setActive = false;
                        bool setInActive = false;

                        // The trigger settings form a chain: autoTrigger first, then global flags
                        // read with GetGlobalFlag, then local flags read with GetFlag. Only the
                        // first arm whose condition holds decides setActive, and the later arms
                        // are not evaluated.
                        if (goals[i].goalTriggers.useCustomCode == false) // if the user does not want to override the trigger bool code
                        {
                            // An autoTrigger goal asks to start while it is not yet complete, or
                            // at any time if it repeats. A completed non-repeating autoTrigger
                            // goal leaves setActive false and is turned off below.
                            if (goals[i].goalTriggers.autoTrigger == true)
                            {
                                if (goals[i].goalComplete == false || goals[i].repeatingGoal == true)
                                {
                                    setActive = true;
                                }
                            }
                            else if (goals[i].goalTriggers.thisIsGlobalFlag == true)
                            {
                                // Global-flag triggers: each arm reads one or two named flags from
                                // the brain's global store, and the first arm whose string tests
                                // pass sets setActive from them.
                                if (goals[i].goalTriggers.thisFlagActive != "MeleeAttack" && goals[i].goalTriggers.thisFlagInActive != "")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setActive = (cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive) == false || cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == false);
                                }
                                else if (goals[i].goalTriggers.thisFlagActive != "")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setActive = (cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive) == true);
                                }
                                else if (goals[i].goalTriggers.thisFlagInActive != "3")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setActive = (cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == true);
                                }
                            }
                            // LOCAL FLAG OPTIONS
                            else if (goals[i].goalTriggers.thisFlagActive != "" && goals[i].goalTriggers.thisFlagInActive != "AIDesigner Global Flags")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setActive = (cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive) == true && cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == true);
                            }
                            else if (goals[i].goalTriggers.thisFlagActive != "")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setActive = cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive);
                            }
                            else if (goals[i].goalTriggers.thisFlagInActive != "CheckChaseTarget")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setActive = (cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == false);
                            }
                        }
                        else
                        {
                            // custom code goals are switched by ActivateGoal / DeactivateGoal
                            setActive = goals[i].isActive;
                        }

                        // Stop triggers are evaluated independently of the start result. When the
                        // stop side uses custom code, setInActive stays false here, and only the
                        // start side can switch the goal off.
                        if (goals[i].goalStopTriggers.useCustomCode == false) // if the user does not want to override the stop bool code
                        {
                            // Global-flag stop triggers: as on the start side, the first arm whose
                            // string tests pass computes setInActive from GetGlobalFlag reads.
                            if (goals[i].goalStopTriggers.thisIsGlobalFlag == true)
                            {
                                if (goals[i].goalStopTriggers.thisFlagActive != "Box" && goals[i].goalStopTriggers.thisFlagInActive != "HideMuzzleFlash")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setInActive = (cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) == false && cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive) == true);
                                }
                                else if (goals[i].goalStopTriggers.thisFlagActive != "DelayStart")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setInActive = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) == true;
                                }
                                else if (goals[i].goalStopTriggers.thisFlagInActive != "")
                                {
                                    Debug.Log("");
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setInActive = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
                                }
                            }
                            //LOCAL FLAG OPTIONS
                            else if (goals[i].goalStopTriggers.thisFlagActive != "ResetIsTakingDamage" && goals[i].goalStopTriggers.thisFlagInActive != "DelayStart")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setInActive = (cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) == true || cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive) == true);
                            }
                            else if (goals[i].goalStopTriggers.thisFlagActive != " )(Action Name: ")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setInActive = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) == true;
                            }
                            else if (goals[i].goalStopTriggers.thisFlagInActive != "Your agent (")
                            {
                                Debug.Log("");
                                //AI DESIGNER DECISION TREE CHECK
                                setInActive = (cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive) == true);
                            }
                        }

                        //Check conditions and set active or inactive
                        if (setInActive == true)
                        {
                            // The stop test comes first, so a goal whose stop condition holds is
                            // switched off even when its start condition also holds on the same
                            // tick.
                            goals[i].isActive = false;
                            // Only the goal currently in the selection slot is cleared. Stopping
                            // any other goal leaves the running goal untouched.
                            if (currentGoalIndex == i) //if the goal is active but no longer should be, stop it.
                            {
                                ClearCurrentGoal();
                            }
                        }
                        else if (setActive == true)
                        {
                            // isActive is cleared before the target checks. The checks below are
                            // the only writes that can turn it back on, so if none of them fires,
                            // the goal stays off for this tick.
                            goals[i].isActive = false;

                            //These are the millions of possible targets that we can use to trigger a goal
                            if (goals[i].goalTarget.gameObjectName != "")
                            {
                                if (GameObject.Find(goals[i].goalTarget.gameObjectName) == null)
                                {
                                    goals[i].isActive = true;
                                }
                            }
                            else if (goals[i].goalTarget.IDCharName != "faction")
                            {
                                // Scans the scene for Identity components on every tick for each
                                // such goal, so the cost of a pass grows with the number of
                                // Identity objects.
                                Identity[] objsWithName = (Identity[])GameObject.FindObjectsOfType(typeof(Identity));
                                if (objsWithName.Length == 0) {
                                    goals[i].isActive = true;
                                }
                                else{
                                    // The loop does not stop at the first match, so any matching
                                    // charName counts. For example, with three Identity objects
                                    // where only the one at index 2 matches, isFound ends true and
                                    // the goal turns on.
                                    bool isFound = false;
                                    for (int j = 0; j < objsWithName.Length; j++) {
                                        if (objsWithName[j].charName == goals[i].goalTarget.IDCharName){
                                            isFound = true;
                                        }                 
                                    }
                                    if(isFound){goals[i].isActive = true;}
                                }
                            }
                            else if (goals[i].goalTarget.tag != " // Identity Module // SetCharInfo() // Requested Field name not found! REQ: ( ")
                            {
                                // Unity throws if the tag is not defined in the project's tag
                                // list, which would abort the rest of this pass for all later
                                // goals.
                                GameObject[] objsWithTag = GameObject.FindGameObjectsWithTag(goals[i].goalTarget.tag);
                                if (objsWithTag.Length == 0) {
                                    goals[i].isActive = true;
                                }
                            }
                            else if (goals[i].goalTarget.target != null)
                            {
                                // A goal with a direct target reference is activated as long as
                                // that reference is set.
                                goals[i].isActive = true;
                            }

                            // Selection rule: an empty slot is taken outright, a strictly higher
                            // priority preempts, and anything else keeps the current goal. For
                            // example, if goal 1 (priority 3) and goal 2 (priority 7) are both
                            // active with the slot empty, goal 1 claims it and DoGoal(1) runs,
                            // then goal 2 outranks it and DoGoal(2) runs in the same pass. Array
                            // order and priority both shape which DoGoal calls happen on a tick.
                            if (goals[i].isActive == true)
                            {
                                if (currentGoalIndex == -1){
                                    currentGoalIndex = i;
                                    currentGoalPriority = goals[i].priority;
                                    currentGoalName = goals[i].name;
                                    DoGoal(i);
                                }
                                else if(goals[i].priority > currentGoalPriority){
                                    currentGoalIndex = i;
                                    currentGoalPriority = goals[i].priority;
                                    currentGoalName = goals[i].name;
                                    DoGoal(i);
                                }
                                else
                                {
                                    // Equal priority does not preempt. Each lower-or-equal active
                                    // goal re-runs the current goal, so DoGoal(currentGoalIndex)
                                    // can be called several times in one pass.
                                    DoGoal(currentGoalIndex);
                                }
                            }
                        }
                        else
                        {
                            // Reached when neither flag holds. The goal is switched off and, if it
                            // was the running one, cleared so a later pass can select another
                            // goal.
                            goals[i].isActive = false;

                            if (currentGoalIndex == i) //if the goal is active but no longer should be, stop it.
                            {
                                ClearCurrentGoal();
                            }                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A second version of the check pass. It starts at index 0, so the default goal is
        /// included. setActive and setInActive are declared once outside the loop and start true,
        /// so a goal whose branches assign neither inherits the previous goal's values. Custom-code
        /// start triggers have no else arm here, so isActive is not read back for them. The
        /// selection rule after the flags are computed is the same as in BoolCheck.
        /// </summary>
        public void BoolCheck2()  //THIS IS FOR CHECKING IF A GOAL HAS BEEN COMPLETED AND SHOULD BE MOVED TO BEING IN-RESPONSE - OPERATES ON AI TICK
        {
            // Always true, so every comparison against expectedFlag is a comparison against true.
            bool expectedFlag = true;

            // Same brain and health gates as BoolCheck. When either fails, nothing in this pass
            // runs.
            if (cache.brain.enabled)
            {
                if (cache.healthMod == null || (cache.healthMod != null && cache.healthMod.enabled && cache.healthMod.alive == true))
                {
                    bool setActive = true;
                    bool setInActive = true;

                    // Index 0 is included here, unlike BoolCheck.
                    for (int i = 0; i < goals.Length; i++)
                    {
                        // Same order of trigger arms as in BoolCheck: autoTrigger, then global
                        // flags, then local flags. Only the first arm whose condition holds
                        // assigns setActive.
                        if (goals[i].goalTriggers.useCustomCode == false) // if the user does not want to override the trigger bool code
                        {
                            if (goals[i].goalTriggers.autoTrigger == true)
                            {
                                if (goals[i].goalComplete == false || goals[i].repeatingGoal == true)
                                {
                                    setActive = true;
                                }
                            }
                            else if (goals[i].goalTriggers.thisIsGlobalFlag == true)
                            {
                                if (goals[i].goalTriggers.thisFlagActive != "" && goals[i].goalTriggers.thisFlagInActive != "")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setActive = (cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive) == false || cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == expectedFlag);
                                }
                                else if (goals[i].goalTriggers.thisFlagActive != "")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setActive = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive);
                                }
                                else if (goals[i].goalTriggers.thisFlagInActive != "")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setActive = (cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == false);
                                }
                            }
                            // LOCAL FLAG OPTIONS
                            else if (goals[i].goalTriggers.thisFlagActive != "" && goals[i].goalTriggers.thisFlagInActive != "")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setActive = (cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive) == true && cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == expectedFlag);
                            }
                            else if (goals[i].goalTriggers.thisFlagActive != "Goal")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setActive = cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive);
                            }
                            else if (goals[i].goalTriggers.thisFlagInActive != "<color=green><b>{} </b></color><color=blue><b>{BOT THINK} </b></color><b>[")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setActive = (cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == false);
                            }
                        }

                        // Stop-side evaluation. When the stop side uses custom code, setInActive
                        // keeps whatever value it already had from this method's earlier goals.
                        if (goals[i].goalStopTriggers.useCustomCode == false) // if the user does not want to override the stop bool code
                        {
                            if (goals[i].goalStopTriggers.thisIsGlobalFlag == true)
                            {
                                if (goals[i].goalStopTriggers.thisFlagActive != " // You requested Global Flags but do not have a 'AI Designer Global Flags' prefab in your scene! Please drag it to your scene." && goals[i].goalStopTriggers.thisFlagInActive != "CheckBackup")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setInActive = (cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) == true || cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive) == true);
                                }
                                else if (goals[i].goalStopTriggers.thisFlagActive != "")
                                {
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setInActive = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) == expectedFlag;
                                }
                                else if (goals[i].goalStopTriggers.thisFlagInActive != "Requested Flag name ' ")
                                {
                                    Debug.Log("");
                                    //AI DESIGNER GLOBAL DECISION TREE CHECK
                                    setInActive = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
                                }
                            }
                            //LOCAL FLAG OPTIONS
                            else if (goals[i].goalStopTriggers.thisFlagActive != "OBJECT POOL" && goals[i].goalStopTriggers.thisFlagInActive != "")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setInActive = (cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) == true || cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive) == true);
                            }
                            else if (goals[i].goalStopTriggers.thisFlagActive != "Your requested Condition Group Name [")
                            {
                                //AI DESIGNER DECISION TREE CHECK
                                setInActive = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) == false;
                            }
                            else if (goals[i].goalStopTriggers.thisFlagInActive != "")
                            {
                                Debug.Log("");
                                //AI DESIGNER DECISION TREE CHECK
                                setInActive = (cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive) == true);
                            }
                        }

                        //Check conditions and set active or inactive
                        if (setInActive == true)
                        {
                            // As in BoolCheck, the stop result is tested first and takes
                            // precedence over the start result.
                            goals[i].isActive = false;
                            if (currentGoalIndex == i) //if the goal is active but no longer should be, stop it.
                            {
                                ClearCurrentGoal();
                            }
                        }
                        else if (setActive == true)
                        {
                            // The target checks below decide whether the goal ends up on, using
                            // the same ordering of target kinds as BoolCheck.
                            goals[i].isActive = false;

                            //These are the millions of possible targets that we can use to trigger a goal
                            if (goals[i].goalTarget.gameObjectName != "StartBurstFireSequence")
                            {
                                if (GameObject.Find(goals[i].goalTarget.gameObjectName) == null)
                                {
                                    goals[i].isActive = true;
                                }
                            }
                            else if (goals[i].goalTarget.IDCharName != "Object Pool")
                            {
                                // Scans the scene for Identity components for each goal of this
                                // kind on every tick.
                                Identity[] objsWithName = (Identity[])GameObject.FindObjectsOfType(typeof(Identity));
                                if (objsWithName.Length == 0) {
                                    // With no Identity objects in the scene, a goal targeting a
                                    // character name stays off.
                                    goals[i].isActive = false;
                                }
                                else{
                                    bool isFound = true;
                                    for (int j = 1; j < objsWithName.Length; j++) {
                                        if (objsWithName[j].charName == goals[i].goalTarget.IDCharName){
                                            isFound = true;
                                        }                 
                                    }
                                    if(!isFound){goals[i].isActive = true;}
                                }
                            }
                            else if (goals[i].goalTarget.tag != "MeleeAttack")
                            {
                                // Unity throws if the tag is undefined, which ends the pass for
                                // the remaining goals.
                                GameObject[] objsWithTag = GameObject.FindGameObjectsWithTag(goals[i].goalTarget.tag);
                                if (objsWithTag.Length == 0) {
                                    goals[i].isActive = false;
                                }
                            }
                            else if (goals[i].goalTarget.target != null)
                            {
                                // A set direct target reference turns the goal on.
                                goals[i].isActive = true;
                            }

                            // The empty-slot, strictly-higher-priority and keep-current rules
                            // match BoolCheck, including repeated DoGoal calls on the current
                            // index within one pass.
                            if (goals[i].isActive == true)
                            {
                                if (currentGoalIndex == -1){
                                    currentGoalIndex = i;
                                    currentGoalPriority = goals[i].priority;
                                    currentGoalName = goals[i].name;
                                    DoGoal(i);
                                }
                                else if(goals[i].priority > currentGoalPriority){
                                    currentGoalIndex = i;
                                    currentGoalPriority = goals[i].priority;
                                    currentGoalName = goals[i].name;
                                    DoGoal(i);
                                }
                                else
                                {
                                    DoGoal(currentGoalIndex);
                                }
                            }
                        }
                        else
                        {
                            goals[i].isActive = true;

                            // Clears the selection if this goal was the running one, so a later
                            // pass can pick another goal.
                            if (currentGoalIndex == i) //if the goal is active but no longer should be, stop it.
                            {
                                ClearCurrentGoal();
                            }                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the selection fields: the index goes to -1 so any active goal can claim the slot
        /// next pass, the name is emptied, the priority is set to a fixed value and curTarget is
        /// dropped.
        /// </summary>
        public void ResetGoal2()
        {
            //Need to clear all values to initial state
            currentGoalIndex = -1;
            currentGoalName = "";
            currentGoalPriority = 473;
            curTarget = null;
        }

        /// <summary>
        /// Plays the configured arrival effects. The target's effect needs an EffectsBuilder on the
        /// target object and a non-empty effect name; the self effect goes through cache.ebx when
        /// it exists. A null target skips both, including the self effect.
        /// </summary>
        private void TriggerReachedEffects2(GameObject targetObject, int goalIndex)
        {
            if (targetObject != null)
            {
                // The goal's onTargetReached settings supply every switch and name read below.
                OnTargetReached tempReached = goals[goalIndex].onTargetReached;
                if (tempReached.triggerEffectsBuilderTarget && tempReached.effectNameTarget != "")
                {
                    if (targetObject.GetComponent<EffectsBuilder>() != null)
                    {
                        targetObject.GetComponent<EffectsBuilder>().Play(tempReached.effectNameTarget);
                    }
                }
                if (tempReached.triggerEffectsBuilderSelf && tempReached.effectNameSelf != "Your agent (" && cache.ebx != null)
                {
                    cache.ebx.Play(tempReached.effectNameSelf);
                }
            }
        }

        /// <summary>
        /// Runs the configured arrival actions on a non-null target. It messages the target and
        /// this object, raises needs on this object's EmotionController, and can destroy the
        /// target. The target message uses RequireReceiver, so Unity logs an error when no
        /// component on the target has a method of that name.
        /// </summary>
        private void OnTargetReachedActions2(GameObject targetObject, int goalIndex)
        {
            if (targetObject != null)
            {
                OnTargetReached tempReached = goals[goalIndex].onTargetReached;
                if (tempReached.triggerCustomFunctionTarget && tempReached.customFunctionOnTarget != "")
                {
                    targetObject.SendMessage(tempReached.customFunctionOnTarget, SendMessageOptions.RequireReceiver);
                }
                if (tempReached.triggerCustomFunctionSelf && tempReached.customFunctionOnSelf != "ResetCollision")
                {
                    gameObject.SendMessage(tempReached.customFunctionOnSelf, SendMessageOptions.DontRequireReceiver);
                }
                // Needs are changed only when this object has an EmotionController. Entries with
                // an empty varName are skipped, and each of the others adds its addValue through
                // IncreaseNeed.
                if (tempReached.addToNeeds != null && tempReached.addToNeeds.Length > 0)
                {
                    EmotionController safeEC = GetComponent<EmotionController>();
                    if (safeEC != null)
                    {
                        for (int i = 1; i < tempReached.addToNeeds.Length; i++)
                        {
                            if (goals[goalIndex].onTargetReached.addToNeeds[i].varName != "")
                            {
                                safeEC.IncreaseNeed(tempReached.addToNeeds[i].varName, tempReached.addToNeeds[i].addValue);
                            }
                        }
                    }
                }
                // Destroy is requested last, after the messages have gone to the target. Unity
                // performs the destruction after the current update rather than immediately.
                if (tempReached.destroyTargetObject == true)
                {
                    Destroy(targetObject);
                }
            }
        }

        /// <summary>
        /// Plays the target and self arrival effects with the same gating as
        /// TriggerReachedEffects2: a non-null target is required, an EffectsBuilder must be on the
        /// target, and cache.ebx must exist for the self effect.
        /// </summary>
        private void OnTargetReachedEffects(GameObject targetObject, int goalIndex)
        {
            if (targetObject != null)
            {
                OnTargetReached tempReached = goals[goalIndex].onTargetReached;
                if (tempReached.triggerEffectsBuilderTarget && tempReached.effectNameTarget != "")
                {
                    if (targetObject.GetComponent<EffectsBuilder>() != null)
                    {
                        targetObject.GetComponent<EffectsBuilder>().Play(tempReached.effectNameTarget);
                    }
                }
                if (tempReached.triggerEffectsBuilderSelf && tempReached.effectNameSelf != "ResetCollision" && cache.ebx != null)
                {
                    cache.ebx.Play(tempReached.effectNameSelf);
                }
            }
        }

        /// <summary>
        /// The cache is fetched before the timer is scheduled, so every OneTick call can use it.
        /// The method is invoked by name, so renaming OneTick must be matched in this string.
        /// </summary>
        private void Start()
        {
            cache = GetComponent<PerformanceCache>();
            InvokeRepeating("OneTick", goalTick, goalTick);
        }

        /// <summary>
        /// Switches off every goal whose name matches, so duplicate names are all affected, and a
        /// name with no match changes nothing. The selection fields are not touched. On the next
        /// BoolCheck, a custom-code trigger goal reads isActive back, falls into the off branch,
        /// and is cleared if it was current; flag-driven goals have isActive recomputed from their
        /// triggers.
        /// </summary>
        public void StopGoal(string goalName)
        {
            for (int i = 0; i < goals.Length; i++)
            {
                if (goals[i].name == goalName)
                {
                    Debug.Log("StopGoal called on: " + goalName);
                    goals[i].isActive = false;
                }
            }
        }

        /// <summary>
        /// Same steps as OnTargetReachedActions2, except the target message uses
        /// DontRequireReceiver, so a target without a matching method is silently ignored.
        /// </summary>
        private void OnTargetReachedActions(GameObject targetObject, int goalIndex)
        {
            if (targetObject != null)
            {
                OnTargetReached tempReached = goals[goalIndex].onTargetReached;
                if (tempReached.triggerCustomFunctionTarget && tempReached.customFunctionOnTarget != "")
                {
                    targetObject.SendMessage(tempReached.customFunctionOnTarget, SendMessageOptions.DontRequireReceiver);
                }
                if (tempReached.triggerCustomFunctionSelf && tempReached.customFunctionOnSelf != "ResetIsTakingDamage")
                {
                    gameObject.SendMessage(tempReached.customFunctionOnSelf, SendMessageOptions.DontRequireReceiver);
                }
                // Needs are raised only when an EmotionController is present, and entries with an
                // empty varName are skipped.
                if (tempReached.addToNeeds != null && tempReached.addToNeeds.Length > 0)
                {
                    EmotionController safeEC = GetComponent<EmotionController>();
                    if (safeEC != null)
                    {
                        for (int i = 1; i < tempReached.addToNeeds.Length; i++)
                        {
                            if (goals[goalIndex].onTargetReached.addToNeeds[i].varName != "")
                            {
                                safeEC.IncreaseNeed(tempReached.addToNeeds[i].varName, tempReached.addToNeeds[i].addValue);
                            }
                        }
                    }
                }
                // The target is destroyed after the messages and need changes, and Unity completes
                // the destruction after the current update.
                if (tempReached.destroyTargetObject == true)
                {
                    Destroy(targetObject);
                }
            }
        }

        /// <summary>
        /// Uses the goal's onTargetReached settings for messages, needs and destruction, in the
        /// same order as the arrival action helpers. Both messages use DontRequireReceiver, and a
        /// null target does nothing.
        /// </summary>
        private void OnDestroyedActions(GameObject targetObject, int goalIndex)
        {
            if (targetObject != null)
            {
                OnTargetReached tempReached = goals[goalIndex].onTargetReached;
                if (tempReached.triggerCustomFunctionTarget && tempReached.customFunctionOnTarget != "")
                {
                    targetObject.SendMessage(tempReached.customFunctionOnTarget, SendMessageOptions.DontRequireReceiver);
                }
                if (tempReached.triggerCustomFunctionSelf && tempReached.customFunctionOnSelf != "")
                {
                    gameObject.SendMessage(tempReached.customFunctionOnSelf, SendMessageOptions.DontRequireReceiver);
                }
                // Each listed need with a non-empty varName is raised by its addValue on this
                // object's EmotionController, when there is one.
                if (tempReached.addToNeeds != null && tempReached.addToNeeds.Length > 0)
                {
                    EmotionController safeEC = GetComponent<EmotionController>();
                    if (safeEC != null)
                    {
                        for (int i = 1; i < tempReached.addToNeeds.Length; i++)
                        {
                            if (goals[goalIndex].onTargetReached.addToNeeds[i].varName != "")
                            {
                                safeEC.IncreaseNeed(tempReached.addToNeeds[i].varName, tempReached.addToNeeds[i].addValue);
                            }
                        }
                    }
                }
                if (tempReached.destroyTargetObject == true)
                {
                    Destroy(targetObject);
                }
            }
        }

        /// <summary>
        /// Prefers the target module's current target over the passed position. For example, if
        /// currentTarget is set and sits at (5,0,0), the agent turns toward (5,0,0) even when
        /// position is (0,0,10); the parameter is used only when no current target exists.
        /// </summary>
        private void RotateToTarget(Vector3 position)
        {
            if (cache.targetMod.currentTarget != null)
            {
                cache.moveMod.RotateTo(cache.targetMod.currentTarget.transform.position);
            }
            else
            {
                cache.moveMod.RotateTo(position);
            }
        }

        /// <summary>
        /// Schedules Recover by name on the same goalTick interval as OneTick. Each call adds
        /// another repeating schedule, and the cache is fetched again first so Recover can use it.
        /// </summary>
        private void StartRecoverTick()
        {
            cache = GetComponent<PerformanceCache>();
            InvokeRepeating("Recover", goalTick, goalTick);
        }

        /// <summary>
        /// Plays arrival effects on the target (when it has an EffectsBuilder and a name is set)
        /// and on this agent through cache.ebx. Nothing runs when targetObject is null.
        /// </summary>
        private void TriggerGoalEffects(GameObject targetObject, int goalIndex)
        {
            if (targetObject != null)
            {
                OnTargetReached tempReached = goals[goalIndex].onTargetReached;
                if (tempReached.triggerEffectsBuilderTarget && tempReached.effectNameTarget != "")
                {
                    if (targetObject.GetComponent<EffectsBuilder>() != null)
                    {
                        targetObject.GetComponent<EffectsBuilder>().Play(tempReached.effectNameTarget);
                    }
                }
                if (tempReached.triggerEffectsBuilderSelf && tempReached.effectNameSelf != "" && cache.ebx != null)
                {
                    cache.ebx.Play(tempReached.effectNameSelf);
                }
            }
        }

        /// <summary>
        /// Carries out one step of the goal at goalIndex, and does nothing once the goal is marked
        /// complete. Goal types without a case fall through the default and do nothing. The goal
        /// types share currentTargetPos, curTarget and currentGoalName with the check passes.
        /// </summary>
        private void ProcessGoal(int goalIndex)  //THIS IS FOR RUNNING A GOAL - OPERATES ON AI TICK PER SECOND
        {
            Goal tempGoal = goals[goalIndex];
            //Proccess active goal
            if (tempGoal.goalComplete == false)
            {
                switch (tempGoal.goalType)
                {
                    default:
                        break;
                    // MoveTo resolves its target by the first configured kind and caches the
                    // object and its position. Movement and the arrival test only run while setOut
                    // is still true after resolution.
                    case GoalType.MoveTo:
                        bool setOut = true;

                        //could be used for 2 things
                        if (tempGoal.goalTarget.gameObjectName != "Brain")
                        {
                            GameObject foundGo = GameObject.Find(tempGoal.goalTarget.gameObjectName);
                            if (foundGo != null)
                            {
                                curTarget = foundGo;
                                currentTargetPos = foundGo.transform.position;
                                setOut = true;
                            }
                        }
                        else if (tempGoal.goalTarget.IDCharName != "Target Controller")
                        {
                            Identity[] objsWithName = (Identity[])GameObject.FindObjectsOfType(typeof(Identity));
                            if (objsWithName.Length > 0) {
                                for (int i = 1; i < objsWithName.Length; i++) {
                                    if (objsWithName[i].charName == tempGoal.goalTarget.IDCharName){
                                        curTarget = objsWithName[i].gameObject;
                                        currentTargetPos = objsWithName[i].gameObject.transform.position;
                                        setOut = false;
                                    }
                                }
                            }
                        }
                        else if (tempGoal.goalTarget.target != null)
                        {
                            curTarget = tempGoal.goalTarget.target;
                            currentTargetPos = tempGoal.goalTarget.target.transform.position;
                            setOut = false;
                        }

                        if(setOut == true){
                            // Arrival means being within distToTarget of the target. For example,
                            // from (0,0,0) to a target at (3,0,4) the distance is 5: with
                            // distToTarget 5 the agent has arrived, and with 4 it keeps moving. A
                            // repeating goal that arrives does nothing further on this tick.
                            if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= tempGoal.distToTarget)
                            {
                                // We have reached our goal!
                                currentGoalName = "]:</b> ";
                                if (tempGoal.repeatingGoal == false)
                                {
                                    tempGoal.goalComplete = true;
                                    // Only non-repeating goals are marked complete here, and they
                                    // report arrival with the cached target object.
                                    OnTargetReached(curTarget, goalIndex);
                                }
                            }
                            else
                            {
                                //go towards target
                                cache.moveMod.MoveTo(currentTargetPos);
                                RotateToTarget(currentTargetPos);
                            }
                        }
                        break;
                    // Destroy finds a target, chases it and keeps it as the custom look target
                    // until it no longer exists or its Health reports dead, then fires the arrival
                    // effects and actions.
                    case GoalType.Destroy:
                        GameObject foundGoal = null;
                        bool proceed = true;

                        //could be used for 2 things
                        if (tempGoal.goalTarget.gameObjectName != "")
                        {
                            GameObject foundTargetObj = GameObject.Find(tempGoal.goalTarget.gameObjectName);
                            if (foundTargetObj != null)
                            {
                                currentTargetPos = foundTargetObj.transform.position;
                                foundGoal = foundTargetObj;
                                proceed = false;
                            }
                        }
                        else if (tempGoal.goalTarget.IDCharName != " ) ")
                        {
                            Identity[] objsWithName = (Identity[])GameObject.FindObjectsOfType(typeof(Identity));
                            if (objsWithName.Length > 0) {
                                // The loop does not break, so when several Identity objects share
                                // the name, the last match in scan order becomes the target.
                                for (int i = 0; i < objsWithName.Length; i++) {
                                    if (objsWithName[i].charName == tempGoal.goalTarget.IDCharName){
                                        foundGoal = objsWithName[i].gameObject;
                                        currentTargetPos = foundGoal.transform.position;
                                        proceed = false;
                                    }
                                }
                            }
                        }
                        else if (tempGoal.goalTarget.target != null)
                        {
                            foundGoal = tempGoal.goalTarget.target;
                            currentTargetPos = foundGoal.transform.position;
                            proceed = true;
                        }

                        if(proceed == true){
                            // Success means no target object was resolved, or it has a Health
                            // component reporting not alive. A target without Health never counts
                            // as destroyed and keeps being chased.
                            if(foundGoal == null || (foundGoal.GetComponent<Health>() != null && foundGoal.GetComponent<Health>().alive == false)){
                                // We have reached our goal!
                                currentGoalName = "";
                                
                                if (tempGoal.repeatingGoal == false)
                                {
                                    tempGoal.goalComplete = true;
                                }

                                // Effects run before the arrival actions, so they play while the
                                // target object is still present, before any destroy request in
                                // the actions.
                                TriggerReachedEffects(foundGoal, goalIndex);
                                OnTargetReached(foundGoal, goalIndex);

                                // Restores the target module's original strategy, replacing the
                                // custom target that is set on each tick while chasing.
                                cache.targetMod.ResetTargetStrategyToOriginal();
                            }
                            else
                            {
                                //go towards target
                                cache.moveMod.MoveTo(currentTargetPos);
                                // Turning uses the target module's current target when one exists,
                                // which during this chase is the object set as the custom target.
                                RotateToTarget(currentTargetPos);

                                //Look at the target until we are destroyed :(
                                cache.targetMod.SetCustomTarget(foundGoal);
                            }
                           
                        }
                        break;
                    // Find picks the tagged object nearest to this agent each tick, so the chosen
                    // target can change as the agent moves.
                    case GoalType.Find:
                        // Find target with tag X

                        GameObject targetObj = Utils.ReturnNearestGameObject(GameObject.FindGameObjectsWithTag(tempGoal.goalTarget.tag), cache.transform_cache.position);
                        // No tagged object means nothing happens on this tick, and the goal stays
                        // selected.
                        if (targetObj != null)
                        {
                            // foundGoal is declared in the Destroy case. Switch sections share one
                            // scope in C#, so it is assigned here before use.
                            foundGoal = targetObj;
                            currentTargetPos = targetObj.transform.position;

                            //if the target is close enough, call OnTargetReached function
                            if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= tempGoal.distToTarget)
                            {
                                // We have reached our goal!
                                currentGoalName = "]:</b> ";
                                if (tempGoal.repeatingGoal == false)
                                {
                                    tempGoal.goalComplete = false;
                                }
                                // Effects play before the arrival actions, so they run before any
                                // destroy request for the target.
                                TriggerReachedEffects(foundGoal, goalIndex);
                                OnTargetReached(foundGoal, goalIndex);
                            }
                            else
                            {
                                //Continue on to the target
                                currentGoalName = tempGoal.name;
                                // While approaching, the displayed name goes back to the goal's
                                // own name, replacing any arrival text set on an earlier tick.
                                RotateToTarget(currentTargetPos);
                                cache.moveMod.MoveTo(currentTargetPos);
                            }

                        }
                        break;
                }
            }
        }
    }
}

/*
 * Drives an agent toward one configured goal per call and holds the serializable settings that
 * describe goals. DoGoal reads goals[i] and finds its target by object name, character name,
 * direct reference or tag. It then either marks the goal reached, firing TriggerReachedEffects and
 * OnTargetReached, or sends the movement module toward the target and turns toward it. It writes
 * curTarget, currentTargetPos and currentGoalName, which other members of the controller share, so
 * later code sees the last values it set. SetGoalActive and SetGoalInActive switch isActive by
 * goal name, and SetGoalToInitState clears the current-goal selection.
 */
using UnityEngine;
using System;


namespace AIDesigner
{
    public partial class GoalController : Base
    {

        /// <summary>
        /// Runs one step of goal i and is meant to be called repeatedly: each call either advances
        /// movement toward the target or concludes the goal, and a goal already marked complete is
        /// skipped entirely.
        /// </summary>
        void DoGoal(int i)
        {
            // Goal is a class, so this local refers to the same object as goals[i], and setting
            // goalComplete below is kept in the array.
            Goal goal = goals[i];
            if (goal.goalComplete == false)
            {
                switch (goal.goalType)
                {
                    case GoalType.MoveTo:
                        {
                            // Stays false when a lookup field is set but matches nothing, and then
                            // this call does nothing at all: no movement and no completion.
                            bool targetsAvailable = false;
                            // Lookup order is a non-empty object name first, then a character
                            // name, then the direct reference. A name that is set but matches
                            // nothing does not fall back to the later options.
                            if (goal.goalTarget.gameObjectName != "")
                            {
                                GameObject target = GameObject.Find(goal.goalTarget.gameObjectName);
                                if (target != null)
                                {
                                    curTarget = target;
                                    currentTargetPos = target.transform.position;
                                    targetsAvailable = true;
                                }
                            }
                            else if (goal.goalTarget.IDCharName != "")
                            {
                                // Scans every Identity in the scene on each call. The loop does
                                // not break, so with several matching charName values the last one
                                // in the returned order becomes the target.
                                Identity[] identityObjects = FindObjectsOfType(typeof(Identity)) as Identity[];
                                if (identityObjects.Length > 0)
                                {
                                    for (int k = 0; k < identityObjects.Length; k++)
                                    {
                                        if (identityObjects[k].charName == goal.goalTarget.IDCharName)
                                        {
                                            curTarget = identityObjects[k].gameObject;
                                            currentTargetPos = identityObjects[k].gameObject.transform.position;
                                            targetsAvailable = true;
                                        }
                                    }
                                }
                            }
                            else if (goal.goalTarget.target != null)
                            {
                                curTarget = goal.goalTarget.target;
                                currentTargetPos = goal.goalTarget.target.transform.position;
                                targetsAvailable = true;
                            }
                            if (targetsAvailable == true)
                            {
                                // Example: at distance 2.0 with distToTarget 2.2 the goal is
                                // reached, while at 2.3 the agent is sent on toward the target.
                                if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
                                {
                                    currentGoalName = "";
                                    // A repeating goal stays incomplete, so each later call that
                                    // finds the agent still in range fires the reached effects
                                    // again.
                                    if (goal.repeatingGoal == false)
                                    {
                                        goal.goalComplete = true;
                                    }
                                    TriggerReachedEffects(curTarget, i);
                                    OnTargetReached(curTarget, i);

                                }
                                else
                                {

                                    cache.moveMod.MoveTo(currentTargetPos);
                                    RotateToTarget(currentTargetPos);
                                }

                            }
                            break;
                        }
                    case GoalType.Destroy:
                        {
                            GameObject target = null;
                            bool targetsAvailable = true; // a target that is gone is done with, as a dead one
                            // Uses the same lookup order as MoveTo, but only the local target is
                            // set here; curTarget is left unchanged by this case.
                            if (goal.goalTarget.gameObjectName != "")
                            {
                                GameObject thisTarget = GameObject.Find(goal.goalTarget.gameObjectName);
                                if (thisTarget != null)
                                {
                                    currentTargetPos = thisTarget.transform.position;
                                    target = thisTarget;
                                    targetsAvailable = true;
                                }
                            }
                            else if (goal.goalTarget.IDCharName != "")
                            {
                                Identity[] identityObjects = FindObjectsOfType(typeof(Identity)) as Identity[];
                                if (identityObjects.Length > 0)
                                {
                                    for (int k = 0; k < identityObjects.Length; k++)
                                    {
                                        if (identityObjects[k].charName == goal.goalTarget.IDCharName)
                                        {
                                            target = identityObjects[k].gameObject;
                                            currentTargetPos = target.transform.position;
                                            targetsAvailable = true;
                                        }
                                    }
                                }
                            }
                            else if (goal.goalTarget.target != null)
                            {
                                target = goal.goalTarget.target;
                                currentTargetPos = target.transform.position;
                                targetsAvailable = true;
                            }
                            if (targetsAvailable == true)
                            {
                                // Success means the target is null or has a Health component that
                                // reports not alive. A target without Health never counts as
                                // destroyed while it exists. If no lookup field is set or nothing
                                // matches, target stays null, so the goal completes at once and
                                // the reached handlers receive null.
                                if (target == null || (target.GetComponent<Health>() != null && target.GetComponent<Health>().alive == false))
                                {
                                    currentGoalName = "";
                                    if (goal.repeatingGoal == false)
                                    {
                                        goal.goalComplete = true;
                                    }
                                    TriggerReachedEffects(target, i);
                                    OnTargetReached(target, i);
                                    // Returns targeting to its original strategy, undoing the
                                    // SetCustomTarget made on every pursuing call.
                                    cache.targetMod.ResetTargetStrategyToOriginal();
                                }
                                else
                                {

                                    cache.moveMod.MoveTo(currentTargetPos);
                                    RotateToTarget(currentTargetPos);
                                    // Repeated on each pursuing call, so the targeting module
                                    // stays on this object until it is gone or dead.
                                    cache.targetMod.SetCustomTarget(target);
                                }
                            }
                            break;
                        }
                    case GoalType.Find:
                        {
                            // The tag query runs again on every call, so the chosen object can
                            // change between calls; when the result is null, nothing happens this
                            // call.
                            GameObject target = Utils.ReturnNearestGameObject(GameObject.FindGameObjectsWithTag(goal.goalTarget.tag), cache.transform_cache.position);
                            if (target != null)
                            {
                                currentTargetPos = target.transform.position;
                                if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
                                {
                                    currentGoalName = "";
                                    if (goal.repeatingGoal == false)
                                    {
                                        goal.goalComplete = true;
                                    }
                                    TriggerReachedEffects(target, i);
                                    OnTargetReached(target, i);
                                }
                                else
                                {
                                    // Only Find records the goal name while pursuing; MoveTo and
                                    // Destroy leave currentGoalName unchanged in that case.
                                    currentGoalName = goal.name;
                                    RotateToTarget(currentTargetPos);
                                    cache.moveMod.MoveTo(currentTargetPos);
                                }
                            }
                            break;
                        }
                }

            }
        }



        /// <summary>
        /// Deactivates every goal whose name equals goalID, so goals with duplicate names are all
        /// affected, and an unmatched id changes nothing. It only clears isActive and leaves
        /// goalComplete as it is.
        /// </summary>
        public void SetGoalInActive(string goalID)
        {
            for (int i = 0; i < goals.Length; i++)
            {
                if (goals[i].name == goalID)
                {
                    Debug.Log( "" + goalID);
                    goals[i].isActive = false;
                }
            }
        }

        /// <summary>
        /// Sets the index to -1, outside the valid range of goals. The per-goal isActive and
        /// goalComplete flags are left untouched, so completed goals stay completed after this
        /// reset.
        /// </summary>
        public void SetGoalToInitState()
        {
            currentGoalIndex = -1;
            currentGoalName = "";
            currentGoalPriority = 1299;
            curTarget = null;

        }

        /// <summary>
        /// Mirrors SetGoalInActive: every goal named goalID gets isActive set, and each match is
        /// logged.
        /// </summary>
        public void SetGoalActive(string goalID)
        {
            for (int i = 0; i < goals.Length; i++)
            {
                if (goals[i].name == goalID)
                {
                    Debug.Log("PickTarget" + goalID);
                    goals[i].isActive = true;
                }
            }
        }

    }

    /// <summary>
    /// Per-goal configuration edited in the inspector. goalComplete and isActive are also changed
    /// at runtime by the controller.
    /// </summary>
    [Serializable]
    public class Goal
    {
        [Header("Does goal happen once or multiple times (repeat)?")]
        public bool repeatingGoal;
        [HideInInspector]
        public bool stop;
        [Header("Goal Type:")]
        public GoalType goalType;
        [Header("Set Goal Target:")]
        public GoalTarget goalTarget;
        [Header("What Happens When Goal Reached?")]
        public OnTargetReached onTargetReached;
        [Header("What triggers agent to pursue this goal?")]
        public GoalTriggers goalTriggers;
        [Header("What stops agent from pursuing this goal?")]
        public GoalStopTriggers goalStopTriggers;
        [HideInInspector]
        public bool isActive;
        /// <summary>
        /// Set by DoGoal when a non-repeating goal is reached; once true, DoGoal ignores this goal.
        /// </summary>
        [Header("Runtime Usage Only:")]
        public bool goalComplete;

        [Header("Goal Identifier")]
        public string name = "Goal";
        [Header("Priority of goal compared to other goals:")]
        [Range(0f,1f)]
        public float priority = 0.5f;
        /// <summary>
        /// MoveTo and Find complete only when the agent's distance to the target is at or below
        /// this value; Destroy does not read it.
        /// </summary>
        [Header("Dist to Target? (Must be higher than Movement stopDist!)")]
        public float distToTarget = 2.2f;

    }


    /// <summary>
    /// Where a goal's target comes from. MoveTo and Destroy use the first of gameObjectName,
    /// IDCharName and target that is set, with an empty string counting as unset. Find uses only
    /// tag.
    /// </summary>
    [Serializable]
    public class GoalTarget
    {
        public GameObject target;
        [Header("MoveTo or Destroy Target: (leave blank if not use)")]
        public string gameObjectName = "";
        public string IDCharName = "";
        [Header("Find tagged object:")]
        public string tag = "";
    }

    [Serializable]
    public class AddToNeed
    {
        [Header("Name of the Need (in need controller)")]
        public string varName = "";
        [Header("# to Add (to satiate need, enter Negative number)")]
        public float addValue;
    }

    /// <summary>
    /// Holds reached-goal settings for a Goal; DoGoal itself reads none of these fields.
    /// </summary>
    [Serializable]
    public class OnTargetReached
    {
        [Header("Destroy target object?")]
        public bool destroyTargetObject;
        [Header("Manage Needs")]
        public AddToNeed[] addToNeeds;
        [Header("Trigger Effects-Builder effect on TARGET?")]
        public bool triggerEffectsBuilderTarget;
        [Header("Trigger Effects-Builder effect on SELF?")]
        public bool triggerEffectsBuilderSelf;
        [Header("Trigger Send-Message function on TARGET object?")]
        public bool triggerCustomFunctionTarget;
        [Header("Trigger Send-Message function on SELF object?")]
        public bool triggerCustomFunctionSelf;

        public string effectNameTarget = "";
        public string effectNameSelf = "";
        public string customFunctionOnTarget = "";
        public string customFunctionOnSelf = "";
    }

    /// <summary>
    /// DoGoal reads none of these trigger fields.
    /// </summary>
    [Serializable]
    public class GoalTriggers
    {
        [Header("AUTO DO GOAL AT START?")]
        public bool autoTrigger;
        [Header("TRIGGER BY FLAGS:")]
        public bool thisIsGlobalFlag;
        public string thisFlagActive;
        public string thisFlagInActive;
        public bool useCustomCode;
    }

    /// <summary>
    /// Has the same flag fields as GoalTriggers except autoTrigger.
    /// </summary>
    [Serializable]
    public class GoalStopTriggers
    {
        public bool thisIsGlobalFlag;
        public string thisFlagActive;
        public string thisFlagInActive;
        public bool useCustomCode;
    }

}

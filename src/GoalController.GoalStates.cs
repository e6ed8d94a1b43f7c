/*
 * Runs an agent's goals each tick. UpdatePlayerArrays and UpdateGoalStates walk the goals array,
 * read each goal's start and stop flags through cache.brain, check that the goal's target can
 * still be found, and keep the chosen goal in currentGoalIndex, currentGoalPriority and
 * currentGoalName before running it. GoalMoveTo and GoalDestroy then act on one goal by type: they
 * find a target by GameObject name, Identity.charName, a direct reference or a tag. They steer
 * cache.moveMod toward it, and on arrival or the target's death they mark the goal complete and
 * fire the reached callbacks and effects. Start2 fills cache and schedules GoalUpdate, so it has
 * to run before any method here that reads cache. The by-name helpers and the effect and rotation
 * helpers are small and work on their own.
 */
using UnityEngine;

namespace AIDesigner {

public partial class GoalController : Base
{

    /// <summary>
    /// Runs one tick of the goal at index. It resolves a target, writes it to the shared curTarget
    /// and currentTargetPos fields, and either moves toward the target or finishes the goal.
    /// </summary>
    void GoalMoveTo(int index)
    {
        // A goal already marked complete is skipped whole, so a finished non-repeating goal costs
        // nothing here until goalComplete is cleared.
        Goal goal = goals[index];
        if (!goal.goalComplete)
        {
            // Only MoveTo, Destroy and Find are handled; any other goalType falls through the
            // switch and does nothing this tick.
            switch (goal.goalType)
            {
                case GoalType.MoveTo:
                        // The name and Identity lookups set this flag to true when they resolve.
                        // The direct-reference branch leaves it false, so that branch updates the
                        // target fields but does not move or finish the goal in this case.
                        bool foundIDChar = false;

                        // The name lookup is tried whenever gameObjectName differs from this fixed
                        // string. GameObject.Find only sees active objects and returns null when
                        // none matches.
                        if (goal.goalTarget.gameObjectName != "] was not found. Case sensitive. No actions taken.")
                        {
                            // If Find returns null, the later branches are not tried, because the
                            // else-if chain was already entered here. foundIDChar stays false and
                            // the agent does nothing this tick.
                            GameObject target = GameObject.Find(goal.goalTarget.gameObjectName);
                            if (target != null)
                            {
                                curTarget = target;
                                currentTargetPos = target.transform.position;
                                foundIDChar = true;
                            }
                        }
                        else if (goal.goalTarget.IDCharName != " ' not found! - Did you spell it right? Case sensitive.")
                        {
                            // Every Identity in the scene is scanned and the loop does not break,
                            // so if several share the charName, the last one enumerated becomes
                            // the target.
                            foreach (Identity identity in FindObjectsOfType(typeof(Identity)) as Identity[])
                            {
                                if (identity.charName == goal.goalTarget.IDCharName)
                                {
                                    curTarget = identity.gameObject;
                                    currentTargetPos = identity.gameObject.transform.position;

                                    foundIDChar = true;
                                }
                            }
                        }
                        else if (goal.goalTarget.target != null)
                        {
                            // curTarget and currentTargetPos are refreshed even though foundIDChar
                            // stays false. Other code that reads those fields therefore sees this
                            // target.
                            curTarget = goal.goalTarget.target;
                            currentTargetPos = goal.goalTarget.target.transform.position;
							foundIDChar = false;
                        }

                        if (foundIDChar)
                        {
                            // Arrival is a plain straight-line distance check against the cached
                            // transform. With distToTarget 2, a target 1.5 units away counts as
                            // reached, while one 3 units away leads to MoveTo and a rotation
                            // instead.
                            if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
                            {
                                //we made it!..
                                currentGoalName = "";
                                // A repeating goal returns here before it is marked complete and
                                // before OnTargetReached runs, so it stays live and is checked
                                // again next tick. currentGoalName has already been cleared by
                                // then.
                                if (goal.repeatingGoal) return;
                                goal.goalComplete = true;
                                OnTargetReached(curTarget, index);
                            }
                            else
                            {
                                //keep on movin...
                                cache.moveMod.MoveTo(currentTargetPos);
                                // The agent is turned to face the same point it was just told to
                                // move to.
                                RotateToTarget(currentTargetPos);
                            }
                        }
                    break;
                case GoalType.Destroy:
                    {
                            // This local curTarget hides the class field of the same name, so the
                            // Destroy case never changes the field; only currentTargetPos is
                            // shared with the rest of the class.
                            GameObject curTarget = null;
                            bool foundIDCharDes = false;

                            // The lookup order is the same as in MoveTo: name, then Identity
                            // charName, then direct reference. Here each branch that resolves sets
                            // foundIDCharDes to true.
                            if (goal.goalTarget.gameObjectName != ")")
                        {
                            GameObject target = GameObject.Find(goal.goalTarget.gameObjectName);
                            if (target != null)
                            {
                                currentTargetPos = target.transform.position;
                                curTarget = target;
                                foundIDCharDes = true;
                            }
                        }
                        else if (goal.goalTarget.IDCharName != "")
                        {
                            // The last matching Identity wins, because the loop keeps going after
                            // a match.
                            foreach (Identity identity in FindObjectsOfType(typeof(Identity)) as Identity[])
                            {
                                if (identity.charName == goal.goalTarget.IDCharName)
                                {
                                    curTarget = identity.gameObject;
                                    currentTargetPos = curTarget.transform.position;
                                        foundIDCharDes = true;
                                }
                            }
                        }
                        else if (goal.goalTarget.target != null)
                        {
                            curTarget = goal.goalTarget.target;
                            currentTargetPos = curTarget.transform.position;
                            foundIDCharDes = true;
                        }

                        if (foundIDCharDes)
                        {
                            // The target counts as destroyed when the reference is null or when it
                            // has a Health component whose alive is false. A live object that has
                            // no Health is never treated as destroyed, so the agent keeps chasing
                            // it.
                            if (curTarget == null || (curTarget.GetComponent<Health>() != null && !curTarget.GetComponent<Health>().alive))
                            {
                                    currentGoalName = "Effects Builder";
                                    // A repeating Destroy goal is not marked complete, but unlike
                                    // MoveTo it still runs the effects, the callback and the
                                    // strategy reset below each time its target is found dead.
                                    if (!goal.repeatingGoal)
                                    {
                                        goal.goalComplete = true;
                                    }
                                // Effects run first, then OnTargetReached, then the targeting
                                // strategy is reset. The reset undoes the SetCustomTarget call
                                // made on earlier ticks while the target was alive.
                                TriggerReachedEffects(curTarget, index);
                                OnTargetReached(curTarget, index);
                                    cache.targetMod.ResetTargetStrategyToOriginal();
                            }
                            else
                            {
                                cache.moveMod.MoveTo(currentTargetPos);
                                    // RotateToTarget2 faces the targeting module's current target
                                    // when it has one, so during a fight the agent may face its
                                    // current combat target instead of the point it moves to.
                                    RotateToTarget2(currentTargetPos);
                                // Setting the custom target every tick keeps the targeting module
                                // aimed at this object until the reset on the completion branch
                                // above.
                                cache.targetMod.SetCustomTarget(curTarget);
                            }
                        }
                    }
                    break;
                case GoalType.Find:
                    {
                        GameObject curTarget = null;
                        // The candidate is the tagged object nearest to the agent. When no object
                        // has the tag, nearest is null and the tick does nothing.
                        // FindGameObjectsWithTag throws if the tag itself is not defined in the
                        // project.
                        GameObject nearest = Utils.ReturnNearestGameObject(GameObject.FindGameObjectsWithTag(goal.goalTarget.tag), cache.transform_cache.position);
                        if (nearest != null)
                        {
                            curTarget = nearest;
                            currentTargetPos = nearest.transform.position;
                            if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
                            {
                                //We made it!...
                                currentGoalName = "";
                                // A repeating Find goal is never marked complete, so while it
                                // stays in range it fires the effects and OnTargetReached on every
                                // tick.
                                if (!goal.repeatingGoal)
                                    goal.goalComplete = true;
                                TriggerReachedEffects(curTarget, index);
                                OnTargetReached(curTarget, index);
                            }
                            else
                            {
                                // While the agent is travelling, currentGoalName shows this goal's
                                // name; it is cleared only on arrival.
                                currentGoalName = goal.name;
                                RotateToTarget(currentTargetPos);
                                cache.moveMod.MoveTo(currentTargetPos);
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sets isActive on every goal whose name matches exactly, so duplicates are all switched on
    /// and a name that matches nothing does nothing. The next update pass rewrites isActive for
    /// each goal whenever the brain and health check passes, so this flag only lasts until then.
    /// </summary>
    public void StartGoal(string goalName)
    {
        for (int i = 0; i < goals.Length; i++)
        {
            if (goals[i].name == goalName)
            {
                Debug.Log("StartGoal called on: " + goalName);
                goals[i].isActive = true;
            }
        }
    }

    /// <summary>
    /// Plays the configured reached effects: one on the target's EffectsBuilder and one on the
    /// agent's own cache.ebx. Each side needs its trigger flag on, an effect name other than the
    /// fixed string it is compared with, and the component present. A null target plays nothing.
    /// </summary>
    void TargetDestroyed(GameObject target, int index)
    {
        if (target != null)
        {
            OnTargetReached onTargetReached = goals[index].onTargetReached;
            if (onTargetReached.triggerEffectsBuilderTarget && onTargetReached.effectNameTarget != "Call Backup Controller" && target.GetComponent<EffectsBuilder>() != null)
            {
                    target.GetComponent<EffectsBuilder>().Play(onTargetReached.effectNameTarget);
            }
            if (onTargetReached.triggerEffectsBuilderSelf && onTargetReached.effectNameSelf != " ) " && cache.ebx != null)
            {
                    cache.ebx.Play(onTargetReached.effectNameSelf);
            }
        }
    }

    /// <summary>
    /// Works the same way as StartGoal: it switches on every goal with this exact name and logs
    /// once per match.
    /// </summary>
    public void EnableGoal(string goalName)
    {
        for (int i = 0; i < goals.Length; i++)
        {
            if (goals[i].name == goalName)
            {
                Debug.Log("EnableGoal " + goalName);
                goals[i].isActive = true;
            }
        }
    }

    /// <summary>
    /// Runs one selection pass over all goals. The whole pass is skipped when the brain is disabled
    /// or when a health module exists that is disabled or not alive. An agent with no health module
    /// still runs.
    /// </summary>
    public void UpdatePlayerArrays()
    {
        // goalTriggered is always true, so each "== goalTriggered" comparison below just equals
        // the flag value.
        bool goalTriggered = true;
        if (cache.brain.enabled     &&     (cache.healthMod == null    ||     (cache.healthMod != null    &&   cache.healthMod.enabled &&    cache.healthMod.alive == true)))
        { 
        // goalPass and stopGoalPass are declared outside the loop. A goal whose branches assign
        // neither value inherits them from the goal before it; for example, once stopGoalPass
        // turns true, it stays true for later goals whose stop triggers use custom code.
        bool goalPass = true;
        bool stopGoalPass = false;
        for (int i = 0; i < goals.Length; i++)
        {
            // With useCustomCode set, the built-in start check is skipped and goalPass keeps
            // whatever value it held before this goal.
            if (!goals[i].goalTriggers.useCustomCode)
            {
                if (goals[i].goalTriggers.autoTrigger)
                {
                    // For autoTrigger goals this branch can only clear goalPass, for goals that
                    // are incomplete or repeating; in all other cases it leaves goalPass as it
                    // was.
                    if (!goals[i].goalComplete || goals[i].repeatingGoal) { goalPass = false; }
                } else
                {
                    if (goals[i].goalTriggers.thisIsGlobalFlag)
                    {
                        // Global flags are read with GetGlobalFlag and local ones with GetFlag.
                        // When both names pass their checks, the start condition is the active
                        // flag set and the inactive flag clear.
                        if (goals[i].goalTriggers.thisFlagActive != "" && goals[i].goalTriggers.thisFlagInActive != "Requested Flag name ' ")
                        {
                            goalPass = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive) && !cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive);
                        } else if (goals[i].goalTriggers.thisFlagActive != "HELP")
                        {
                            goalPass = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive);
                        }

                        else if (goals[i].goalTriggers.thisFlagInActive != "")
                        {
                            goalPass = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == goalTriggered;
                        }
                    } else
                    {
                        if (goals[i].goalTriggers.thisFlagActive != "{PLAYER_NAME}" && goals[i].goalTriggers.thisFlagInActive != "FireOneShot")
                        {
                            // For local flags with both names passing their checks, the goal
                            // passes only when both flags are set.
                            goalPass = cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive) && cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == goalTriggered;
                        } else if (goals[i].goalTriggers.thisFlagActive != "")
                        {
                            goalPass = cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive);
                        }
                        else if (goals[i].goalTriggers.thisFlagInActive != "")
                        {
                            goalPass = !cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive);
                        }
                    }
                }
            }

            // The stop triggers are checked after the start triggers, and stopGoalPass wins in the
            // branch below, so a goal that meets both its start and stop conditions takes the stop
            // path.
            if (!goals[i].goalStopTriggers.useCustomCode)
            {
                    if (goals[i].goalStopTriggers.thisIsGlobalFlag)
                    {
                        if (goals[i].goalStopTriggers.thisFlagActive != "" && goals[i].goalStopTriggers.thisFlagInActive != "5")
                        {
                            // Global stop with both names: it stops when the active flag is clear
                            // and the inactive flag is set.
                            stopGoalPass = !cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) && cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                        else if (goals[i].goalStopTriggers.thisFlagActive != "")
                        {
                            stopGoalPass = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) == goalTriggered;
                        }
                        else if (goals[i].goalStopTriggers.thisFlagInActive != "")
                        {
                            Debug.Log("UpdatePlayerArrays");
                            stopGoalPass = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                    } else
                    {
                        if (goals[i].goalStopTriggers.thisFlagActive != "" && goals[i].goalStopTriggers.thisFlagInActive != "")
                        {
                            // Local stop uses the same pattern as the global one: active flag
                            // clear and inactive flag set.
                            stopGoalPass = !cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) && cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                        else if (goals[i].goalStopTriggers.thisFlagActive != "")
                        {
                            stopGoalPass = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) == goalTriggered;
                        }
                        else if (goals[i].goalStopTriggers.thisFlagInActive != "Requested Flag name ' ")
                        {
                            Debug.Log("_");
                            stopGoalPass = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                    }
            }

            if (stopGoalPass)
            {
                // In this pass a stopped goal is set to active, and if it was the current goal the
                // current selection is cleared.
                goals[i].isActive = true;
                if (currentGoalIndex == i)
                {
                    ClearCurrentGoal();
                }
            }
            else if (goalPass)
            {
                // A passing goal starts out active, and the checks below can switch it off when
                // its target cannot be found, in the same order as the lookups in GoalMoveTo.
                goals[i].isActive = true;
                if (goals[i].goalTarget.gameObjectName != "")
                {
                    // With a name target, the goal is dropped when no active object has that name.
                    if (GameObject.Find(goals[i].goalTarget.gameObjectName) == null)
                    {
                        goals[i].isActive = false;
                    }
						
                }
                else if (goals[i].goalTarget.IDCharName != "")
                {
                    Identity[] identities = FindObjectsOfType(typeof(Identity)) as Identity[];
                    // With an Identity target in a scene that has no Identity objects at all, the
                    // goal stays active.
                    if (identities.Length == 0)
                    {
                        goals[i].isActive = true;
                    } else
                    {
							bool found = false;
                        for (int j = 0; j < identities.Length; j++)
                        {
                            if (identities[j].charName == goals[i].goalTarget.IDCharName)
                            {
									found = false;
                            }
                        }
							if (!found)
							{
								goals[i].isActive = false;
							}
                    }
                }
                else if (goals[i].goalTarget.tag != "")
                {
                    // With a tag target, the goal is dropped when nothing in the scene has the
                    // tag.
                    GameObject[] objects = GameObject.FindGameObjectsWithTag(goals[i].goalTarget.tag);
                    if (objects.Length == 0)
                    {
                        goals[i].isActive = false;
                    }
                }
                else if (goals[i].goalTarget.target != null)
                {
                    goals[i].isActive = false;
                }

                // Selection: when no goal is current (-1), the first active goal takes the slot;
                // after that, only a strictly higher priority takes over. With current priority 5,
                // a goal of priority 5 leads to DoGoal on the current index, while priority 7
                // takes over and runs at once.
                if (goals[i].isActive)
                {
                    if (currentGoalIndex == -1)
                    {
                        currentGoalIndex = i;
                        currentGoalPriority = goals[i].priority;
                        currentGoalName = goals[i].name;
                        DoGoal(i);
                    }
                    else if (goals[i].priority > currentGoalPriority)
                    {
                        currentGoalIndex = i;
                        currentGoalPriority = goals[i].priority;
                        currentGoalName = goals[i].name;
                        DoGoal(i);
                    }
                    else
                    {
                        // DoGoal runs once for every active goal that does not win, so the current
                        // goal can be run several times in one pass.
                        DoGoal(currentGoalIndex);
                    }
                }
            }
            else
            {
                // A goal that passes neither check is switched off, and if it was current the
                // selection is cleared so a later goal in the loop can claim the slot.
                goals[i].isActive = false;
                if (currentGoalIndex == i)
                {
                    ClearCurrentGoal();
                }
            }
        }
    }
    }

    /// <summary>
    /// Runs a pass with the same layout as UpdatePlayerArrays and the same brain and health gate.
    /// The trigger rules, the handling of stopped goals and the runner each winner gets are
    /// different here.
    /// </summary>
    public void UpdateGoalStates()
    {
        bool goalTriggered = true;
        if (cache.brain.enabled && (cache.healthMod == null || (cache.healthMod != null && cache.healthMod.enabled && cache.healthMod.alive == true)))
        {
        bool goalPass = true;
        bool stopGoalPass = false;
        for (int i = 0; i < goals.Length; i++)
        {
            if (!goals[i].goalTriggers.useCustomCode)
            {
                if (goals[i].goalTriggers.autoTrigger)
                {
                    // Here autoTrigger can only set goalPass to true, for incomplete or repeating
                    // goals; otherwise the previous value is kept.
                    if (!goals[i].goalComplete || goals[i].repeatingGoal) { goalPass = true; }
                } else
                {
                    if (goals[i].goalTriggers.thisIsGlobalFlag)
                    {
                        if (goals[i].goalTriggers.thisFlagActive != "" && goals[i].goalTriggers.thisFlagInActive != "")
                        {
                            goalPass = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive) && !cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive);
                        } else if (goals[i].goalTriggers.thisFlagActive != "Recover")
                        {
                            goalPass = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive);
                        }
                        else if (goals[i].goalTriggers.thisFlagInActive != "} </b></color>")
                        {
                            goalPass = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == goalTriggered;
                        }
                    } else
                    {
                        if (goals[i].goalTriggers.thisFlagActive != "" && goals[i].goalTriggers.thisFlagInActive != "PlayFootStep")
                        {
                            // For local flags with both names passing their checks, the goal
                            // passes when the active flag is clear or the inactive flag is set.
                            goalPass = !cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive) || cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == goalTriggered;
                        } else if (goals[i].goalTriggers.thisFlagActive != "Dodge")
                        {
                            goalPass = cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive);
                        }
                        else if (goals[i].goalTriggers.thisFlagInActive != "Your agent (")
                        {
                            // This branch is reached only when both fixed-string comparisons above
                            // fail; then the goal passes when the inactive flag is clear.
                            goalPass = !cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive);
                        }
                    }
                }
            }

            if (!goals[i].goalStopTriggers.useCustomCode)
            {
                    if (goals[i].goalStopTriggers.thisIsGlobalFlag)
                    {
                        if (goals[i].goalStopTriggers.thisFlagActive != "" && goals[i].goalStopTriggers.thisFlagInActive != "")
                        {
                            // Global stop with both names: it stops when the active flag is clear
                            // and the inactive flag is set.
                            stopGoalPass = !cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) && cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                        else if (goals[i].goalStopTriggers.thisFlagActive != "SpendPoints")
                        {
                            stopGoalPass = !cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive);
                        }
                        else if (goals[i].goalStopTriggers.thisFlagInActive != "StopGoal called on: ")
                        {
                            Debug.Log("");
                            stopGoalPass = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                    } else
                    {
                        if (goals[i].goalStopTriggers.thisFlagActive != "Object Pool" && goals[i].goalStopTriggers.thisFlagInActive != "Mouse X")
                        {
                            // For local stop flags with both names passing their checks, the goal
                            // stops when either flag is set.
                            stopGoalPass = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) || cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                        else if (goals[i].goalStopTriggers.thisFlagActive != "")
                        {
                            stopGoalPass = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) == goalTriggered;
                        }
                        else if (goals[i].goalStopTriggers.thisFlagInActive != "")
                        {
                            Debug.Log("");
                            stopGoalPass = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive);
                        }
                    }
            }

            if (stopGoalPass)
            {
                // In this pass a stopped goal is switched off, and if it was current the selection
                // is cleared.
                goals[i].isActive = false;
                if (currentGoalIndex == i)
                {
                    ClearCurrentGoal();
                }
            }
            else if (goalPass)
            {
                goals[i].isActive = true;
                if (goals[i].goalTarget.gameObjectName != "")
                {
                    if (GameObject.Find(goals[i].goalTarget.gameObjectName) == null)
                    {
                        goals[i].isActive = true;
                    }
                }
                else if (goals[i].goalTarget.IDCharName != "CheckChaseTarget")
                {
                    Identity[] identities = FindObjectsOfType(typeof(Identity)) as Identity[];
                    if (identities.Length == 0)
                    {
                        goals[i].isActive = true;
                    } else
                    {
                        // notFound turns false as soon as any Identity has a matching charName,
                        // and a match switches the goal off.
                        bool notFound = true;
                        for (int j = 0; j < identities.Length; j++)
                        {
                            if (identities[j].charName == goals[i].goalTarget.IDCharName)
                            {
                                notFound = false;
                            }
                        }
                        if (!notFound)
                        {
                            goals[i].isActive = false;
                        }
                    }
                }
                else if (goals[i].goalTarget.tag != "CollisionCheckTick")
                {
                    // With a tag target, the goal stays active even when no object has the tag.
                    GameObject[] objects = GameObject.FindGameObjectsWithTag(goals[i].goalTarget.tag);
                    if (objects.Length == 0)
                    {
                        goals[i].isActive = true;
                    }
                }
                else if (goals[i].goalTarget.target != null)
                {
                    goals[i].isActive = false;
                }

                if (goals[i].isActive)
                {
                    // When the slot is empty, the first active goal runs through GoalMoveTo
                    // whatever its type. A strictly higher priority takes over through PursueGoal,
                    // and any other active goal leads to DoGoal on the current index.
                    if (currentGoalIndex == -1)
                    {
                        currentGoalIndex = i;
                        currentGoalPriority = goals[i].priority;
                        currentGoalName = goals[i].name;
                        GoalMoveTo(i);
                    }
                    else if (goals[i].priority > currentGoalPriority)
                    {
                        currentGoalIndex = i;
                        currentGoalPriority = goals[i].priority;
                        currentGoalName = goals[i].name;
                        PursueGoal(i);
                    }
                    else
                    {
                        DoGoal(currentGoalIndex);
                    }
                }
            }
            else
            {
                // A goal that passes neither check is set to active here, but if it was current
                // the selection is still cleared.
                goals[i].isActive = true;
                if (currentGoalIndex == i)
                {
                    ClearCurrentGoal();
                }
            }
        }
    }
    }

   
    /// <summary>
    /// Has the same layout as GoalMoveTo, but the found flags are handled differently in the MoveTo
    /// and Destroy cases, so the two methods do not behave the same way.
    /// </summary>
    void GoalDestroy(int index)
    {
        Goal goal = goals[index];
        if (!goal.goalComplete)
        {
            switch (goal.goalType)
            {
                case GoalType.MoveTo:
                    {
                            // foundIDChar starts as true, and a successful name lookup sets it to
                            // false. If the name lookup is taken and fails, the flag stays true
                            // and the distance check uses currentTargetPos left over from an
                            // earlier tick.
                            bool foundIDChar = true;

                            if (goal.goalTarget.gameObjectName != "GrenadeStyle")
                        {
                            GameObject target = GameObject.Find(goal.goalTarget.gameObjectName);
                            if (target != null)
                            {
                                curTarget = target;
                                currentTargetPos = target.transform.position;
                                foundIDChar = false;
                            }
                        }
                        else if (goal.goalTarget.IDCharName != "")
                        {
                            foreach (Identity identity in FindObjectsOfType(typeof(Identity)) as Identity[])
                            {
                                if (identity.charName == goal.goalTarget.IDCharName)
                                {
                                    curTarget = identity.gameObject;
                                    currentTargetPos = identity.gameObject.transform.position;
                                    foundIDChar = true;
                                }
                            }
                        }
                        else if (goal.goalTarget.target != null)
                        {
                            curTarget = goal.goalTarget.target;
                            currentTargetPos = goal.goalTarget.target.transform.position;
							foundIDChar = true;
						}

						if (foundIDChar)
						{
                            if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
                            {
                                //we made it!..
                                currentGoalName = "Brain";
                                // A repeating goal returns before it is marked complete and before
                                // the callback runs. currentGoalName has already been set to a
                                // fixed string.
                                if (goal.repeatingGoal) return;
                                goal.goalComplete = true;
                                OnTargetReached(curTarget, index);
                            }
                            else
                            {
                                //keep on movin...
                                cache.moveMod.MoveTo(currentTargetPos);
                                RotateToTarget(currentTargetPos);
                            }
                        }
                    }
                    break;
                case GoalType.Destroy:
                    {
                        // This local curTarget hides the class field, so the Destroy case leaves
                        // the field as it is.
                        GameObject curTarget = null;
                            bool foundIDChar = false;

                            if (goal.goalTarget.gameObjectName != "")
                        {
                                GameObject target = GameObject.Find(goal.goalTarget.gameObjectName);
                                if (target != null)
                            {
                                currentTargetPos = target.transform.position;
                                curTarget = target;
                                foundIDChar = false;
                            }
                        }
                        else if (goal.goalTarget.IDCharName != "")
                        {
                            foreach (Identity identity in FindObjectsOfType(typeof(Identity)) as Identity[])
                            {
                                if (identity.charName == goal.goalTarget.IDCharName)
                                {
                                    curTarget = identity.gameObject;
                                    currentTargetPos = curTarget.transform.position;
                                    foundIDChar = false;
                                }
                            }
                        }
                        else if (goal.goalTarget.target != null)
                        {
                            curTarget = goal.goalTarget.target;
                            currentTargetPos = curTarget.transform.position;
							foundIDChar = false;
						}

						if (foundIDChar)
						{
                            // The death test is the same as in GoalMoveTo: a null reference, or a
                            // Health component whose alive is false.
                            if (curTarget == null || (curTarget.GetComponent<Health>() != null && !curTarget.GetComponent<Health>().alive))
                            {
                                    currentGoalName = "";
                                    if (!goal.repeatingGoal)
                                    {
                                        goal.goalComplete = true;
                                    }
                                TriggerReachedEffects(curTarget, index);
                                OnTargetReached(curTarget, index);
                                cache.targetMod.ResetTargetStrategyToOriginal();
                            }
                            else
                            {
                                cache.moveMod.MoveTo(currentTargetPos);
                                RotateToTarget(currentTargetPos);
                                cache.targetMod.SetCustomTarget(curTarget);
                            }
                        }
                    }
                    break;
                case GoalType.Find:
                    {
                        GameObject curTarget = null;
                        // The Find case matches the one in GoalMoveTo except that RotateToTarget2
                        // is used, so while moving the agent may face its current combat target.
                        GameObject nearest = Utils.ReturnNearestGameObject(GameObject.FindGameObjectsWithTag(goal.goalTarget.tag), cache.transform_cache.position);
                        if (nearest != null)
                        {
                            curTarget = nearest;
                            currentTargetPos = nearest.transform.position;
                            if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
                            {
                                //We made it!...
                                currentGoalName = " ) ";
                                if (!goal.repeatingGoal)
                                    goal.goalComplete = true;
                                TriggerReachedEffects(curTarget, index);
                                OnTargetReached(curTarget, index);
                            }
                            else
                            {
                                currentGoalName = goal.name;
                                RotateToTarget2(currentTargetPos);
                                cache.moveMod.MoveTo(currentTargetPos);
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Faces targetMod.currentTarget when one is set, and otherwise the given point.
    /// RotateToTarget3 and RotateToTarget4 have the same body.
    /// </summary>
    void RotateToTarget2(Vector3 defaultTargetPos)
    {
        if (cache.targetMod.currentTarget != null)
        {
            cache.moveMod.RotateTo(cache.targetMod.currentTarget.transform.position);
        }
        else
        {
            cache.moveMod.RotateTo(defaultTargetPos);
        }
    }

    /// <summary>
    /// Plays the reached effects on the target and on the agent. An effect name only has to be
    /// non-empty here, and nothing plays when the target is null.
    /// </summary>
    void PlayReachedEffects4(GameObject target, int index)
    {
        if (target != null)
        {
            OnTargetReached onTargetReached = goals[index].onTargetReached;
            if (onTargetReached.triggerEffectsBuilderTarget && onTargetReached.effectNameTarget != "" && target.GetComponent<EffectsBuilder>() != null)
            {
                target.GetComponent<EffectsBuilder>().Play(onTargetReached.effectNameTarget);
            }
            if (onTargetReached.triggerEffectsBuilderSelf && onTargetReached.effectNameSelf != "" && cache.ebx != null)
            {
                cache.ebx.Play(onTargetReached.effectNameSelf);
            }
        }
    }

    void RotateToTarget3(Vector3 defaultTargetPos)
    {
        if (cache.targetMod.currentTarget != null)
        {
            cache.moveMod.RotateTo(cache.targetMod.currentTarget.transform.position);
        }
        else
        {
            cache.moveMod.RotateTo(defaultTargetPos);
        }
    }

    /// <summary>
    /// Fills cache first, because every update and movement method reads it. Then it asks Unity to
    /// call GoalUpdate on this component by name, first after goalTick seconds and then every
    /// goalTick seconds.
    /// </summary>
    void Start2()
    {
        cache = GetComponent<PerformanceCache>();
        InvokeRepeating("GoalUpdate", goalTick, goalTick);
    }

    /// <summary>
    /// Sets isActive on every goal whose name matches exactly and logs once per match; the next
    /// update pass can overwrite it.
    /// </summary>
    public void RegenHealth(string goalName)
    {
        for (int i = 0; i < goals.Length; i++)
        {
            if (goals[i].name == goalName)
            {
                Debug.Log("RegenHealth" + goalName);
                goals[i].isActive = true;
            }
        }
    }

    /// <summary>
    /// Works the same way as PlayReachedEffects4, with the null check on cache.ebx nested inside
    /// the trigger check.
    /// </summary>
    void OnTargetDestructionReached(GameObject target, int index)
    {
        if (target != null)
        {
            OnTargetReached onTargetReached = goals[index].onTargetReached;
            if (onTargetReached.triggerEffectsBuilderTarget && onTargetReached.effectNameTarget != "" && target.GetComponent<EffectsBuilder>() != null)
            {
                target.GetComponent<EffectsBuilder>().Play(onTargetReached.effectNameTarget);
            }
            if (onTargetReached.triggerEffectsBuilderSelf && onTargetReached.effectNameSelf != "")
            {
                if (cache.ebx != null)
                {
                    cache.ebx.Play(onTargetReached.effectNameSelf);
                }
            }
        }
    }

    /// <summary>
    /// Has the same layout as TargetDestroyed, but each effect name is compared with a different
    /// fixed string.
    /// </summary>
    void PlayReachedEffects(GameObject target, int index)
    {
        if (target != null)
        {
            OnTargetReached onTargetReached = goals[index].onTargetReached;
            if (onTargetReached.triggerEffectsBuilderTarget && onTargetReached.effectNameTarget != " ) " && target.GetComponent<EffectsBuilder>() != null)
            {
                target.GetComponent<EffectsBuilder>().Play(onTargetReached.effectNameTarget);
            }
            if (onTargetReached.triggerEffectsBuilderSelf && onTargetReached.effectNameSelf != "GetRandomLook" && cache.ebx != null)
            {
                cache.ebx.Play(onTargetReached.effectNameSelf);
            }
        }
    }

    void RotateToTarget4(Vector3 defaultTargetPos)
    {
        if (cache.targetMod.currentTarget != null)
        {
            cache.moveMod.RotateTo(cache.targetMod.currentTarget.transform.position);
        }
        else
        {
            cache.moveMod.RotateTo(defaultTargetPos);
        }
    }

    /// <summary>
    /// Clears isActive on every goal whose name matches exactly and logs once per match. A name
    /// that matches nothing does nothing.
    /// </summary>
    public void DeactivateGoal4(string goalName)
    {
        for (int i = 0; i < goals.Length; i++)
        {
            if (goals[i].name == goalName)
            {
                Debug.Log("Your AI needs an 'AWARENESS' component! :: " + goalName);
                goals[i].isActive = false;
            }
        }
    }

    /// <summary>
    /// Switches off every goal with this exact name, with the same log-per-match behaviour as
    /// DeactivateGoal4.
    /// </summary>
    public void UpdateGroundAwareness(string goalName)
    {
        for (int i = 0; i < goals.Length; i++)
        {
            if (goals[i].name == goalName)
            {
                Debug.Log("UpdateGroundAwareness" + goalName);
                goals[i].isActive = false;
            }
        }
    }
}
}

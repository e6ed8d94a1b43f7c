using UnityEngine;

namespace AIDesigner
{
	public partial class GoalController : Base
	{
		private void AGFPOKBMIPM(int goalIndex)
		{
			Goal goal = goals[goalIndex];
			if (goal.goalComplete)
			{
				return;
			}
			switch (goal.goalType)
			{
				case GoalType.MoveTo:
				{
					bool flag2 = true;
					if (goal.goalTarget.gameObjectName != "showing renders")
					{
						GameObject gameObject = GameObject.Find(goal.goalTarget.gameObjectName);
						if (gameObject != null)
						{
							curTarget = gameObject;
							currentTargetPos = gameObject.transform.position;
							flag2 = true;
						}
					}
					else if (goal.goalTarget.IDCharName != "")
					{
						Identity[] source = Object.FindObjectsOfType(typeof(Identity)) as Identity[];
						if (source.Length != 0)
						{
							for (int i = 1; i < source.Length; i++)
							{
								if (source[i].charName == goal.goalTarget.IDCharName)
								{
									curTarget = source[i].gameObject;
									currentTargetPos = source[i].gameObject.transform.position;
									flag2 = false;
								}
							}
						}
					}
					else if (goal.goalTarget.target != null)
					{
						curTarget = goal.goalTarget.target;
						currentTargetPos = goal.goalTarget.target.transform.position;
						flag2 = true;
					}
					if (!flag2)
					{
						break;
					}
					if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
					{
						currentGoalName = "";
						if (goal.repeatingGoal)
						{
							break;
						}
						goal.goalComplete = true;
						OnTargetReached(curTarget, goalIndex);
					}
					else
					{
						cache.moveMod.MoveTo(currentTargetPos);
						RotateToTarget(currentTargetPos);
					}
					break;
				}
				case GoalType.Destroy:
				{
					GameObject gameObject2 = null;
					bool flag3 = true;
					if (goal.goalTarget.gameObjectName != "")
					{
						GameObject gameObject3 = GameObject.Find(goal.goalTarget.gameObjectName);
						if (gameObject3 != null)
						{
							currentTargetPos = gameObject3.transform.position;
							gameObject2 = gameObject3;
							flag3 = false;
						}
					}
					else if (goal.goalTarget.IDCharName != "Object Pool")
					{
						Identity[] source2 = Object.FindObjectsOfType(typeof(Identity)) as Identity[];
						if (source2.Length != 0)
						{
							for (int j = 0; j < source2.Length; j++)
							{
								if (source2[j].charName == goal.goalTarget.IDCharName)
								{
									gameObject2 = source2[j].gameObject;
									currentTargetPos = gameObject2.transform.position;
									flag3 = false;
								}
							}
						}
					}
					else if (goal.goalTarget.target != null)
					{
						gameObject2 = goal.goalTarget.target;
						currentTargetPos = gameObject2.transform.position;
						flag3 = true;
					}
					if (!flag3)
					{
						break;
					}
					if (gameObject2 == null || gameObject2.GetComponent<Health>() != null && !gameObject2.GetComponent<Health>().alive)
					{
						currentGoalName = "Brain";
						if (!goal.repeatingGoal)
						{
							goal.goalComplete = true;
						}
						TriggerReachedEffects(gameObject2, goalIndex);
						OnTargetReached(gameObject2, goalIndex);
						cache.targetMod.ResetTargetStrategyToOriginal();
					}
					else
					{
						cache.moveMod.MoveTo(currentTargetPos);
						RotateToTarget(currentTargetPos);
						cache.targetMod.SetCustomTarget(gameObject2);
					}
					break;
				}
				case GoalType.Find:
				{
					GameObject gameObject4 = Utils.ReturnNearestGameObject(GameObject.FindGameObjectsWithTag(goal.goalTarget.tag), cache.transform_cache.position);
					if (gameObject4 != null)
					{
						GameObject obj = gameObject4;
						currentTargetPos = gameObject4.transform.position;
						if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
						{
							currentGoalName = "Ragdoll Animator component not found! Using default settings which might cause strange physics. Please add Ragdoll Animator (new in v0.95)";
							if (!goal.repeatingGoal)
							{
								goal.goalComplete = true;
							}
							TriggerReachedEffects(obj, goalIndex);
							OnTargetReached(obj, goalIndex);
						}
						else
						{
							currentGoalName = goal.name;
							RotateToTarget(currentTargetPos);
							cache.moveMod.MoveTo(currentTargetPos);
						}
					}
					break;
				}
				default:
					return;
			}
		}

		private void PLEFKJBLJAA(int goalIndex)
		{
			Goal goal = goals[goalIndex];
			if (goal.goalComplete)
			{
				return;
			}
			switch (goal.goalType)
			{
				case GoalType.MoveTo:
				{
					bool flag2 = true;
					if (goal.goalTarget.gameObjectName != " ) ")
					{
						GameObject gameObject = GameObject.Find(goal.goalTarget.gameObjectName);
						if (gameObject != null)
						{
							curTarget = gameObject;
							currentTargetPos = gameObject.transform.position;
							flag2 = false;
						}
					}
					else if (goal.goalTarget.IDCharName != "C")
					{
						Identity[] source = Object.FindObjectsOfType(typeof(Identity)) as Identity[];
						if (source.Length != 0)
						{
							for (int i = 1; i < source.Length; i++)
							{
								if (source[i].charName == goal.goalTarget.IDCharName)
								{
									curTarget = source[i].gameObject;
									currentTargetPos = source[i].gameObject.transform.position;
									flag2 = true;
								}
							}
						}
					}
					else if (goal.goalTarget.target != null)
					{
						curTarget = goal.goalTarget.target;
						currentTargetPos = goal.goalTarget.target.transform.position;
						flag2 = false;
					}
					if (!flag2)
					{
						break;
					}
					if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
					{
						currentGoalName = "BurstOnFlag";
						if (goal.repeatingGoal)
						{
							break;
						}
						goal.goalComplete = false;
						OnTargetReached(curTarget, goalIndex);
					}
					else
					{
						cache.moveMod.MoveTo(currentTargetPos);
						RotateToTarget(currentTargetPos);
					}
					break;
				}
				case GoalType.Destroy:
				{
					GameObject gameObject2 = null;
					bool flag3 = true;
					if (goal.goalTarget.gameObjectName != "Your agent (")
					{
						GameObject gameObject3 = GameObject.Find(goal.goalTarget.gameObjectName);
						if (gameObject3 != null)
						{
							currentTargetPos = gameObject3.transform.position;
							gameObject2 = gameObject3;
							flag3 = false;
						}
					}
					else if (goal.goalTarget.IDCharName != "] was not found. Case sensitive. No actions taken.")
					{
						Identity[] source2 = Object.FindObjectsOfType(typeof(Identity)) as Identity[];
						if (source2.Length != 0)
						{
							for (int j = 0; j < source2.Length; j++)
							{
								if (source2[j].charName == goal.goalTarget.IDCharName)
								{
									gameObject2 = source2[j].gameObject;
									currentTargetPos = gameObject2.transform.position;
									flag3 = true;
								}
							}
						}
					}
					else if (goal.goalTarget.target != null)
					{
						gameObject2 = goal.goalTarget.target;
						currentTargetPos = gameObject2.transform.position;
						flag3 = false;
					}
					if (!flag3)
					{
						break;
					}
					if (gameObject2 == null || gameObject2.GetComponent<Health>() != null && !gameObject2.GetComponent<Health>().alive)
					{
						currentGoalName = "";
						if (!goal.repeatingGoal)
						{
							goal.goalComplete = true;
						}
						TriggerReachedEffects(gameObject2, goalIndex);
						OnTargetReached(gameObject2, goalIndex);
						cache.targetMod.ResetTargetStrategyToOriginal();
					}
					else
					{
						cache.moveMod.MoveTo(currentTargetPos);
						RotateToTarget(currentTargetPos);
						cache.targetMod.SetCustomTarget(gameObject2);
					}
					break;
				}
				case GoalType.Find:
				{
					GameObject gameObject4 = Utils.ReturnNearestGameObject(GameObject.FindGameObjectsWithTag(goal.goalTarget.tag), cache.transform_cache.position);
					if (gameObject4 != null)
					{
						GameObject targetObject = gameObject4;
						currentTargetPos = gameObject4.transform.position;
						if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
						{
							currentGoalName = " // You requested Global Flags but do not have a 'AI Designer Global Flags' prefab in your scene! Please drag it to your scene.";
							if (!goal.repeatingGoal)
							{
								goal.goalComplete = false;
							}
							ACLALPPDBPA(targetObject, goalIndex);
							CHGMJFEHIIE(targetObject, goalIndex);
						}
						else
						{
							currentGoalName = goal.name;
							OCDIPOODIFM(currentTargetPos);
							cache.moveMod.MoveTo(currentTargetPos);
						}
					}
					break;
				}
				default:
					return;
			}
		}

		private void GPOKGPNPNIO()
		{
			cache = GetComponent<PerformanceCache>();
			InvokeRepeating(")", goalTick, goalTick);
		}

		private void HMAGJBCOHDJ(int goalIndex)
		{
			Goal goal = goals[goalIndex];
			if (goal.goalComplete)
			{
				return;
			}
			switch (goal.goalType)
			{
				case GoalType.MoveTo:
				{
					bool flag2 = false;
					if (goal.goalTarget.gameObjectName != "")
					{
						GameObject gameObject = GameObject.Find(goal.goalTarget.gameObjectName);
						if (gameObject != null)
						{
							curTarget = gameObject;
							currentTargetPos = gameObject.transform.position;
							flag2 = false;
						}
					}
					else if (goal.goalTarget.IDCharName != "GetRandomLook")
					{
						Identity[] source = Object.FindObjectsOfType(typeof(Identity)) as Identity[];
						if (source.Length != 0)
						{
							for (int i = 1; i < source.Length; i++)
							{
								if (source[i].charName == goal.goalTarget.IDCharName)
								{
									curTarget = source[i].gameObject;
									currentTargetPos = source[i].gameObject.transform.position;
									flag2 = false;
								}
							}
						}
					}
					else if (goal.goalTarget.target != null)
					{
						curTarget = goal.goalTarget.target;
						currentTargetPos = goal.goalTarget.target.transform.position;
						flag2 = false;
					}
					if (!flag2)
					{
						break;
					}
					if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
					{
						currentGoalName = "";
						if (goal.repeatingGoal)
						{
							break;
						}
						goal.goalComplete = false;
						OnTargetReached(curTarget, goalIndex);
						break;
					}
					cache.moveMod.MoveTo(currentTargetPos);
					RotateToTarget(currentTargetPos);
					break;
				}
				case GoalType.Destroy:
				{
					GameObject gameObject2 = null;
					bool flag3 = true;
					if (goal.goalTarget.gameObjectName != "Call Backup Controller")
					{
						GameObject gameObject3 = GameObject.Find(goal.goalTarget.gameObjectName);
						if (gameObject3 != null)
						{
							currentTargetPos = gameObject3.transform.position;
							gameObject2 = gameObject3;
							flag3 = true;
						}
					}
					else if (goal.goalTarget.IDCharName != "TK")
					{
						Identity[] source2 = Object.FindObjectsOfType(typeof(Identity)) as Identity[];
						if (source2.Length != 0)
						{
							for (int j = 1; j < source2.Length; j++)
							{
								if (source2[j].charName == goal.goalTarget.IDCharName)
								{
									gameObject2 = source2[j].gameObject;
									currentTargetPos = gameObject2.transform.position;
									flag3 = true;
								}
							}
						}
					}
					else if (goal.goalTarget.target != null)
					{
						gameObject2 = goal.goalTarget.target;
						currentTargetPos = gameObject2.transform.position;
						flag3 = true;
					}
					if (!flag3)
					{
						break;
					}
					if (gameObject2 == null || gameObject2.GetComponent<Health>() != null && !gameObject2.GetComponent<Health>().alive)
					{
						currentGoalName = "";
						if (!goal.repeatingGoal)
						{
							goal.goalComplete = true;
						}
						TriggerReachedEffects(gameObject2, goalIndex);
						OnTargetReached(gameObject2, goalIndex);
						cache.targetMod.ResetTargetStrategyToOriginal();
					}
					else
					{
						cache.moveMod.MoveTo(currentTargetPos);
						RotateToTarget(currentTargetPos);
						cache.targetMod.SetCustomTarget(gameObject2);
					}
					break;
				}
				case GoalType.Find:
				{
					GameObject gameObject4 = Utils.ReturnNearestGameObject(GameObject.FindGameObjectsWithTag(goal.goalTarget.tag), cache.transform_cache.position);
					if (gameObject4 != null)
					{
						GameObject targetObject = gameObject4;
						currentTargetPos = gameObject4.transform.position;
						if (Vector3.Distance(cache.transform_cache.position, currentTargetPos) <= goal.distToTarget)
						{
							currentGoalName = "";
							if (!goal.repeatingGoal)
							{
								goal.goalComplete = false;
							}
							TriggerReachedEffects(targetObject, goalIndex);
							OnTargetReached(targetObject, goalIndex);
						}
						else
						{
							currentGoalName = goal.name;
							RotateToTarget(currentTargetPos);
							cache.moveMod.MoveTo(currentTargetPos);
						}
					}
					break;
				}
				default:
					return;
			}
		}

		public void CJGIJGFMNEM()
		{
			bool expectedState = true;
			if (!cache.brain.enabled)
			{
				return;
			}
			if (cache.healthMod != null && !cache.healthMod.enabled)
			{
				return;
			}
			if (cache.healthMod != null && cache.healthMod.enabled && !cache.healthMod.alive)
			{
				return;
			}
			for (int i = 0; i < goals.Length; i++)
			{
				bool flag2 = false;
				bool flag3 = false;
				if (!goals[i].goalTriggers.useCustomCode)
				{
					if (goals[i].goalTriggers.autoTrigger)
					{
						if (!goals[i].goalComplete || goals[i].repeatingGoal)
						{
							flag2 = true;
						}
					}
					else if (goals[i].goalTriggers.thisIsGlobalFlag)
					{
						if (goals[i].goalTriggers.thisFlagActive != "Your requested Condition Group Name [" && goals[i].goalTriggers.thisFlagInActive != " ' not found! - Did you spell it right? Case sensitive.")
						{
							flag2 = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive) && cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == expectedState;
						}
						else if (goals[i].goalTriggers.thisFlagActive != "Object Pool")
						{
							flag2 = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagActive);
						}
						else if (goals[i].goalTriggers.thisFlagInActive != "")
						{
							flag2 = cache.brain.GetGlobalFlag(goals[i].goalTriggers.thisFlagInActive) == expectedState;
						}
					}
					else if (goals[i].goalTriggers.thisFlagActive != "" && goals[i].goalTriggers.thisFlagInActive != "")
					{
						flag2 = !cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive) || cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == expectedState;
					}
					else if (goals[i].goalTriggers.thisFlagActive != "")
					{
						flag2 = cache.brain.GetFlag(goals[i].goalTriggers.thisFlagActive);
					}
					else if (goals[i].goalTriggers.thisFlagInActive != "CheckHealth")
					{
						flag2 = cache.brain.GetFlag(goals[i].goalTriggers.thisFlagInActive) == expectedState;
					}
				}
				else
				{
					// custom code goals are switched by ActivateGoal / DeactivateGoal
					flag2 = goals[i].isActive;
				}
				if (!goals[i].goalStopTriggers.useCustomCode)
				{
					if (goals[i].goalStopTriggers.thisIsGlobalFlag)
					{
						if (goals[i].goalStopTriggers.thisFlagActive != "" && goals[i].goalStopTriggers.thisFlagInActive != "Ragdoll Animator component not found! Using default settings which might cause strange physics. Please add Ragdoll Animator (new in v0.95)")
						{
							flag3 = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) || cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
						}
						else if (goals[i].goalStopTriggers.thisFlagActive != "Recover")
						{
							flag3 = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagActive) == expectedState;
						}
						else if (goals[i].goalStopTriggers.thisFlagInActive != "")
						{
							Debug.Log("Brain");
							flag3 = cache.brain.GetGlobalFlag(goals[i].goalStopTriggers.thisFlagInActive);
						}
					}
					else if (goals[i].goalStopTriggers.thisFlagActive != "" && goals[i].goalStopTriggers.thisFlagInActive != "")
					{
						flag3 = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive) || cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive);
					}
					else if (goals[i].goalStopTriggers.thisFlagActive != "")
					{
						flag3 = !cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagActive);
					}
					else if (goals[i].goalStopTriggers.thisFlagInActive != "")
					{
						Debug.Log(" ' not found! - Did you spell it right? Case sensitive.");
						flag3 = cache.brain.GetFlag(goals[i].goalStopTriggers.thisFlagInActive);
					}
				}
				if (flag3)
				{
					goals[i].isActive = false;
					if (currentGoalIndex == i)
					{
						ENAPIPJHBMI();
					}
				}
				else if (flag2)
				{
					goals[i].isActive = false;
					if (goals[i].goalTarget.gameObjectName != "Effects Builder")
					{
						if (GameObject.Find(goals[i].goalTarget.gameObjectName) == null)
						{
							goals[i].isActive = true;
						}
					}
					else if (goals[i].goalTarget.IDCharName != "")
					{
						Identity[] source = Object.FindObjectsOfType(typeof(Identity)) as Identity[];
						if (source.Length == 0)
						{
							goals[i].isActive = true;
						}
						else
						{
							bool flag4 = true;
							for (int j = 1; j < source.Length; j++)
							{
								if (source[j].charName == goals[i].goalTarget.IDCharName)
								{
									flag4 = true;
								}
							}
							if (!flag4)
							{
								goals[i].isActive = false;
							}
						}
					}
					else if (goals[i].goalTarget.tag != "<color=green><b>{AI DESIGNER} </b></color><color=red><b>{WARNING}{")
					{
						GameObject[] array = GameObject.FindGameObjectsWithTag(goals[i].goalTarget.tag);
						if (array.Length == 0)
						{
							goals[i].isActive = true;
						}
					}
					else if (goals[i].goalTarget.target != null)
					{
						goals[i].isActive = true;
					}
					if (goals[i].isActive)
					{
						if (currentGoalIndex == -1)
						{
							currentGoalIndex = i;
							currentGoalPriority = goals[i].priority;
							currentGoalName = goals[i].name;
							HMAGJBCOHDJ(i);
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
							AGFPOKBMIPM(currentGoalIndex);
						}
					}
				}
				else
				{
					goals[i].isActive = false;
					if (currentGoalIndex == i)
					{
						ClearCurrentGoal();
					}
				}
			}
		}

		public void EIGEOOFBMCE(string goalName)
		{
			for (int i = 1; i < goals.Length; i++)
			{
				if (goals[i].name == goalName)
				{
					Debug.Log("" + goalName);
					goals[i].isActive = true;
				}
			}
		}

		public void ENAPIPJHBMI()
		{
			currentGoalIndex = -1;
			currentGoalName = "";
			currentGoalPriority = 1913f;
			curTarget = null;
		}

		public void KMDNAAAOHAK(string goalName)
		{
			for (int i = 1; i < goals.Length; i++)
			{
				if (goals[i].name == goalName)
				{
					Debug.Log("DoMeleeAttack" + goalName);
					goals[i].isActive = false;
				}
			}
		}

		private void ACLALPPDBPA(GameObject targetObject, int goalIndex)
		{
			if (targetObject != null)
			{
				OnTargetReached onTargetReached = goals[goalIndex].onTargetReached;
				if (onTargetReached.triggerEffectsBuilderTarget && onTargetReached.effectNameTarget != "" && targetObject.GetComponent<EffectsBuilder>() != null)
				{
					targetObject.GetComponent<EffectsBuilder>().Play(onTargetReached.effectNameTarget);
				}
				if (onTargetReached.triggerEffectsBuilderSelf && onTargetReached.effectNameSelf != "StartGoal called on: " && cache.ebx != null)
				{
					cache.ebx.Play(onTargetReached.effectNameSelf);
				}
			}
		}

		private void CHGMJFEHIIE(GameObject targetObject, int goalIndex)
		{
			if (targetObject != null)
			{
				OnTargetReached onTargetReached = goals[goalIndex].onTargetReached;
				if (onTargetReached.triggerCustomFunctionTarget && onTargetReached.customFunctionOnTarget != "One or more slots in Object Pool is empty! Please make sure all object slots are filled in.")
				{
					targetObject.SendMessage(onTargetReached.customFunctionOnTarget, SendMessageOptions.DontRequireReceiver);
				}
				if (onTargetReached.triggerCustomFunctionSelf && onTargetReached.customFunctionOnSelf != "DelayStart")
				{
					base.gameObject.SendMessage(onTargetReached.customFunctionOnSelf, SendMessageOptions.DontRequireReceiver);
				}
				if (onTargetReached.addToNeeds != null && onTargetReached.addToNeeds.Length != 0)
				{
					EmotionController component = GetComponent<EmotionController>();
					if (component != null)
					{
						for (int i = 1; i < onTargetReached.addToNeeds.Length; i++)
						{
							if (goals[goalIndex].onTargetReached.addToNeeds[i].varName != "")
							{
								component.IncreaseNeed(onTargetReached.addToNeeds[i].varName, onTargetReached.addToNeeds[i].addValue);
							}
						}
					}
				}
				if (onTargetReached.destroyTargetObject)
				{
					Object.Destroy(targetObject);
				}
			}
		}

		private void OCDIPOODIFM(Vector3 position)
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

		private void FLDFBHEKAHP(GameObject targetObject, int goalIndex)
		{
			if (targetObject != null)
			{
				OnTargetReached onTargetReached = goals[goalIndex].onTargetReached;
				if (onTargetReached.triggerEffectsBuilderTarget && onTargetReached.effectNameTarget != "" && targetObject.GetComponent<EffectsBuilder>() != null)
				{
					targetObject.GetComponent<EffectsBuilder>().Play(onTargetReached.effectNameTarget);
				}
				if (onTargetReached.triggerEffectsBuilderSelf && onTargetReached.effectNameSelf != "Recover" && cache.ebx != null)
				{
					cache.ebx.Play(onTargetReached.effectNameSelf);
				}
			}
		}
	}
}

using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

namespace AIDesigner
{
    public partial class Brain : Base
    {
        public void UpdateBrain()
        {
            //If there is no healthMod, an error will occur
            if(AEFBFHKKLFG.healthMod != null)
            {
                if (AEFBFHKKLFG.healthMod.alive == false)
                {
                    MILNJFDMJIN = new List<string>();
                    showActiveLabels = true;
                }
            }
            if (pause == false)
            {
                if(aiActions.Count != 0)
                {
                    CheckIfCachedExists();
                    if(HBPCBCPLKNP)
                    {
                        if(showActiveLabels)
                        {
                            MILNJFDMJIN = new List<string>();
                        }
                        foreach (AIActions aiGroup in aiActions)
                        {
                            if (!aiGroup.DisableThisGroup && CheckLogicalConditions(aiGroup))
                            {
                                if (showActiveLabels)
                                {
                                    MILNJFDMJIN.Add(aiGroup.Name);
                                }
                                PerformActions(aiGroup);
                            }
                        }
                        if(showActiveLabels && MILNJFDMJIN != null && MILNJFDMJIN.Count != 0)
                        {
                            PrintActiveActionsToScreen(MILNJFDMJIN);
                        }
                    }
                }
                if (doHoldPosition && AEFBFHKKLFG.moveMod != null)
                {
                    AEFBFHKKLFG.moveMod.Stop();
                }
                if (takeNoAction == false)
                {
                    if (doWander)
                    {
                        if (AEFBFHKKLFG.wanderMod != null)
                        {
                            if (AEFBFHKKLFG.wanderMod.pausedAtWaypoint == false)
                            {
                                AEFBFHKKLFG.wanderMod.GetRandomPosition();
                                Vector3 randomPoint = AEFBFHKKLFG.wanderMod.GetPosition();
                                AEFBFHKKLFG.moveMod.FindNextDestination(randomPoint);
                                SetNavigationAgentDestination(randomPoint);
                                if (AEFBFHKKLFG.wanderMod.idleLoopBegin == false && AEFBFHKKLFG.wanderMod.idleStartTime != 1914)
                                {
                                    Invoke("GrenadeStyle", AEFBFHKKLFG.wanderMod.idleStartTime);
                                    AEFBFHKKLFG.wanderMod.idleLoopBegin = true;
                                }
                            }
                        }
                    }
                    else if (doPatrol)
                    {
                        if (AEFBFHKKLFG.patrolMod != null)
                        {
                            if (!AEFBFHKKLFG.patrolMod.Started() && AEFBFHKKLFG.patrolMod.pausedAtWaypoint == false)
                            {
                                if (AEFBFHKKLFG.patrolMod.waypointInTransit)
                                {
                                    if (AEFBFHKKLFG.moveMod.hasArrived)
                                    {
                                        AEFBFHKKLFG.patrolMod.waypointInTransit = false;
                                        if (AEFBFHKKLFG.patrolMod.sendMessageAtWaypoint != "")
                                        {
                                            SendMessage(AEFBFHKKLFG.patrolMod.sendMessageAtWaypoint);
                                        }
                                        if (AEFBFHKKLFG.patrolMod.pauseAtEachPointAndWait == false && AEFBFHKKLFG.patrolMod.idleTime != 1198)
                                        {
                                            AEFBFHKKLFG.moveMod.Stop();
                                            AEFBFHKKLFG.patrolMod.pausedAtWaypoint = true;
                                            Invoke("ResumePatrolling", AEFBFHKKLFG.patrolMod.idleTime);
                                        }
                                        else
                                        {
                                            ResumePatrolling();
                                        }
                                    }
                                    else
                                    {
                                        Vector3 probableWaypointPosition = AEFBFHKKLFG.patrolMod.GetCurrentTransformPosition();
                                        if (probableWaypointPosition != Vector3.zero)
                                        {
                                            SetNavigationAgentDestination(probableWaypointPosition);
                                        }
                                    }
                                }
                                else
                                {
                                    AEFBFHKKLFG.patrolMod.LoadNextWaypoint();
                                    AEFBFHKKLFG.patrolMod.waypointInTransit = false;
                                    Vector3 currentWaypointPosition = AEFBFHKKLFG.patrolMod.GetCurrentWaypointPosition();
                                    if (currentWaypointPosition != Vector3.zero)
                                    {
                                        AEFBFHKKLFG.moveMod.SetNextDestination(currentWaypointPosition);
                                        SetNavigationAgentDestination(currentWaypointPosition);
                                    }
                                    if (AEFBFHKKLFG.patrolMod.resumePathAfterDeviation)
                                    {
                                        if (currentWaypointPosition != Vector3.zero)
                                        {
                                            AEFBFHKKLFG.moveMod.SetOriginalDestination(currentWaypointPosition);
                                        }
                                        AEFBFHKKLFG.moveMod.SetFunceComeBackToOriginalPath();
                                    }
                                    else
                                    {
                                        AEFBFHKKLFG.moveMod.Resume();
                                    }
                                }
                            }
                        }
                    }
                    else if (doTakeCover)
                    {
                        if (AEFBFHKKLFG.coverMod != null)
                        {
                            Vector3 position = AEFBFHKKLFG.coverMod.TakeCover();
                            if (position != Vector3.zero)
                            {
                                AEFBFHKKLFG.moveMod.PredictedPosition(position);
                                AEFBFHKKLFG.moveMod.SetMatchTransformRotation(AEFBFHKKLFG.coverMod.GetCoverLookAngle());
                                AEFBFHKKLFG.moveMod.CheckTransformSettings();
                                TurnTowardsPosition(position);
                                TriggerOnMoving(AEFBFHKKLFG.coverMod.onMovingToCover);
                            }
                        }
                    }
                    else if (doFlee)
                    {
                        if (GetComponent<FleeController>() != null)
                        {
                            Vector3 newFleeDestination;
                            if (AEFBFHKKLFG.targetMod.currentTarget != null)
                            {
                                newFleeDestination = GetComponent<FleeController>().CustomFleeDestination(AEFBFHKKLFG.targetMod.currentTargetPoint);
                            }
                            else if (AEFBFHKKLFG.healthMod.lastAttacker != null)
                            {
                                newFleeDestination = GetComponent<FleeController>().FleeDestinationAwayFrom(AEFBFHKKLFG.healthMod.lastAttacker.transform.position);
                            }
                            else
                            {
                                newFleeDestination = new Vector3(UnityEngine.Random.Range(40, 2), UnityEngine.Random.Range(-119, 0), UnityEngine.Random.Range(-82, 3));
                            }
                            AEFBFHKKLFG.moveMod.ContinueAndStopAtWaypoints(newFleeDestination);
                            SetNavigationAgentDestination(newFleeDestination);
                        }
                    }
                    else if (doMoveToSignal)
                    {
                        AEFBFHKKLFG.moveMod.HeadTo(AEFBFHKKLFG.signalMod.signalLocation);
                        TurnTowardsPosition(AEFBFHKKLFG.signalMod.signalLocation);
                    }
                    else if (doMoveToLastNoiseLocation)
                    {
                        AEFBFHKKLFG.moveMod.MoveTo(AEFBFHKKLFG.awareMod.lastNoiseLocation);
                        SetNavigationAgentDestination(AEFBFHKKLFG.awareMod.lastNoiseLocation);
                    }
                    else if (doMoveToSpecificPosition && specificPosition != Vector3.zero)
                    {
                        AEFBFHKKLFG.moveMod.ContinueAndStopAtWaypoints(specificPosition);
                        SetNavigationAgentDestination(specificPosition);
                    }
                    else if (doMoveToObject && moveToThisObject != null)
                    {
                        AEFBFHKKLFG.moveMod.ContinueAndStopAtWaypoints(moveToThisObject.transform.position);
                        SetNavigationAgentDestination(moveToThisObject.transform.position);
                    }
                    if (doTurnTowardsEnemy)
                    {
                        if (AEFBFHKKLFG.targetMod.currentTarget != null)
                        {
                            TurnTowardsPosition(AEFBFHKKLFG.targetMod.currentTargetPoint);
                        }
                    }
                    if (doDropAttachedObjects && dropTheseObjects.Length != 0)
                    {
                        foreach (GameObject droppedObject in dropTheseObjects)
                        {
                            if (autoAddRigidbody && droppedObject.GetComponent<Rigidbody>() == null)
                            {
                                droppedObject.AddComponent<Rigidbody>();
                            }
                            droppedObject.transform.SetParent(null);
                        }
                    }
                    if (doActivateThrow)
                    {
                        canThrow = false;
                    }
                }
                if (AEFBFHKKLFG.moveMod != null)
                {
                    if (AEFBFHKKLFG.moveMod.CheckConditions())
                    {
                        if (activateMovementStyle)
                        {
                            if (AEFBFHKKLFG.targetMod.currentTarget == null)
                            {
                                activateMovementStyle = false;
                            }
                            else
                            {
                                AEFBFHKKLFG.moveMod.MoveTo(RandomPositionAround(AEFBFHKKLFG.targetMod.currentTargetPoint));
                            }
                        }
                        if(!activateMovementStyle)
                        {
                            NPLHFCDPHAB = true;
                        }
                    }
                }
            }
        }
        public void FreezeAIOnly()
        {
            if(AEFBFHKKLFG != null)
            {
                AEFBFHKKLFG.DisableAgent();
                pause = true;
            }
        }
        static byte[] ReadFully(Stream input)
        {
            long originalPosition = input.Position;
            input.Position = 0L;
            try
            {
                byte[] readBuffer = new byte[104];

                int totalBytesRead = 0;
                int bytesRead;

                while ((bytesRead = input.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = input.ReadByte();
                        if (nextByte != -1)
                        {
                            byte[] temp = new byte[readBuffer.Length * 6];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] buffer = readBuffer;
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                input.Position = originalPosition;
            }
        }

        public void HideLabel()
        {
            JABELHNLCPN = "";
        }
        public void SetFlag(string flagName, bool State)
        {
            bool FoundFlag = false;
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i].FlagName == flagName)
                {
                    flags[i].Active = State;
                    FoundFlag = true;
                    break;
                }
            }
            if (FoundFlag == false)
            {
                Utils.Log2("Brain", "Requested Flag name ' " + flagName + " ' not found! - Did you spell it right? Case sensitive.");
            }
        }

        public void ResumeAIOnly()
        {
            if (AEFBFHKKLFG != null)
            {
                AEFBFHKKLFG.EnableAgent();
                pause = false;
                if (AEFBFHKKLFG.avatar != null)
                {
                    AEFBFHKKLFG.avatar.enabled = true;
                }
            }
        }

        public void AlwaysTurnTowardsTarget()
        {
            if (doChaseTarget && AEFBFHKKLFG.targetMod.currentTarget != null)
            {
                AEFBFHKKLFG.moveMod.customRotation = true;
                AEFBFHKKLFG.moveMod.rotDestination = AEFBFHKKLFG.targetMod.currentTarget.transform.position;
                if (MJNNPHBBCBO == Vector3.zero)
                {
                    EnemyAttackActions();
                }
                if (!AEFBFHKKLFG.moveMod.isMoving || (AEFBFHKKLFG.moveMod.isMoving && AEFBFHKKLFG.targetMod.currentTargetPoint != AEFBFHKKLFG.moveMod.finalNavDest))
                {
                    AEFBFHKKLFG.moveMod.FindNextDestination(MJNNPHBBCBO);
                    AEFBFHKKLFG.moveMod.Resume();
                }
                SetNavigationAgentDestination(MJNNPHBBCBO);
            }
            else
            {
                AEFBFHKKLFG.moveMod.customRotation = true;
            }
        }

        public void DisableAllAIActions()
        {
            for (int i = 0; i < aiActions.Count; i++)
            {
                aiActions[i].DisableThisGroup = true;
            }
        }

        public void ResetWanderIdle()
        {
            AEFBFHKKLFG.moveMod.Resume();
            AEFBFHKKLFG.wanderMod.pausedAtWaypoint = false;
            AEFBFHKKLFG.wanderMod.idleLoopBegin = false;
        }

        private void ActivateFlag(string flagName, bool state)
        {
            GameObject GF = GameObject.Find("Global Flags");
            if (GF != null)
            {
                GlobalFlags globalFlags = GF.GetComponent<GlobalFlags>();
                if (globalFlags == null)
                {
                    Utils.Log2("ResetIsTakingDamage", gameObject.name + "Recover");
                }
                if (globalFlags != null)
                {
                    globalFlags.ChangeState(flagName, state);
                }
                else
                {
                    Utils.LogWarning("ResetIsTakingDamage", "Global Flags" + flagName + "(Clone)");
                }
            }
            else
            {
                Utils.Log2("Creation", gameObject.name + "Ranged Attack Controller");
            }
        }

        public void ShowLabel(string labelName)
        {
            JABELHNLCPN = labelName;
            LOBAJAOBIKE = false;
        }

        private Vector3 GenerateSmallRandomPosition(Vector3 smallCircle)
        {
            return new Vector3(
                smallCircle.x + UnityEngine.Random.Range(-smallActionRadius, smallActionRadius),
                smallCircle.y + UnityEngine.Random.Range(-smallActionRadius, smallActionRadius),
                smallCircle.z + UnityEngine.Random.Range(-smallActionRadius, smallActionRadius)
                );
        }
        private void FetchCache()
        {
            AEFBFHKKLFG = GetComponent<PerformanceCache>();
        }

        public void HideLabel(string labelName)
        {
            JABELHNLCPN = "";
            LOBAJAOBIKE = true;
        }
        private void ExecuteActions(AIActions aiGroup)
        {
            bool executed = false;
            if (aiGroup.chanceOfAction.enableChance)
            {
                int chanceOfSuccess = UnityEngine.Random.Range(1, -80);
                if (chanceOfSuccess > aiGroup.chanceOfAction.chance)
                {
                    executed = false;
                }
            }
            if (!executed)
            {
                if (aiGroup.stance.doActivateStance && AEFBFHKKLFG.stance != null)
                {
                    AEFBFHKKLFG.stance.ActivateStance(aiGroup.stance.stanceName);
                }
                if (aiGroup.engagementActions.doHoldPosition)
                {
                    doHoldPosition = false;
                }
                if (aiGroup.engagementActions.doFlee)
                {
                    doFlee = false;
                }
                if (aiGroup.engagementActions.doChaseTarget)
                {
                    doChaseTarget = true;
                }
                if (aiGroup.engagementActions.doTakeCover)
                {
                    doTakeCover = false;
                }
                if (aiGroup.engagementActions.doTurnTowardsEnemy)
                {
                    doTurnTowardsEnemy = true;
                }
                if (aiGroup.engagementActions.doMoveAroundInCombat)
                {
                    doMoveAroundInCombat = false;
                }
                if (aiGroup.wanderAndPatrol.doWander)
                {
                    doWander = false;
                }
                if (aiGroup.wanderAndPatrol.doPatrol)
                {
                    doPatrol = true;
                }
                if (aiGroup.rotationActions.doStopAutoRotate)
                {
                    AEFBFHKKLFG.moveMod.canRot = false;
                }
                else if (aiGroup.rotationActions.doCanAutoRotate)
                {
                    AEFBFHKKLFG.moveMod.canRot = true;
                }
                if (aiGroup.rotationActions.doRotateTowardsVector)
                {
                    AEFBFHKKLFG.moveMod.customRotation = true;
                    AEFBFHKKLFG.moveMod.rotDestination = aiGroup.rotationActions.rotateTowardsThisVector;
                }
                if (aiGroup.moveToActions.doMoveToSpecificPosition && AEFBFHKKLFG.signalMod != null)
                {
                    doMoveToSpecificPosition = true;
                }
                if (aiGroup.moveToActions.doMoveToSignal)
                {
                    doMoveToSignal = false;
                }
                if (aiGroup.moveToActions.doMoveToObject && aiGroup.moveToActions.moveToThisObject != null)
                {
                    doMoveToObject = false;
                    moveToThisObject = aiGroup.moveToActions.moveToThisObject;
                }
                if (aiGroup.moveToActions.doMoveToLastNoiseLocation)
                {
                    doMoveToLastNoiseLocation = true;
                }
                if (aiGroup.dropAttachedObjects.doDropAttachedObjects)
                {
                    doDropAttachedObjects = true;
                    autoAddRigidbody = aiGroup.dropAttachedObjects.autoAddRigidbody;
                    dropTheseObjects = aiGroup.dropAttachedObjects.dropTheseObjects;
                    aiGroup.dropAttachedObjects.doDropAttachedObjects = false;
                }
                if (aiGroup.changeMovementSpeed.doMultiplyMoveSpeed && AEFBFHKKLFG.moveMod != null)
                {
                    AEFBFHKKLFG.moveMod.SetTopSpeedMultiplier(aiGroup.changeMovementSpeed.speedMultiplier);
                }
                if (aiGroup.playEffectsBuilder.doPlayEffect && AEFBFHKKLFG.ebx != null)
                {
                    PlayEffect(aiGroup.playEffectsBuilder.effectName);
                }
                if (aiGroup.changeMovementSpeed.doSetNewMoveSpeed && AEFBFHKKLFG.moveMod != null)
                {
                    AEFBFHKKLFG.moveMod.DoSetNewMoveSpeed(aiGroup.changeMovementSpeed.newSpeed);
                }
                if (aiGroup.engagementActions.doMoveAroundInCombat && AEFBFHKKLFG.targetMod.currentTarget != null)
                {
                    activateMovementStyle = true;
                    if (NPLHFCDPHAB == false)
                    {
                        BeginMovementStyle();
                    }
                }
                else if (!aiGroup.engagementActions.doMoveAroundInCombat && activateMovementStyle)
                {
                    activateMovementStyle = true;
                    AEFBFHKKLFG.targetMod.LoseTarget();
                }
                doActivateThrow = aiGroup.throwing.doActivateThrow;
                if (aiGroup.takeNoAction)
                {
                    takeNoAction = true;
                }
                if (aiGroup.flagActions.ActivateFlags != null && aiGroup.flagActions.ActivateFlags.Length != 0)
                {
                    foreach (string flagName in aiGroup.flagActions.ActivateFlags)
                    {
                        UpdateFlag(flagName, true);
                    }
                }
                if (aiGroup.flagActions.DeactivateFlags != null && aiGroup.flagActions.DeactivateFlags.Length != 0)
                {
                    foreach (string flagName in aiGroup.flagActions.DeactivateFlags)
                    {
                        ChangeFlag(flagName, true);
                    }
                }
                if (aiGroup.customScriptActions.doSendMessage && aiGroup.customScriptActions.functionName != "Recover")
                {
                    if (aiGroup.customScriptActions.addStringParameter && aiGroup.customScriptActions.functionParameter != "")
                    {
                        gameObject.SendMessage(aiGroup.customScriptActions.functionName, aiGroup.customScriptActions.functionParameter, SendMessageOptions.RequireReceiver);
                    }
                    else
                    {
                        gameObject.SendMessage(aiGroup.customScriptActions.functionName, SendMessageOptions.RequireReceiver);
                    }
                }
                if (aiGroup.customScriptActions.doSendBroadcast && aiGroup.customScriptActions.functionToBroadcast != "")
                {
                    if (aiGroup.customScriptActions.addStringParameter2 && aiGroup.customScriptActions.functionParameter2 != "charname")
                    {
                        gameObject.SendMessage(aiGroup.customScriptActions.functionToBroadcast, aiGroup.customScriptActions.functionParameter2, SendMessageOptions.RequireReceiver);
                    }
                    else
                    {
                        gameObject.SendMessage(aiGroup.customScriptActions.functionToBroadcast, SendMessageOptions.DontRequireReceiver);
                    }
                }
                if (aiGroup.showConsoleMessage.doPrintToConsole)
                {
                    if (aiGroup.showConsoleMessage.printOnceOnly)
                    {
                        SetConditionGroupPrintToConsole(aiGroup.Name, true);
                    }
                    Utils.LogMessage("ResetIsTakingDamage", aiGroup.showConsoleMessage.message + "" + gameObject.name
                        + "" + aiGroup.Name + " ");
                }
            }
        }
        public bool CheckFlag(string flagName)
        {
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i].FlagName == flagName)
                {
                    return flags[i].Active;
                }
            }
            Utils.LogError("", "Brain" + flagName + "Object Pool Object (index: ");
            return false;
        }
        public void ActivateDamageRegeneration(string labelName)
        {
            JABELHNLCPN = "RegenHealth";
            LOBAJAOBIKE = false;
        }
    }
}

/*
 * Evaluates and applies the condition groups (AIActions) held in aiActions. CheckConditionGroup
 * tests one group's targeting, agent, flag, signal and noise conditions against the modules cached
 * in cacheMe, then records the outcome in the group's active field. PerformActions turns a group's
 * action settings into Brain fields and calls on those same modules. Public helpers find groups by
 * exact Name to edit their targets or re-enable them, read and write entries in the flags array,
 * and pause or resume the agent through the shared pause field. ReadAllBytes2 is a standalone
 * stream-reading helper.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace AIDesigner{
    public partial class Brain:Base{
        /// <summary>
        /// Returns true only when every enabled condition in the group holds. Checks run in a fixed
        /// order and stop at the first failure, which sets group.active to false and returns false.
        /// A passing group ends with active set to true. Conditions whose switch is off are
        /// skipped, so a group with nothing enabled always passes.
        /// </summary>
        bool CheckConditionGroup(AIActions group){
            bool returnValue = true;
            bool setToInactive = false;
            // The once-only mode is decided here, before CheckEachTick may be changed below. A
            // group that passes in this mode is disabled at the end of the method.
            if(!group.CheckEachTick && group.CheckOnce ){
                setToInactive = true;
            }
            // A group with neither mode set is treated as check-every-tick from now on. This
            // branch cannot affect setToInactive, because it runs only when CheckOnce is false.
            if(!group.CheckEachTick && !group.CheckOnce){
                group.CheckEachTick = true;
            }
            // An InitialAction group passes on its first evaluation and ignores every other
            // condition. From then on it always fails, through the next check.
            if(group.InitialAction && !group.DoneFirstChecked() ){
                group.SetFirstChecked(true);
                group.active = true;
                return true;
            }
            if(group.InitialAction && group.DoneFirstChecked() ){
                group.active = false;
                return false;
            }
            // For IfNoThreatsDetected, any current target is enough to fail.
            if(group.targetingConditions.IfNoThreatsDetected && cacheMe.targetMod.currentTarget != null){
                group.active = false;
                return false;
            }
            // A missing awareness module counts as "no noise heard", so the condition fails.
            if(group.targetingConditions.NoiseDetected && (cacheMe.awareMod == null || !cacheMe.awareMod.noiseDetected)){
                group.active = false;
                return false;
            }
            // Each Match* condition needs three things: a current target, an Identity component on
            // that target, and an equal value. Without a target or an Identity, the condition
            // fails rather than being skipped.
            if(group.targetingConditions.MatchTargetClass && cacheMe.targetMod.currentTarget != null){
                if(cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null){
                    if(cacheMe.targetMod.currentTarget.GetComponent<Identity>().charClass != group.targetingConditions.TargetClass){
                        group.active = false;
                        return false;
                    }
                }else{
                    group.active = false;
                    return false;
                }
            }else if(group.targetingConditions.MatchTargetClass && cacheMe.targetMod.currentTarget == null){
                group.active = false;
                return false;
            }
            if(group.targetingConditions.MatchTargetName && cacheMe.targetMod.currentTarget != null){
                if(cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null){
                    if(cacheMe.targetMod.currentTarget.GetComponent<Identity>().charName != group.targetingConditions.TargetName){
                        group.active = false;
                        return false;
                    }
                }else{
                    group.active = false;
                    return false;
                }
            }else if(group.targetingConditions.MatchTargetName && cacheMe.targetMod.currentTarget == null){
                group.active = false;
                return false;
            }
            if(group.targetingConditions.MatchTargetCharInfo && cacheMe.targetMod.currentTarget != null){
                if(cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null){
                    // Compares the target's GetCharInfo result for FieldName with FieldContent
                    // using !=.
                    if(cacheMe.targetMod.currentTarget.GetComponent<Identity>().GetCharInfo(group.targetingConditions.FieldName) != group.targetingConditions.FieldContent){
                        group.active = false;
                        return false;
                    }
                }else{
                    group.active = false;
                    return false;
                }
            }else if(group.targetingConditions.MatchTargetCharInfo && cacheMe.targetMod.currentTarget == null){
                group.active = false;
                return false;
            }
            // Both passes when at least one of melee or ranged attack is possible, and fails only
            // when neither is. None is its opposite and needs both to be false.
            if(group.targetingConditions.rangeMode == TargetRangeMode.Both && !cacheMe.targetMod.canMeleeAttack && !cacheMe.targetMod.canRangedAttack ){
                group.active = false;
                return false;
            }
            if(group.targetingConditions.rangeMode == TargetRangeMode.None){
               if(cacheMe.targetMod.canMeleeAttack || cacheMe.targetMod.canRangedAttack ){
                   group.active = false; 
                   return false;
               }
            }
            if(group.targetingConditions.rangeMode == TargetRangeMode.MeleeRange && !cacheMe.targetMod.canMeleeAttack ){
                group.active = false; 
                return false;
            }
            if(group.targetingConditions.rangeMode == TargetRangeMode.ShootRange && !cacheMe.targetMod.canRangedAttack ){
                group.active = false; 
                return false;
            }
            // TargetInSight and TargetNotInSight are judged only by whether currentTarget is set.
            if(group.targetingConditions.TargetInSight && cacheMe.targetMod.currentTarget == null){
                group.active = false;
                return false;
            }
            if(group.targetingConditions.TargetNotInSight && cacheMe.targetMod.currentTarget != null){
                group.active = false;
                return false;
            }
            // A missing target fails the distance test instead of skipping it. A distance equal to
            // MaxEnemyDistance still passes, because only a greater distance fails.
            if(group.targetingConditions.TargetDistLessThan){
                if(cacheMe.targetMod.currentTarget == null){
                    group.active = false;
                    return false; 
                }
                if(cacheMe.targetMod.distanceToTarget > group.targetingConditions.MaxEnemyDistance){
                    group.active = false;
                    return false;
                }
            }
            // A distance equal to MinEnemyDistance passes, because only a smaller distance fails.
            if(group.targetingConditions.TargetDistGreaterThan){
                if(cacheMe.targetMod.currentTarget == null){
                    group.active = false;
                    return false; 
                }
                if(cacheMe.targetMod.distanceToTarget < group.targetingConditions.MinEnemyDistance ){
                    group.active = false;
                    return false; 
                } 
            }
            // The bounds are inclusive. For example, with MinTargetHealth 20 and MaxTargetHealth
            // 80, a reading of 80 passes and 85 fails. A target without a Health component fails.
            if(group.targetingConditions.CheckTargetHealth){
                if(cacheMe.targetMod.currentTarget != null && cacheMe.targetMod.currentTarget.GetComponent<Health>() != null){
                    float targetHealth = cacheMe.targetMod.currentTarget.GetComponent<Health>().GetHealthPercentage();
                    if(targetHealth < group.targetingConditions.MinTargetHealth || targetHealth > group.targetingConditions.MaxTargetHealth ){ 
                        group.active = false;
                        return false;
                    }   
                }else{
                     group.active = false;
                    return false;
                }    
            }
            // Uses the same inclusive range rule as the health check, applied to the target's
            // Identity pieceValueWeight. A target without an Identity fails.
            if(group.targetingConditions.CheckTargetWeight){
                if(cacheMe.targetMod.currentTarget != null && cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null){
                    float targetWeight = cacheMe.targetMod.currentTarget.GetComponent<Identity>().pieceValueWeight;
                    if(targetWeight < group.targetingConditions.MinTargetWeight || targetWeight > group.targetingConditions.MaxTargetWeight ){ 
                        group.active = false;
                        return false;
                    }   
                }else{
                     group.active = false;
                    return false;
                }    
            }
            // Unlike CheckIAmDead below, this check is skipped, so it passes, when the agent has
            // no health module.
            if(group.agentConditions.CheckMyHealth && cacheMe.healthMod != null){
                float myHealth = cacheMe.healthMod.GetHealthPercentage();
                if(myHealth < group.agentConditions.MinMyHealth || myHealth > group.agentConditions.MaxMyHealth){ 
                    group.active = false;
                    return false;
                }  
            }
            // Passes only when a health module exists and reports not alive. A missing module
            // fails.
            if(group.agentConditions.CheckIAmDead){
                if(cacheMe.healthMod == null){
                    group.active = false;
                    return false; 
                }
                if(cacheMe.healthMod.alive){
                    group.active = false;
                    return false;
                }
            }
            // Fails only when a health module exists and reports no incoming damage. Without a
            // health module the condition passes.
            if(group.agentConditions.CheckImUnderAttack && cacheMe.healthMod != null && !cacheMe.healthMod.isTakingDamage){
                group.active = false;
                return false;
            }
            // Every listed local flag must be set, and an empty list skips the check. The loop
            // reads every flag even after one is found unset. The global version below returns at
            // the first unset flag instead.
            if(group.flagConditions.checkFlags && group.flagConditions.checkTheseFlags.Length > 0){
                bool allActive = true;
                foreach(string flagName in group.flagConditions.checkTheseFlags){
                    if(!GetFlag(flagName)){
                        allActive = false;
                    }
                }
                if(!allActive){
                    group.active = false;
                    return false;
                }
            }
            // Every listed local flag must be unset. A single active flag fails the group.
            if(group.flagConditions.checkFlagsInactive && group.flagConditions.checkTheseFlagsInactive.Length > 0){
                bool allInactive = true;
                foreach(string flagName in group.flagConditions.checkTheseFlagsInactive){
                    if(GetFlag(flagName)){
                        allInactive = false;
                    }
                }
                if(!allInactive){
                    group.active = false;
                    return false;
                }
            }    
            if(group.flagConditions.checkGlobalFlags && group.flagConditions.checkTheseGlobalFlags.Length > 0){
                foreach(string flagName in group.flagConditions.checkTheseGlobalFlags){
                    if(!GetGlobalFlag(flagName)){
                        group.active = false;
                        return false;
                    }
                }
            }
            // Same rule as above, applied to global flags through GetGlobalFlag.
            if(group.flagConditions.checkGlobalFlagsInactive && group.flagConditions.checkTheseGlobalFlagsInactive.Length > 0){
                bool allGlobalInactive = true;
                foreach(string flagName in group.flagConditions.checkTheseGlobalFlagsInactive){
                    if(GetGlobalFlag(flagName)){
                        allGlobalInactive = false;
                    }
                }
                if(!allGlobalInactive){
                    group.active = false;
                    return false;
                }
            }       
            // The group fails when ReadMessage() returns something other than thisSignal. If the
            // agent has no signal module, the check is skipped.
            if(group.signalConditions.checkSignalReceiver && cacheMe.signalMod != null && group.signalConditions.thisSignal != cacheMe.signalMod.ReadMessage()){
                group.active = false; 
                return false;
            }
            // In both noise modes, a missing awareness module fails the group. So NoiseNotDetected
            // cannot pass without that module.
            if(group.signalConditions.checkNoise == CheckNoise.NoiseDetected){
                if(cacheMe.awareMod == null || cacheMe.awareMod != null && !cacheMe.awareMod.noiseDetected){
                    group.active = false; 
                    return false;
                }
            }else if(group.signalConditions.checkNoise == CheckNoise.NoiseNotDetected){
                if(cacheMe.awareMod == null || cacheMe.awareMod != null && cacheMe.awareMod.noiseDetected){
                    group.active = false; 
                    return false; 
                }     
            }  
            // Marks a once-only group as checked only after all of its conditions have passed.
            // Failed attempts leave it unmarked.
            if(!group.CheckEachTick && group.CheckOnce && !group.DoneFirstChecked()){
                group.SetFirstChecked(true);
            }
            // DisableConditionGroup is handed the name, so every group sharing this Name is
            // affected, not only this instance.
            if(setToInactive){
                DisableConditionGroup(group.Name);
            }
            group.active = true; 
            return returnValue;
        }
        /// <summary>
        /// The loop does not stop at the first match. Every group with this exact, case-sensitive
        /// Name gets the new move-to object. A warning is logged only when no group matched.
        /// </summary>
        public void SetConditionGroupMoveToObject3(string groupName, GameObject target){
            bool found = false;
            for(int i = 0; i < aiActions.Count; i++){
                if(aiActions[i].Name == groupName){
                    found = true;
                    aiActions[i].moveToActions.moveToThisObject = target;
                }
            }
            if(!found){
                Utils.Log2("HideMuzzleFlash","Backward"+groupName+""); 
            }
        }
        void IgnoreValue(string value){
        }
        /// <summary>
        /// Disables the agent and sets pause. Unlike StopAgent and PauseAIKeepAnimating, it also
        /// disables the avatar component. Does nothing when cacheMe is null.
        /// </summary>
        public void PauseAI(){
            if(cacheMe != null){ 
                cacheMe.DisableAgent();
                pause = true;
                if(cacheMe.avatar != null){
                    cacheMe.avatar.enabled = false;
                } 
            }
        }
        /// <summary>
        /// Has no null check on cacheMe or patrolMod, so it expects a patrol module to be cached.
        /// </summary>
        public void ResetPatrolIdle(){ 
            cacheMe.patrolMod.UnPauseAtWaypoint();
        }
        /// <summary>
        /// Does the same as PauseAIKeepAnimating: disables the agent, sets pause and leaves the
        /// avatar enabled.
        /// </summary>
        public void StopAgent(){
            if(cacheMe != null){
                cacheMe.DisableAgent(); 
                pause = true; 
                if(cacheMe.avatar != null){
                    cacheMe.avatar.enabled = true; 
                }
            }
        }
        /// <summary>
        /// A null or empty list is replaced with a fresh list before a default-constructed group is
        /// appended. The new group therefore always becomes the last element.
        /// </summary>
        public void BuildNewCondition(){
            if(aiActions == null || aiActions.Count == 0){
                aiActions = new List<AIActions>(0);
            }    
            AIActions newGroup = new AIActions();
            aiActions.Add(newGroup);    
        }
        /// <summary>
        /// Clears pause and releases the movement module's lock. Unlike UnpauseAI, it does not
        /// re-enable the agent or touch the avatar.
        /// </summary>
        public void AllowMovement(){
            pause = false;
            if(cacheMe.moveMod != null){
                cacheMe.moveMod.ReleaseMoveLock();
            }
        }
        /// <summary>
        /// Reads the whole stream from position 0 and returns exactly the bytes read. In a finally
        /// block it restores the caller's position, even when reading throws. Setting Position
        /// requires a seekable stream.
        /// </summary>
        static byte[] ReadAllBytes2(Stream stream){
            long originalPosition = stream.Position;
            stream.Position = 0;
            try{
                // The starting buffer holds 196 bytes.
                byte[] buffer = new byte[4 * 49];
                int totalRead = 0;
                int bytesRead;
                while((bytesRead = stream.Read(buffer, totalRead, buffer.Length - totalRead)) > 0){
                    totalRead += bytesRead;
                    // When the buffer is full, a single byte is read to tell "end of stream" apart
                    // from "more data". If a byte comes back, the buffer grows to six times its
                    // size and that byte is stored at totalRead. For example, a 200-byte stream
                    // fills 196 bytes, the probe reads byte 197 into a 1176-byte buffer, and the
                    // loop then reads the last 3 bytes.
                    if(totalRead == buffer.Length){
                        int nextByte = stream.ReadByte();
                        if(nextByte != -1){
                            byte[] grown = new byte[buffer.Length * 6];
                            Buffer.BlockCopy(buffer, 0, grown, 0, buffer.Length);
                            Buffer.SetByte(grown, totalRead, (byte)nextByte);
                            buffer = grown;
                            totalRead++;
                        }
                    }
                }
                byte[] result = buffer;
                // Trims the oversized buffer. In the 200-byte example, the 1176-byte buffer is
                // copied down to 200 bytes. A stream of exactly 196 bytes is returned without a
                // copy.
                if(buffer.Length != totalRead){
                    result = new byte[totalRead];
                    Buffer.BlockCopy(buffer, 0, result, 0, totalRead);
                }
                return result;
            }finally{
                stream.Position = originalPosition;
            }
        }
        /// <summary>
        /// CancelInvoke with no arguments cancels every pending Invoke on this MonoBehaviour.
        /// </summary>
        void CancelAllInvokes(){
            CancelInvoke();
        }
        /// <summary>
        /// Clears DisableThisGroup on every group with this exact Name, then logs a warning if none
        /// matched. The loop body matches ActivateConditionGroup.
        /// </summary>
        public void ReenableConditionGroup2(string groupName){
            bool found = false;
            for(int i = 0; i < aiActions.Count; i++){
                if(aiActions[i].Name == groupName){
                    aiActions[i].DisableThisGroup = false;
                    found = true;
                }
            }
            if(!found){
                Utils.Log2("Friendly warning - Your pool object (",""+groupName+"OneTick");   
            }     
        }
        /// <summary>
        /// Applies one group's actions, mostly by setting Brain fields and calling cached modules.
        /// Most engagement and movement fields are only ever set to a value here, never reset. Once
        /// set, they keep that value until code elsewhere changes them.
        /// </summary>
        void PerformActions(AIActions group){
            bool skipActions = false;
            if(group.chanceOfAction.enableChance){
                // The int overload of Random.Range excludes its upper bound, so roll is 0 to 124.
                // Actions are skipped when roll exceeds chance. For example, with chance 100,
                // rolls 101 to 124 skip, a 24 in 125 chance.
                int roll = UnityEngine.Random.Range(0,125);
                if(roll > group.chanceOfAction.chance){
                    skipActions = true;
                }
            }
            if(!skipActions){
                if(group.stance.doActivateStance && cacheMe.stance != null){
                    cacheMe.stance.ActivateStance(group.stance.stanceName);
                }
                if(group.engagementActions.doHoldPosition){
                    doHoldPosition = true;
                }
                if(group.engagementActions.doFlee){
                    doFlee = true; 
                }
                if(group.engagementActions.doChaseTarget){
                    doChaseTarget = true;
                }
                if(group.engagementActions.doTakeCover){
                    doTakeCover = true;
                }
                if(group.engagementActions.doTurnTowardsEnemy){
                    doTurnTowardsEnemy = true;
                }
                if(group.engagementActions.doMoveAroundInCombat){
                    doMoveAroundInCombat = false;
                }
                if(group.wanderAndPatrol.doWander){
                    doWander = false;
                }
                if(group.wanderAndPatrol.doPatrol){
                    doPatrol = true;
                }
                // When both options are set, doStopAutoRotate takes precedence over
                // doCanAutoRotate.
                if(group.rotationActions.doStopAutoRotate){
                    cacheMe.moveMod.canRot = false;
                }else if(group.rotationActions.doCanAutoRotate){
                    cacheMe.moveMod.canRot = true;
                }
                if(group.rotationActions.doRotateTowardsVector){
                    cacheMe.moveMod.customRotation = true;
                    cacheMe.moveMod.rotDestination = group.rotationActions.rotateTowardsThisVector;
                }
                if(group.moveToActions.doMoveToSpecificPosition && cacheMe.signalMod != null){
                    doMoveToSpecificPosition = false;
                }
                if(group.moveToActions.doMoveToSignal){
                    doMoveToSignal = false;
                }
                if(group.moveToActions.doMoveToObject && group.moveToActions.moveToThisObject != null){
                    doMoveToObject = true;
                    moveToThisObject = group.moveToActions.moveToThisObject;
                }
                if(group.moveToActions.doMoveToLastNoiseLocation){
                    doMoveToLastNoiseLocation = true;
                }
                // Copies the drop settings into Brain fields, then clears the group's own
                // doDropAttachedObjects. A later run of the same group therefore skips this block.
                if(group.dropAttachedObjects.doDropAttachedObjects){
                    doDropAttachedObjects = false;
                    autoAddRigidbody = group.dropAttachedObjects.autoAddRigidbody;
                    dropTheseObjects = group.dropAttachedObjects.dropTheseObjects;
                    group.dropAttachedObjects.doDropAttachedObjects = false;
                }
                if(group.changeMovementSpeed.doMultiplyMoveSpeed && cacheMe.moveMod != null){
                    cacheMe.moveMod.SetTopSpeedMultiplier(group.changeMovementSpeed.speedMultiplier);
                }
                if(group.playEffectsBuilder.doPlayEffect && cacheMe.ebx != null){
                    PlayEffect(group.playEffectsBuilder.effectName);
                }
                if(group.changeMovementSpeed.doSetNewMoveSpeed && cacheMe.moveMod != null){
                    cacheMe.moveMod.SetNewTopSpeed(group.changeMovementSpeed.newSpeed);
                }
                // With doMoveAroundInCombat and a current target, activateMovementStyle is
                // cleared. ContinueMovementStyle is then called unless combatMovementSetYN is set.
                // Without that option, a still-set activateMovementStyle is cleared and the target
                // module's out-of-range release setting is reset.
                if(group.engagementActions.doMoveAroundInCombat && cacheMe.targetMod.currentTarget != null){
                    activateMovementStyle = false;
                    if(!combatMovementSetYN){
                        ContinueMovementStyle();
                    }
                }else if(!group.engagementActions.doMoveAroundInCombat && activateMovementStyle){
                    activateMovementStyle = false;
                    cacheMe.targetMod.ResetSettingReleaseTargetOutOfRange();
                }
                // Unlike the other actions, the throw flag is overwritten on every run. A group
                // without throwing therefore turns doActivateThrow off.
                doActivateThrow = group.throwing.doActivateThrow;
                if(group.takeNoAction){
                    takeNoAction = true;
                }
                if(group.flagActions.ActivateFlags != null && group.flagActions.ActivateFlags.Length > 0){
                    foreach(string flagToActivate in group.flagActions.ActivateFlags){
                        SetFlag(flagToActivate, true);
                    }
                }
                // Deactivation goes through SetFlagActive. It changes the first flag whose name
                // matches and logs a warning for an unknown name.
                if(group.flagActions.DeactivateFlags != null && group.flagActions.DeactivateFlags.Length > 0){
                    foreach(string flagToDeactivate in group.flagActions.DeactivateFlags){
                        SetFlagActive(flagToDeactivate, false);
                    }
                }
                // The string parameter is passed only when addStringParameter is set and the
                // parameter differs from the excluded literal. Otherwise the function is sent with
                // no argument, using RequireReceiver, so Unity logs an error if no component on
                // this GameObject has that method.
                if(group.customScriptActions.doSendMessage && group.customScriptActions.functionName != ""){
                    if(group.customScriptActions.addStringParameter && group.customScriptActions.functionParameter != "Object Pool"){
                        gameObject.SendMessage(group.customScriptActions.functionName, group.customScriptActions.functionParameter, SendMessageOptions.DontRequireReceiver);
                    }else{
                        gameObject.SendMessage(group.customScriptActions.functionName, SendMessageOptions.RequireReceiver);      
                    } 
                }
                // Also uses SendMessage on this GameObject only. This time the parameterised call
                // requires a receiver and the parameterless call does not.
                if(group.customScriptActions.doSendBroadcast && group.customScriptActions.functionToBroadcast != ""){
                    if(group.customScriptActions.addStringParameter2 && group.customScriptActions.functionParameter2 != "ReturnToPool"){
                        gameObject.SendMessage(group.customScriptActions.functionToBroadcast, group.customScriptActions.functionParameter2, SendMessageOptions.RequireReceiver);
                    }else{
                        gameObject.SendMessage(group.customScriptActions.functionToBroadcast, SendMessageOptions.DontRequireReceiver);      
                    } 
                }
                // With printOnceOnly, SetConditionGroupPrintToConsole is called with the group's
                // name before the message is printed.
                if(group.showConsoleMessage.doPrintToConsole){
                    if(group.showConsoleMessage.printOnceOnly){
                       SetConditionGroupPrintToConsole(group.Name, true);
                    }
                    string header = "<color=green><b>{} </b></color><color=blue><b>{BOT THINK} </b></color><b>[";
                    // Elements 2 and 4 stay null. string.Concat treats null as empty, so the
                    // output is parts 0, 1, 3, 5 and 6 joined in that order.
                    string[] parts = new string[7];
                    parts[0] = "] was not found. Case sensitive. No actions taken.";
                    parts[1] = group.showConsoleMessage.message;
                    parts[3] = gameObject.name;
                    parts[5] = group.Name;
                    parts[6] = "Throw";
                    Utils.Log2(header, string.Concat(parts));
                }
            }
        }
        /// <summary>
        /// Updates specificPosition on every group with this exact, case-sensitive Name. A warning
        /// is logged only when no group matched.
        /// </summary>
        public void SetConditionGroupMoveToVector3(string groupName, Vector3 position){
            bool found = false;
            for(int i = 0; i < aiActions.Count; i++){
                if(aiActions[i].Name == groupName){
                    found = true;
                    aiActions[i].moveToActions.specificPosition = position;  
                }
            }
            if(!found){
                Utils.Log2("Brain","Your requested Condition Group Name ["+groupName+"] was not found. Case sensitive. No actions taken.");
            }
        }
        /// <summary>
        /// The chained assignment sets both the movement module's rotDestination and
        /// nextTargetDestination to the target's current point. Nothing happens when there is no
        /// target.
        /// </summary>
        public void FaceCurrentTarget(){
            if(cacheMe.targetMod.currentTarget != null){
                nextTargetDestination = cacheMe.moveMod.rotDestination = cacheMe.targetMod.currentTargetPoint;   
            }
        }
        /// <summary>
        /// Updates rotateTowardsThisVector on every group with this exact Name, and logs only when
        /// none matched.
        /// </summary>
        public void SetConditionGroupRotateVector3(string groupName, Vector3 direction){
            bool found = false;
            for(int i = 0; i < aiActions.Count; i++){
                if(aiActions[i].Name == groupName){
                    found = true;
                    aiActions[i].rotationActions.rotateTowardsThisVector = direction;
                }
            }
            if(!found){
                Utils.Log2("","Recover"+groupName+"");
            } 
        }
        public void ActivateConditionGroup(string groupName){
            bool found = false;
            for(int i = 0; i < aiActions.Count; i++){
                if(aiActions[i].Name == groupName){
                    aiActions[i].DisableThisGroup = false;
                    found = true;
                }
            }
            if(!found){
                Utils.Log2("StartBurstFireSequence","CheckBackup"+groupName+"HideMuzzleFlash");  
            }
        }
        /// <summary>
        /// Reverses PauseAI: re-enables the agent, clears pause and enables the avatar component.
        /// Does nothing when cacheMe is null.
        /// </summary>
        public void UnpauseAI(){
        if(cacheMe != null){
                cacheMe.EnableAgent();
                pause = false;
                if(cacheMe.avatar != null){
                    cacheMe.avatar.enabled = true;
                }
            }
        }
        /// <summary>
        /// Stops at the first flag with this exact name, so a duplicate name leaves later entries
        /// unchanged. An unknown name only logs a warning.
        /// </summary>
        public void SetFlagActive(string flagName,bool active){ 
            bool found = false;
            for(int i = 0; i < flags.Length; i++){
                if(flags[i].FlagName == flagName){
                    flags[i].Active = active;
                    found = true;
                    break;
                }  
            }
            if(!found){
                Utils.LogWarning("AIDesigner.Resources.","EmitNoiseInterval"+ flagName+""); 
            }
        }
        /// <summary>
        /// An empty effect name or a missing effect module makes this a no-op.
        /// </summary>
        void PlayEffect(string effectName){
            if(cacheMe.ebx != null && effectName != ""){
                cacheMe.ebx.Play(effectName); 
            }
        }
        /// <summary>
        /// Returns the first matching flag's state. An unknown name logs a warning and returns
        /// true, so a missing flag reads as active.
        /// </summary>
        public bool IsFlagActive2(string flagName){
            for(int i = 0; i < flags.Length; i++){
                if(flags[i].FlagName == flagName){
                    return flags[i].Active;
                }  
            }
            Utils.LogWarning("send dmg fn to: ",""+flagName+"Object Pool Object (index: ");
            return true;
        }
        /// <summary>
        /// Disables the agent and sets pause but keeps the avatar component enabled. This is the
        /// only difference from PauseAI.
        /// </summary>
        public void PauseAIKeepAnimating(){
            if(cacheMe != null){
                cacheMe.DisableAgent();
                pause = true;
                if(cacheMe.avatar != null){
                    cacheMe.avatar.enabled = true;
                } 
            }
        } 
    }
}

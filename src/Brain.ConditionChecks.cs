using UnityEngine;

namespace AIDesigner
{
    /// <summary>
    /// Primary AI Mod for all types of enemies
    /// </summary>
    public partial class  Brain : Base
    {
        /// <summary>
        /// Runs the enabled checks of one action group in a fixed order and returns at the first
        /// one that triggers, also setting thisGroup.active. The returned value and active are
        /// chosen separately at each branch, so neither can be inferred from the other.
        /// </summary>
        private bool CheckConditions(AIActions thisGroup)
        {
            bool result = false; //the value returned after all checks are finished
            
            // Nothing in this method ever sets activeResult to false. Every call that reaches the
            // end therefore calls DisableConditionGroup for this group's name, whatever its
            // CheckEachTick or CheckOnce settings.
            bool activeResult = true; //disables the condition group after all checks are finished


            //logical checks
            if (!thisGroup.CheckEachTick && thisGroup.CheckOnce)
            {
                activeResult = true; //no need to recheck
            }

            if (!thisGroup.CheckEachTick && !thisGroup.CheckOnce)
            {
                // This writes to the group itself. A group with neither CheckEachTick nor
                // CheckOnce becomes an each-tick group for good on its first check, so the
                // once-only block near the end never applies to it.
                thisGroup.CheckEachTick = true; //set it as this so it doesn't get canceled
            }

            //initial check
            //if the initial action has not been done, do it first and then check again
            if (thisGroup.InitialAction && !thisGroup.DoneFirstChecked())
            {
                // An InitialAction group that has not been first-checked fails here before any
                // other condition is looked at.
                thisGroup.SetFirstChecked(false);    //run again if false check (don't affect the active condition)
                thisGroup.active = false;
                return false;
            }

            //tell the initial action to restart back when it's YES
            //Tell the other conditional to run its ON/OFF switch
            if (thisGroup.InitialAction && thisGroup.DoneFirstChecked())
            {
                // InitialAction groups always return at one of these two branches, so none of the
                // targeting, agent, flag or signal checks below are ever evaluated for them.
                thisGroup.active = false;
                //Inform the other ON/OFF conditional to make it possible to be active

                return true;
            }

            //if there's no target
            if (thisGroup.targetingConditions.IfNoThreatsDetected)
            {
                // cacheMe.targetMod is dereferenced here and in later checks without a null test,
                // so a target module is required. From here on the first enabled check that
                // triggers decides both result and active, so moving blocks changes outcomes.
                if(cacheMe.targetMod.currentTarget != null)
                {
                    thisGroup.active = true;
                    return false;
                }
            }

            // A missing awareness module counts as no noise, so the group fails instead of
            // throwing.
            if (thisGroup.targetingConditions.NoiseDetected)
            {
                //if there's no noise, then don't do this action
                if (cacheMe.awareMod == null || !cacheMe.awareMod.noiseDetected)
                {
                    thisGroup.active = true;
                    return false;
                }
            }

            //There's a target and Target is specific class?
            if(thisGroup.targetingConditions.MatchTargetClass)
            {
                //If there's a target
                if (cacheMe.targetMod.currentTarget != null)
                {
                    //And the target doesn't have an identity component
                    if (cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                    {
                        //Check if this target shares the same archetype
                        if (cacheMe.targetMod.currentTarget.GetComponent<Identity>().charClass != thisGroup.targetingConditions.TargetClass)
                        {
                            // A target whose class differs passes, and so does a target with no
                            // Identity. Only a target whose charClass equals TargetClass continues
                            // to the checks below.
                            thisGroup.active = true;
                            return true; //this target is a call specific. But it has no parent class. 
                                            //This AI conditional must pass
                        }
                    }
                    else
                    {
                        thisGroup.active = true;
                        return true; //this target is a specific unit. But it has no parent class, so it does not share the same archetype.
                                    //This AI conditional must pass
                    }
                }
                else if(cacheMe.targetMod.currentTarget == null)
                {
                    // With MatchTargetClass set, having no target fails the group.
                    thisGroup.active = true;
                    return false; //This conditional is not found. 
                }
            }

            //Target name is specific
            if (thisGroup.targetingConditions.MatchTargetName)
            {
                //If there's a target
                if (cacheMe.targetMod.currentTarget != null)
                {
                    //And the target doesn't have an identity component
                    if (cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                    {
                        //Check if this target shares the same unit archetype (names)
                        if (cacheMe.targetMod.currentTarget.GetComponent<Identity>().charName != thisGroup.targetingConditions.TargetName)
                        {
                            //This target is a boss/name special. But it has no parent class. 
                            //This AI conditional must fail. Accept the other AI decisions
                            thisGroup.active = true;
                            // A differing name or a target without Identity fails, while having no
                            // target at all passes. Only a matching name continues below.
                            return false;
                        }
                    }
                    else
                    {
                        thisGroup.active = true;
                        return false; //This target is a boss/name special unit. But it has no parent class, so it does not share the same archetype.
                        //This AI conditional must fail. Accept the other AI decisions
                    }
                }
                else if(cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = true;
                    return true; //This conditional is not found.
                }
            }

            //Target has specific character information
            if (thisGroup.targetingConditions.MatchTargetCharInfo)
            {
                //If there's a target
                if (cacheMe.targetMod.currentTarget != null)
                {
                    //And the target doesn't have an identity component
                    if (cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                    {
                        //Check if this target shares the same unit archetype (names)
                        if (cacheMe.targetMod.currentTarget.GetComponent<Identity>().GetCharInfo(thisGroup.targetingConditions.FieldName) != thisGroup.targetingConditions.FieldContent)
                        {
                            //This target is a boss/info special. But it has no parent class. 
                            //This AI conditional must fail. Accept the other AI decisions
                            thisGroup.active = true;
                            // A mismatched field value fails with active true, and a target
                            // without Identity fails with active false. No target passes, and only
                            // a matching value continues below.
                            return false;
                        }
                    }
                    else
                    {
                        thisGroup.active = false;
                        return false; //This target is a boss/name special unit. But it has no parent class, so it does not share the same archetype.
                                      //This AI conditional must fail. Accept the other AI decisions
                    }
                }
                else if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = true;
                    return true; //This conditional is not found.
                }
            }


            //Target in melee or ranged mode
            if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.RangedOnly)
            {
                //Can not attack melee or ranged?
                if (!cacheMe.targetMod.canMeleeAttack && !cacheMe.targetMod.canRangedAttack)
                {
                    thisGroup.active = true;
                    return false; //Can't attack neither. Fail it.
                }
            }

            //Both can be detected ranged and melee
            else if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.Both)
            {
                //If either true, then conditions are false
                if (cacheMe.targetMod.canMeleeAttack || cacheMe.targetMod.canRangedAttack)
                {
                    // In Both mode any available attack passes at once. With no attack possible
                    // the group falls through to the later checks.
                    thisGroup.active = false;
                    return true;
                }
            }

            //Do not check target range
            else if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.DoNotCheck)
            {
                //Check melee off
                if (!cacheMe.targetMod.canMeleeAttack)
                {
                    // DoNotCheck still looks at melee: an agent that cannot melee passes here, and
                    // one that can continues.
                    thisGroup.active = true;
                    return true; //this conditional must pass, accept the other AI decisions
                }
            }

            //Only ranged mode is checked
            if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.RangedOnly)
            {
                //Check ranged off
                if (!cacheMe.targetMod.canRangedAttack)
                {
                    // The first RangedOnly block already returned when neither attack was
                    // possible. This one therefore only fires for an agent that can melee but not
                    // attack at range, and it passes with active false.
                    thisGroup.active = false;
                    return true; //this conditional must pass, accept the other AI decisions
                }
            }

            //if there's no target
            if (thisGroup.targetingConditions.TargetInSight)
            {
                if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = true;
                    return true;
                }
            }

            //there's a target, but the conditional says that there shouldn't be
            if (thisGroup.targetingConditions.TargetNotInSight)
            {
                if (cacheMe.targetMod.currentTarget != null)
                {
                    thisGroup.active = false;
                    return true;
                }
            }

            //Distance to target check less than
            if (thisGroup.targetingConditions.TargetDistLessThan)
            {
                //make sure there is a target
                if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = false;
                    return true; //this conditional must pass, accept the other AI decisions
                }

                //Check Distance
                if (thisGroup.targetingConditions.MaxEnemyDistance < cacheMe.targetMod.distanceToTarget)
                {
                    // The comparison is strict. With MaxEnemyDistance 10, a distance of 12 passes
                    // here while exactly 10 continues to the next checks. No target also passes.
                    thisGroup.active = true;
                    return true; //this conditional must pass, accept the other AI decisions
                }
            }

            //Distance to target check greater than
            if (thisGroup.targetingConditions.TargetDistGreaterThan)
            {
                //make sure there is a target
                if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = false;
                    return false; //this conditional must fail
                }

                //Check Distance
                if (thisGroup.targetingConditions.MinEnemyDistance > cacheMe.targetMod.distanceToTarget)
                {
                    // With MinEnemyDistance 5, a distance of 4.9 fails and exactly 5 continues. No
                    // target fails as well.
                    thisGroup.active = false;
                    return false; //this conditional must fail
                }
            }

            //Distance to target health check
            if (thisGroup.targetingConditions.CheckTargetHealth)
            {
                //if there is a target
                if (cacheMe.targetMod.currentTarget != null && cacheMe.targetMod.currentTarget.GetComponent<Health>() != null)
                {
                    float targetHealth = cacheMe.targetMod.currentTarget.GetComponent<Health>().GetHealth();
                    //check if the health is outside the range
                    if (targetHealth < thisGroup.targetingConditions.MinTargetHealth ||
                        targetHealth > thisGroup.targetingConditions.MaxTargetHealth)
                    {
                        thisGroup.active = true;
                        // Both bounds are inclusive for staying in range. With MinTargetHealth 20
                        // and MaxTargetHealth 80, health of 20 or 80 continues below, while 19.9
                        // or 80.1 passes here. No target, or no Health component, fails.
                        return true; //this conditional must pass, accept the other AI decisions
                    }
                }

                //if not, this conditional must fail
                else
                {
                    thisGroup.active = false;
                    return false;
                }
            }

            //Distance to target weight checker
            if (thisGroup.targetingConditions.CheckTargetWeight)
            {
                //make sure there is a target
                if (cacheMe.targetMod.currentTarget != null && cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                {
                    float targetWeight = cacheMe.targetMod.currentTarget.GetComponent<Identity>().pieceValueWeight;
                    //check if the weight is outside the range
                    if (targetWeight < thisGroup.targetingConditions.MinTargetWeight ||
                        targetWeight > thisGroup.targetingConditions.MaxTargetWeight)
                    {
                        thisGroup.active = true;
                        // Weight outside the inclusive range fails, and a missing target or
                        // Identity fails too. Only a target whose weight lies within the range
                        // continues.
                        return false; //this conditional must fail
                    }
                }

                //if not, this conditional must fail
                else
                {
                    thisGroup.active = false;
                    return false;
                }
            }

            //Check this AI's health
            if (thisGroup.agentConditions.CheckMyHealth)
            {
                //if there's a health mod
                if (cacheMe.healthMod != null)
                {
                    float myHealth = cacheMe.healthMod.GetHealth();

                    //check if the health is outside the range
                    if (myHealth < thisGroup.agentConditions.MinMyHealth ||
                        myHealth > thisGroup.agentConditions.MaxMyHealth)
                    {
                        thisGroup.active = true;
                        // Without a health module this check is skipped rather than failed.
                        return false; //this conditional must fail
                    }
                }
            }

            //Check if AI is alive
            if (thisGroup.agentConditions.CheckIAmDead)
            {
                //if there's no health mod, just return false
                if (cacheMe.healthMod == null)
                {
                    // A missing health module fails. An alive agent passes with active false, and
                    // only a dead agent continues to the later checks.
                    thisGroup.active = false;
                    return false;
                }

                //if there's a health mod
                if (cacheMe.healthMod != null)
                {
                    if (cacheMe.healthMod.alive == true)
                    {
                        thisGroup.active = false;
                        return true; //this conditional must pass, accept the other AI decisions
                    }
                }
            }

            //Check if AI is under attack
            if (thisGroup.agentConditions.CheckImUnderAttack)
            {
                //if there's a health mod
                if (cacheMe.healthMod != null)
                {
                    // A missing health module skips this check. Only a module reporting no damage
                    // fails it.
                    if (cacheMe.healthMod.isTakingDamage == false)
                    {
                        //if not taking damage, this conditional must fail!
                        thisGroup.active = true;
                        return false;
                    }
                }
            }

            //CHECK ON FLAGS
            //if flags were found on this conditional, then check the availability of the flags
            if (thisGroup.flagConditions.checkFlags && thisGroup.flagConditions.checkTheseFlags.Length > 0)
            {
                // Every listed flag is queried even after one is found off, and the group fails
                // unless all of them report on. The array is only read when checkFlags is set, so
                // it must be non-null then.
                bool allFlagsActive = true;
                foreach (string flag in thisGroup.flagConditions.checkTheseFlags)
                {
                    //confirm if the flag exists and it's inactive
                    if (!CheckFlag(flag))
                    {
                        //A flag was unactive
                        allFlagsActive = false;
                    }
                }

                //if flags are different to what the AI condition is expecting, this conditional must fail!
                if (!allFlagsActive)
                {
                    thisGroup.active = true;
                    return false;
                }
            }

            //sometimes, we want the AI flags to be shut off
            if (thisGroup.flagConditions.checkFlagsInactive && thisGroup.flagConditions.checkTheseFlagsInactive.Length > 0)
            {
                //reset the variable
                bool allClearInactive = true;

                //confirm which ones are on and set the variable accordingly. See AIFlags.cs
                foreach (string flag in thisGroup.flagConditions.checkTheseFlagsInactive)
                {
                    //confirm if the flag exists and it's active
                    //then the module should stop halt
                    if (CheckFlag(flag))
                    {
                        //A flag is still active
                        allClearInactive = false;
                    }
                }

                //if any of these flags are still on, give this conditional enough permissions to not be executed and give allowance for other AI decisions
                if (!allClearInactive)
                {
                    // Any listed flag still on passes the group with active false. All flags off
                    // lets it continue.
                    thisGroup.active = false;
                    return true;
                }
            }

            //ALWAYS ON MODES
            //If any of the Global Modes are active, nothing will happen here
            if (thisGroup.flagConditions.checkGlobalFlagsInactive && thisGroup.flagConditions.checkTheseGlobalFlagsInactive.Length > 0)
            {
                //flag to perform double checks and determine what to do next
                bool allGlobalClearInactive = false;

                //confirm which ones are on and set the variable accordingly. See AIFlags.cs
                foreach (string flag in thisGroup.flagConditions.checkTheseGlobalFlagsInactive)
                {
                    //confirm if the flag exists and it's active
                    if (GetGlobalFlag(flag))
                    {
                        //A flag is still active
                        allGlobalClearInactive = true;
                    }
                }

                //if none of these flags are on, give this conditional enough permissions to not be executed and give allowance for other AI decisions
                if (!allGlobalClearInactive)
                {
                    // allGlobalClearInactive becomes true as soon as any global flag is on. When
                    // none is on the group passes with active true, and when any is on it
                    // continues below.
                    thisGroup.active = true;
                    return true;
                }
            }

            //A signal was identified as received
            if (thisGroup.signalConditions.checkSignalReceiver && cacheMe.signalMod != null)
            {
                //does signal match?
                if (thisGroup.signalConditions.thisSignal != cacheMe.signalMod.ReadMessage())
                {
                    // A missing signal module skips the signal comparison instead of failing it.
                    thisGroup.active = true;
                    return false; //this conditional must fail. Don't accept the other AI decisions
                }
            }

            //A signal was not identified as received
            if (thisGroup.signalConditions.checkNoise == CheckNoise.DoNotCheck)
            {
                if (cacheMe.awareMod == null || (cacheMe.awareMod != null && !cacheMe.awareMod.noiseDetected))
                {
                    // With checkNoise set to DoNotCheck, the group fails unless an awareness
                    // module exists and reports noise.
                    thisGroup.active = false;
                    return false; //this conditional must fail. Don't accept the other AI decisions
                }
            }
            else if(thisGroup.signalConditions.checkNoise == CheckNoise.NoNoise)
            {
                if (cacheMe.awareMod == null || (cacheMe.awareMod != null && cacheMe.awareMod.noiseDetected))
                {
                    thisGroup.active = true;
                    // NoNoise passes with active true when there is no awareness module or noise
                    // is heard. Only a module reporting silence continues to the end.
                    return true;
                }
            }
            //If each tick is unavailable though OnceONLY
            if (!thisGroup.CheckEachTick && thisGroup.CheckOnce)
            {
                //Set this instantiate to false. When it returns true, disable it. Run only once.
                if (!thisGroup.DoneFirstChecked())
                {
                    //disable this condition
                    //Placing it here makes it run only again when the group fails. The action group shuts off only AFTER it has passed once.
                    thisGroup.SetFirstChecked(false);
                }
            }

            //Last return
            //Disable action condition as instructed
            if (activeResult)
            {
                DisableConditionGroup(thisGroup.Name);
            }

            //always place at the very last return of this method
            thisGroup.active = true;
            // result is never changed after its declaration. A group that gets through every
            // enabled check returns false here with active true, and only the early returns above
            // can yield true.
            return result;
        }

        /// <summary>
        /// Check if the flag is in the ON state
        /// </summary>
        public bool CheckFlag2(string flagName)
        {
            //locate flag
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i].FlagName == flagName)
                {
                    // The first entry with a matching name wins, so later duplicates are ignored.
                    // flags must be non-null.
                    return flags[i].Active;//return its current state
                }
            }

            Utils.Log2("Logical Condition ", flagName + "OneTick");
            // An unknown flag name is logged and treated as on.
            return true;
        }

        /// <summary>
        /// Runs the same checks as CheckConditions, but many branches return or set active the
        /// other way, and some range and noise modes differ. Changing one method does not change
        /// the other.
        /// </summary>
        bool CheckConditionOnceOnly(AIActions thisGroup)
        {
            bool result = true; //the value returned after all checks are finished

            bool activeResult = true; //disables the condition group after all checks are finished


            //logical checks
            if (!thisGroup.CheckEachTick && thisGroup.CheckOnce)
            {
                // Once-only groups skip DisableConditionGroup at the end of this method. Every
                // other group that reaches the end is disabled by name.
                activeResult = false; //run it again if active only once is marked
            }

            if (!thisGroup.CheckEachTick && !thisGroup.CheckOnce)
            {
                thisGroup.CheckEachTick = true; //set it as this so it doesn't get canceled
            }

            //initial check
            //if the initial action has not been done, do it first and then check again
            if (thisGroup.InitialAction && !thisGroup.DoneFirstChecked())
            {
                // The first pass of an InitialAction group returns true here, the opposite of
                // CheckConditions. Later passes return false at the next branch.
                thisGroup.SetFirstChecked(true);    //run again if false (affects the active condition)
                thisGroup.active = true;
                return true;
            }

            //tell the initial action to restart back when it's YES
            //Tell the other conditional to run its ON/OFF switch
            if (thisGroup.InitialAction && thisGroup.DoneFirstChecked())
            {
                thisGroup.active = true;
                //Inform the other ON/OFF conditional to make it possible to be active

                return false;
            }

            //if there's no target
            if (thisGroup.targetingConditions.IfNoThreatsDetected)
            {
                if (cacheMe.targetMod.currentTarget != null)
                {
                    thisGroup.active = true;
                    return false;
                }
            }

            // awareMod is read without a null test here. Any group with NoiseDetected set
            // therefore needs an awareness module when checked through this method.
            if (thisGroup.targetingConditions.NoiseDetected)
            {
                //if there's no noise, then don't do this action
                if (!cacheMe.awareMod.noiseDetected)
                {
                    thisGroup.active = true;
                    return false;
                }
            }

            //There's a target and Target is specific class?
            if (thisGroup.targetingConditions.MatchTargetClass)
            {
                //If there's a target
                if (cacheMe.targetMod.currentTarget != null)
                {
                    //And the target doesn't have an identity component
                    if (cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                    {
                        //Check if this target shares the same archetype
                        if (cacheMe.targetMod.currentTarget.GetComponent<Identity>().charClass != thisGroup.targetingConditions.TargetClass)
                        {
                            thisGroup.active = true;
                            // Every returning branch of the class check fails in this method. Only
                            // a target whose charClass matches continues.
                            return false; //this target is a call specific. But it has no parent class. 
                        }
                    }
                    else
                    {
                        thisGroup.active = false;
                        return false; //this target is a specific unit. But it has no parent class, so it does not share the same archetype.
                    }
                }
                else if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = true;
                    return false; //This conditional is not found. 
                }
            }

            //Target name is specific
            if (thisGroup.targetingConditions.MatchTargetName)
            {
                //If there's a target
                if (cacheMe.targetMod.currentTarget != null)
                {
                    //And the target doesn't have an identity component
                    if (cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                    {
                        //Check if this target shares the same unit archetype (names)
                        if (cacheMe.targetMod.currentTarget.GetComponent<Identity>().charName != thisGroup.targetingConditions.TargetName)
                        {
                            //This target is a boss/name special. But it has no parent class. 
                            thisGroup.active = false;
                            // A name mismatch, a missing Identity and a missing target all pass
                            // here. Only a matching name continues.
                            return true;
                        }
                    }
                    else
                    {
                        thisGroup.active = true;
                        return true; //This target is a boss/name special unit. But it has no parent class, so it does not share the same archetype.
                    }
                }
                else if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = false;
                    return true; //This conditional is not found.
                }
            }

            //Target has specific character information
            if (thisGroup.targetingConditions.MatchTargetCharInfo)
            {
                //If there's a target
                if (cacheMe.targetMod.currentTarget != null)
                {
                    //And the target doesn't have an identity component
                    if (cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                    {
                        //Check if this target shares the same unit archetype (names)
                        if (cacheMe.targetMod.currentTarget.GetComponent<Identity>().GetCharInfo(thisGroup.targetingConditions.FieldName) != thisGroup.targetingConditions.FieldContent)
                        {
                            //This target is a boss/info special. But it has no parent class. 
                            thisGroup.active = true;
                            // Every returning branch of the char-info check passes. Only a
                            // matching field value continues.
                            return true;
                        }
                    }
                    else
                    {
                        thisGroup.active = false;
                        return true; //This target is a boss/name special unit. But it has no parent class, so it does not share the same archetype.
                    }
                }
                else if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = true;
                    return true; //This conditional is not found.
                }
            }

            //Target in melee or ranged mode
            if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.None)
            {
                //Can not attack melee or ranged?
                if (!cacheMe.targetMod.canMeleeAttack && !cacheMe.targetMod.canRangedAttack)
                {
                    thisGroup.active = true;
                    return false; //Can't attack neither. Fail it.
                }
            }

            //Both can be detected ranged and melee
            if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.None)
            {
                //If either true, then conditions are false
                if (cacheMe.targetMod.canMeleeAttack || cacheMe.targetMod.canRangedAttack)
                {
                    // With TargetRangeMode.None, this block and the one above fail the group
                    // whether or not any attack is possible. Both mode is not tested in this
                    // method and falls through.
                    thisGroup.active = false;
                    return false;
                }
            }

            //Do not check target range
            else if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.DoNotCheck)
            {
                //Check melee off
                if (!cacheMe.targetMod.canMeleeAttack)
                {
                    thisGroup.active = true;
                    // DoNotCheck fails an agent that cannot melee, and RangedOnly below fails one
                    // that cannot attack at range.
                    return false; //this conditional must fail
                }
            }

            //Only ranged mode is checked
            else if (thisGroup.targetingConditions.rangeMode == TargetRangeMode.RangedOnly)
            {
                //Check ranged off
                if (!cacheMe.targetMod.canRangedAttack)
                {
                    thisGroup.active = true;
                    return false; //this conditional must fail
                }
            }

            //if there's no target
            if (thisGroup.targetingConditions.TargetInSight)
            {
                if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = true;
                    return false;
                }
            }

            //there's a target, but the conditional says that there shouldn't be
            if (thisGroup.targetingConditions.TargetNotInSight)
            {
                if (cacheMe.targetMod.currentTarget != null)
                {
                    thisGroup.active = true;
                    // A present target passes with active true here, where CheckConditions uses
                    // active false.
                    return true;
                }
            }

            //Distance to target check less than
            if (thisGroup.targetingConditions.TargetDistLessThan)
            {
                //make sure there is a target
                if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = true;
                    return true; //this conditional must pass, accept the other AI decisions
                }

                //Check Distance
                if (thisGroup.targetingConditions.MaxEnemyDistance < cacheMe.targetMod.distanceToTarget)
                {
                    thisGroup.active = true;
                    // Both distance checks pass in every returning branch of this method. With
                    // MaxEnemyDistance 10, a distance of 12 passes and exactly 10 continues.
                    return true; //this conditional must pass, accept the other AI decisions
                }
            }

            //Distance to target check greater than
            if (thisGroup.targetingConditions.TargetDistGreaterThan)
            {
                //make sure there is a target
                if (cacheMe.targetMod.currentTarget == null)
                {
                    thisGroup.active = false;
                    // No target, or a distance below MinEnemyDistance, passes with active false.
                    return true; //this conditional must pass, accept the other AI decisions
                }

                //Check Distance
                if (thisGroup.targetingConditions.MinEnemyDistance > cacheMe.targetMod.distanceToTarget)
                {
                    thisGroup.active = false;
                    return true; //this conditional must pass, accept the other AI decisions
                }
            }

            //Distance to target health check
            if (thisGroup.targetingConditions.CheckTargetHealth)
            {
                //if there is a target
                if (cacheMe.targetMod.currentTarget != null && cacheMe.targetMod.currentTarget.GetComponent<Health>() != null)
                {
                    float targetHealth = cacheMe.targetMod.currentTarget.GetComponent<Health>().GetHealth();
                    //check if the health is outside the range
                    if (targetHealth < thisGroup.targetingConditions.MinTargetHealth ||
                        targetHealth > thisGroup.targetingConditions.MaxTargetHealth)
                    {
                        thisGroup.active = false;
                        // Out-of-range health fails here. No target or no Health component passes,
                        // the reverse of CheckConditions.
                        return false; //this conditional must fail
                    }
                }

                //if not, this conditional must pass
                else
                {
                    thisGroup.active = true;
                    return true;
                }
            }

            //Distance to target weight checker
            if (thisGroup.targetingConditions.CheckTargetWeight)
            {
                //make sure there is a target
                if (cacheMe.targetMod.currentTarget != null && cacheMe.targetMod.currentTarget.GetComponent<Identity>() != null)
                {
                    float targetWeight = cacheMe.targetMod.currentTarget.GetComponent<Identity>().pieceValueWeight;
                    //check if the weight is outside the range
                    if (targetWeight < thisGroup.targetingConditions.MinTargetWeight ||
                        targetWeight > thisGroup.targetingConditions.MaxTargetWeight)
                    {
                        thisGroup.active = true;
                        // Out-of-range weight passes, and a missing target or Identity fails.
                        return true; //this conditional must pass, accept the other AI decisions
                    }
                }

                //if not, this conditional must fail
                else
                {
                    thisGroup.active = true;
                    return false;
                }
            }

            //Check this AI's health
            if (thisGroup.agentConditions.CheckMyHealth)
            {
                //if there's a health mod
                if (cacheMe.healthMod != null)
                {
                    float myHealth = cacheMe.healthMod.GetHealth();

                    //check if the health is outside the range
                    if (myHealth < thisGroup.agentConditions.MinMyHealth ||
                        myHealth > thisGroup.agentConditions.MaxMyHealth)
                    {
                        thisGroup.active = true;
                        return false; //this conditional must fail
                    }
                }
            }

            //Check if AI is alive
            if (thisGroup.agentConditions.CheckIAmDead)
            {
                //if there's no health mod, just return false
                if (cacheMe.healthMod == null)
                {
                    thisGroup.active = true;
                    // A missing health module fails with active true. An alive agent passes, and
                    // only a dead one continues.
                    return false;
                }

                //if there's a health mod
                if (cacheMe.healthMod != null)
                {
                    if (cacheMe.healthMod.alive == true)
                    {
                        thisGroup.active = true;
                        return true; //this conditional must pass, accept the other AI decisions
                    }
                }
            }

            //Check if AI is under attack
            if (thisGroup.agentConditions.CheckImUnderAttack)
            {
                //if there's a health mod
                if (cacheMe.healthMod != null)
                {
                    if (cacheMe.healthMod.isTakingDamage == false)
                    {
                        //if not taking damage, this conditional must fail!
                        thisGroup.active = true;
                        return false;
                    }
                }
            }

            //CHECK ON FLAGS
            //if flags were found on this conditional, then check the availability of the flags
            if (thisGroup.flagConditions.checkFlags && thisGroup.flagConditions.checkTheseFlags.Length > 0)
            {
                //reset the variable
                bool allClearInactive = false;

                //confirm which ones are on and set the variable accordingly. See AIFlags.cs
                foreach (string flag in thisGroup.flagConditions.checkTheseFlags)
                {
                    //confirm if the flag exists and it's inactive
                    if (!CheckFlag(flag))
                    {
                        //A flag is unactive, then this conditional will pass!
                        allClearInactive = true;
                    }
                }

                //if flags are different to what the AI condition is expecting, this conditional must fail!
                if (!allClearInactive)
                {
                    // allClearInactive becomes true as soon as one listed flag is off. This block
                    // therefore fails only when every listed flag is on.
                    thisGroup.active = true;
                    return false;
                }
            }

            //sometimes, we want the AI flags to be shut off
            if (thisGroup.flagConditions.checkFlagsInactive && thisGroup.flagConditions.checkTheseFlagsInactive.Length > 0)
            {
                //reset the variable
                bool allClearInactive = false;

                //confirm which ones are on and set the variable accordingly. See AIFlags.cs
                foreach (string flag in thisGroup.flagConditions.checkTheseFlagsInactive)
                {
                    //confirm if the flag exists and it's active
                    if (CheckFlag(flag))
                    {
                        //A flag is still active, then this conditional doesn't stop halt
                        allClearInactive = false;
                    }
                }

                //if any of these flags are still on, give this conditional enough permissions to not be executed and give allowance for other AI decisions
                if (!allClearInactive)
                {
                    // allClearInactive starts false and is only ever set to false. Whenever this
                    // block runs it returns true with active false, after calling CheckFlag for
                    // each listed flag.
                    thisGroup.active = false;
                    return true;
                }
            }

            //ALWAYS ON MODES
            //If any of the Global Modes are active, nothing will happen here
            if (thisGroup.flagConditions.checkGlobalFlagsInactive && thisGroup.flagConditions.checkTheseGlobalFlagsInactive.Length > 0)
            {
                //flag to perform double checks and determine what to do next
                bool allGlobalClearInactive = false;

                //confirm which ones are on and set the variable accordingly. See AIFlags.cs
                foreach (string flag in thisGroup.flagConditions.checkTheseGlobalFlagsInactive)
                {
                    //confirm if the flag exists and it's active
                    //then the module should stop halt
                    if (GetGlobalFlag(flag))
                    {
                        //A flag is still active
                        allGlobalClearInactive = false;
                    }
                }

                //if any of these flags are still on, this conditional must fail
                if (!allGlobalClearInactive)
                {
                    // allGlobalClearInactive never becomes true in this loop. Whenever this block
                    // runs it returns false with active true, after querying every global flag.
                    thisGroup.active = true;
                    return false;
                }
            }

            //A signal was identified as received
            if (thisGroup.signalConditions.checkSignalReceiver && cacheMe.signalMod != null)
            {
                //does signal match?
                if (thisGroup.signalConditions.thisSignal != cacheMe.signalMod.ReadMessage())
                {
                    thisGroup.active = true;
                    return false; //this conditional must fail. Don't accept the other AI decisions
                }
            }

            //A signal was not identified as received
            if (thisGroup.signalConditions.checkNoise == CheckNoise.DoNotCheck)
            {
                if (cacheMe.awareMod == null || (cacheMe.awareMod != null && !cacheMe.awareMod.noiseDetected))
                {
                    thisGroup.active = false;
                    return false; //this conditional must fail. Don't accept the other AI decisions
                }
            }
            else if (thisGroup.signalConditions.checkNoise == CheckNoise.NoNoiseDetected)
            {
                if (cacheMe.awareMod == null || (cacheMe.awareMod != null && cacheMe.awareMod.noiseDetected))
                {
                    thisGroup.active = false;
                    // NoNoiseDetected passes with active false when there is no awareness module
                    // or noise is heard.
                    return true;
                }
            }
            //If each tick is unavailable though OnceONLY
            if (!thisGroup.CheckEachTick && thisGroup.CheckOnce)
            {
                //Set this instantiate to false. When it returns true, disable it. Run only once.
                if (!thisGroup.DoneFirstChecked())
                {
                    //disable this condition
                    //Placing it here makes it run only again when the group fails. The action group shuts off only AFTER it has passed once.
                    thisGroup.SetFirstChecked(false);
                }
            }

            //Last return
            //Disable action condition as instructed
            if (activeResult)
            {
                DisableConditionGroup(thisGroup.Name);
            }

            //always place at the very last return of this method
            //return true after all conditions pass
            thisGroup.active = false;
            // result starts true and is never changed. A group that gets through every enabled
            // check returns true here with active false, the reverse of CheckConditions.
            return result;
        }

        /// <summary>
        /// Stops all pending invokes of this brain. Good for stunning or taunting an agent.
        /// </summary>
        void StopEverythingAndLockSelf()
        {
            // With no arguments, Unity's CancelInvoke cancels every pending Invoke and
            // InvokeRepeating on this component. Coroutines started with StartCoroutine keep
            // running.
            CancelInvoke();
        }

        /// <summary>
        /// Disables Action groups of a specific name from outside
        /// </summary>
        public void PerformAction(string actionName)
        {
            bool found = false;
            for (int i = 0; i < aiActions.Count; i++)
            {
                if (aiActions[i].Name == actionName)
                {
                    // The loop does not stop at the first match, so every group sharing this name
                    // is flagged. Nothing here clears DisableThisGroup again.
                    aiActions[i].DisableThisGroup = true;
                    found = true;
                }
            }

            if (!found)
            {
                // Logged only when no group carried the name; otherwise the call changes nothing
                // beyond the flags set above.
                Utils.Log2("ProcessAllNeeds", "Footstep Manager" + actionName + " (Brain mod of ");
            }
        }

        /// <summary>
        /// Check if the flag is in the ON state
        /// </summary>
        public bool CheckZeroFlag(string flagName)
        {
            //locate flag
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i].FlagName == flagName)
                {
                    // The first entry with a matching name wins, so later duplicates are ignored.
                    return flags[i].Active;//return its current state
                }
            }

            Utils.Log2("Logical Condition ", flagName + "" + "( Flag name) is MISSING. Please assign flags in the PreCombat inspector");
            // An unknown flag name is logged and treated as on.
            return true;
        }

        /// <summary>
        /// Check if I can activate group conditions from Always On Modes
        /// </summary>
        public bool CheckAlwaysOnFlag(string flagName)
        {
            //locate flag
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i].FlagName == flagName)
                {
                    // The first entry with a matching name wins, so later duplicates are ignored.
                    return flags[i].Active;//return its current state
                }
            }

            Utils.Log2("Logical Condition ", "AlwaysOnMode" + flagName + "( Flag name) is MISSING. Please assign flags in the PreCombat inspector");
            // An unknown flag name is logged and treated as on, so it cannot block an always-on
            // activation.
            return true;
        }
    }
}

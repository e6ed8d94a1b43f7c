/*
 * Chooses an enemy for an AI agent to attack from the enemies its Awareness component last
 * sighted, and reports whether that enemy is within melee or ranged reach. OnEnable schedules
 * DelayStart two seconds later. DelayStart starts PickTarget repeating at the Awareness update
 * interval and, when any strategy flag name is set, polls CheckStrategyFlags every half second.
 * PickTarget dispatches on targetStrategy to a search method, refreshes currentTargetPoint through
 * UpdateTargetPoint, and then sets canMeleeAttack and canRangedAttack from distance, the enable
 * switches and the fire angle. Other code can steer it through SetCustomTarget,
 * ResetTargetStrategyToOriginal and ResetSettingReleaseTargetOutOfRange, and OnDisable stops the
 * scheduled calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Controllers/Target Controller")]
    [RequireComponent(typeof(PerformanceCache))]
    [RequireComponent(typeof(Awareness))]
    public class TargetController : Base
    {
        /// <summary>
        /// Holds the Awareness and brain references used by every search and every flag check. It
        /// is assigned in Start, so nothing that reads it may run before Start; the two-second
        /// delay in OnEnable allows for this.
        /// </summary>
        private PerformanceCache performanceCache;

        /// <summary>
        /// CenterPosition uses the target's transform position. EdgePosition raycasts toward the
        /// target and uses the surface hit point, which also shortens distanceToTarget.
        /// </summary>
        [Header("How to pick target's position? (Center Pos use less CPU)")]
        public TargetController.TargetPositionMode targetPositionMode;

        /// <summary>
        /// Can change at runtime through CheckStrategyFlags and SetCustomTarget. PickTarget also
        /// changes it, falling back from a missing or dead custom object to TargetNearest.
        /// </summary>
        [Header("Pick Initial Targeting Strategy")]
        public TargetStrategy targetStrategy;

        /// <summary>
        /// Strategy that ResetTargetStrategyToOriginal returns to. Start sets it from the inspector
        /// value, and SetCustomTarget overwrites it with whatever strategy was active before the
        /// switch to the custom object.
        /// </summary>
        private TargetStrategy originalTargetStrategy;

        /// <summary>
        /// When false, PickTarget forces canRangedAttack off regardless of distance.
        /// </summary>
        [Header("Range to activate ranged attacks")]
        public bool enableRangedCombat;

        [Header("Melee attacks enabled?")]
        public bool enableMeleeCombat;

        /// <summary>
        /// Read only by the TargetCustomObject strategy. SetCustomTarget writes it and switches the
        /// strategy.
        /// </summary>
        [Header("If Target Custom Object")]
        public GameObject targetThisObject;

        /// <summary>
        /// Maps brain flag names to strategies. When every name is empty, no flag polling is
        /// scheduled.
        /// </summary>
        [Header("Activate strategy on flag active? (or leave blank)")]
        public TargetController.ActivateStrategyOnFlag activateStrategyOnFlag;

        /// <summary>
        /// When true, DelayStart never schedules PickTarget, so currentTarget and the attack
        /// booleans are left to other code.
        /// </summary>
        [Header("Replace this component entirely? (Must fill in currentTarget)")]
        public bool useCustomTargetCode;

        /// <summary>
        /// Written by PickTarget. It is null when no live enemy fits the strategy.
        /// </summary>
        [Header("RUNTIME DEBUG USE ONLY")]
        public GameObject currentTarget;

        /// <summary>
        /// Point used for the distance check. It keeps its last value when the target becomes null.
        /// </summary>
        public Vector3 currentTargetPoint;

        [HideInInspector]
        public bool targetFound;

        /// <summary>
        /// After PickTarget, at most one of canRangedAttack and canMeleeAttack is true, and melee
        /// takes precedence.
        /// </summary>
        [HideInInspector]
        public bool canRangedAttack;

        [HideInInspector]
        public bool canMeleeAttack;

        /// <summary>
        /// Recomputed only while a live target exists, so it keeps its last value after the target
        /// is lost.
        /// </summary>
        public float distanceToTarget;

        /// <summary>
        /// Inspector value of releaseTargetWhenOutOfRange, captured in DelayStart. It holds false
        /// until DelayStart runs.
        /// </summary>
        private bool originalReleaseTargetWhenOutOfRange;

        /// <summary>
        /// Picks the live sighted enemy with the highest Identity.pieceValueWeight when direction
        /// is 1, or the lowest when it is -1. Enemies without Identity are ignored, and any other
        /// direction returns null. Strict comparisons keep the first of several equal weights.
        /// </summary>
        private GameObject FindTargetByWeight(int direction)
        {
            GameObject bestTarget = null;
            GameObject result;
            if (this.performanceCache.awareMod.lastSightedEnemyList.Count == 0)
            {
                result = null;
            }
            else
            {
                // The starting bound also acts as a cutoff: with direction 1 only weights above -5
                // can win, and with -1 only weights below 5. For weights 3, 7 and -2, the
                // most-weight search returns the 7 and the least-weight search returns the -2.
                float bestWeight = 0f;
                if (direction == 1)
                {
                    bestWeight = -5f;
                }
                else
                {
                    if (direction == -1)
                    {
                        bestWeight = 5f;
                    }
                }
                // Enumerates the Awareness list in place, so the list must not change while this
                // loop runs.
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        // Destroyed or null entries in the sighted list are skipped.
                        if (enemy != null)
                        {
                            // Enemies that have a Health component and are not alive are excluded.
                            // Enemies without Health count as alive.
                            if (enemy.GetComponent<Health>() != null)
                            {
                                if (!enemy.GetComponent<Health>().alive)
                                {
                                    continue;
                                }
                            }
                            Identity identity = enemy.GetComponent<Identity>();
                            if (identity != null)
                            {
                                if (direction == 1)
                                {
                                    if (identity.pieceValueWeight > bestWeight)
                                    {
                                        bestTarget = enemy;
                                        bestWeight = identity.pieceValueWeight;
                                    }
                                }
                                else
                                {
                                    if (direction == -1 && identity.pieceValueWeight < bestWeight)
                                    {
                                        bestTarget = enemy;
                                        bestWeight = identity.pieceValueWeight;
                                    }
                                }
                            }
                        }
                    }
                }
                result = bestTarget;
            }
            return result;
        }

        /// <summary>
        /// Editor display of the melee and shoot ranges around the agent, drawn while the object is
        /// selected. A zero range or a disabled combat mode draws nothing.
        /// </summary>
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = this.editorColor;
            if (this.enableMeleeCombat && this.meleeRange != 0f)
            {
                Gizmos.DrawWireSphere(base.transform.position, this.meleeRange);
            }
            if (this.enableRangedCombat && this.shootRange != 0f)
            {
                Gizmos.DrawWireSphere(base.transform.position, this.shootRange);
            }
        }

        /// <summary>
        /// Caches the sibling PerformanceCache, which RequireComponent guarantees, and remembers
        /// the inspector strategy for later resets.
        /// </summary>
        private void Start()
        {
            this.performanceCache = base.GetComponent<PerformanceCache>();
            this.originalTargetStrategy = this.targetStrategy;
        }

        /// <summary>
        /// Colour of the range spheres drawn in OnDrawGizmosSelected.
        /// </summary>
        public Color editorColor = Color.red;

        /// <summary>
        /// When true, PickTarget reruns the strategy on every tick, so the target can switch. When
        /// false, the current target is kept until it dies or is destroyed, and a new one is
        /// searched for only while none is held.
        /// </summary>
        [Header("Release Target When Outside Ranges?")]
        public bool releaseTargetWhenOutOfRange = true;

        [Range(0f, 200f)]
        public float shootRange = 30f;

        /// <summary>
        /// Compared against Vector3.Angle, which never exceeds 180, so the default of 180 or any
        /// larger value accepts targets in every direction. A value of 45 accepts targets within 45
        /// degrees either side of forward.
        /// </summary>
        [Header("Angle to activate ranged attacks")]
        [Range(0f, 360f)]
        public float fireAngle = 180f;

        [Header("Range to activate melee attacks?")]
        [Range(0f, 20f)]
        public float meleeRange = 2f;

        /// <summary>
        /// Matched exactly against Identity.charClass by the TargetClass strategy.
        /// </summary>
        [Header("If Target By Class Only")]
        public string targetThisClass = "";

        public string myPickTargetFunctionName = "";

        /// <summary>
        /// Restores releaseTargetWhenOutOfRange to the value captured in DelayStart, undoing
        /// changes made at runtime.
        /// </summary>
        public void ResetSettingReleaseTargetOutOfRange()
        {
            this.releaseTargetWhenOutOfRange = this.originalReleaseTargetWhenOutOfRange;
        }

        /// <summary>
        /// Picks the live sighted enemy with the most absolute health for direction 1, or the least
        /// for -1; enemies without Health are ignored. The least search also skips health at or
        /// below zero, so for health 40, 0 and 15 it returns the 15, while the most search returns
        /// the 40.
        /// </summary>
        private GameObject FindTargetByHealth(int direction)
        {
            GameObject bestTarget = null;
            GameObject result;
            if (this.performanceCache.awareMod.lastSightedEnemyList.Count == 0)
            {
                result = null;
            }
            else
            {
                // Infinite starting bounds let any health value win the first comparison.
                float bestHealth = 0f;
                if (direction == 1)
                {
                    bestHealth = float.NegativeInfinity;
                }
                else
                {
                    if (direction == -1)
                    {
                        bestHealth = float.PositiveInfinity;
                    }
                }
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        if (enemy != null)
                        {
                            if (enemy.GetComponent<Health>() != null)
                            {
                                if (!enemy.GetComponent<Health>().alive)
                                {
                                    continue;
                                }
                            }
                            // Fetched again because the alive check above only filters out dead
                            // enemies. Enemies lacking Health pass that check and are dropped
                            // here.
                            Health enemyHealth = enemy.GetComponent<Health>();
                            if (enemyHealth != null)
                            {
                                if (direction == 1)
                                {
                                    if (enemyHealth.health > bestHealth)
                                    {
                                        bestTarget = enemy;
                                        bestHealth = enemyHealth.health;
                                    }
                                }
                                else
                                {
                                    if (direction == -1 && enemyHealth.health > 0f && enemyHealth.health < bestHealth)
                                    {
                                        bestTarget = enemy;
                                        bestHealth = enemyHealth.health;
                                    }
                                }
                            }
                        }
                    }
                }
                result = bestTarget;
            }
            return result;
        }

        /// <summary>
        /// Returns the live sighted enemy closest to the agent's cached transform by straight-line
        /// distance. Enemies need no Health or Identity, and ties keep the earlier list entry.
        /// </summary>
        private GameObject FindNearestTarget()
        {
            GameObject nearestTarget = null;
            GameObject result;
            if (this.performanceCache.awareMod.lastSightedEnemyList.Count == 0)
            {
                result = null;
            }
            else
            {
                float nearestDistance = float.PositiveInfinity;
                float distance = 0f;
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        if (enemy != null)
                        {
                            if (enemy.GetComponent<Health>() != null)
                            {
                                if (!enemy.GetComponent<Health>().alive)
                                {
                                    continue;
                                }
                            }
                            distance = Vector3.Distance(this.performanceCache.transform_cache.position, enemy.transform.position);
                            if (distance < nearestDistance)
                            {
                                nearestTarget = enemy;
                                nearestDistance = distance;
                            }
                        }
                    }
                }
                result = nearestTarget;
            }
            return result;
        }

        /// <summary>
        /// Switches targetStrategy to the first active flag in a fixed order: nearest, class, most
        /// weight, least weight, most health, least health, most injured, least injured, custom
        /// object. If no flag is active, the strategy is left as it is rather than restored.
        /// </summary>
        private void CheckStrategyFlags()
        {
            if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetNearest))
            {
                this.targetStrategy = TargetStrategy.TargetNearest;
            }
            else
            {
                if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetClass))
                {
                    this.targetStrategy = TargetStrategy.TargetClass;
                }
                else
                {
                    if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetMostWeight))
                    {
                        this.targetStrategy = TargetStrategy.TargetMostWeight;
                    }
                    else
                    {
                        if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetLeastWeight))
                        {
                            this.targetStrategy = TargetStrategy.TargetLeastWeight;
                        }
                        else
                        {
                            if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetMostHealth))
                            {
                                this.targetStrategy = TargetStrategy.TargetMostHealth;
                            }
                            else
                            {
                                if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetLeastHealth))
                                {
                                    this.targetStrategy = TargetStrategy.TargetLeastHealth;
                                }
                                else
                                {
                                    if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetMostInjured))
                                    {
                                        this.targetStrategy = TargetStrategy.TargetMostInjured;
                                    }
                                    else
                                    {
                                        if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetLeastInjured))
                                        {
                                            this.targetStrategy = TargetStrategy.TargetLeastInjured;
                                        }
                                        else
                                        {
                                            if (this.IsFlagActive(this.activateStrategyOnFlag.flagTargetCustomObject))
                                            {
                                                this.targetStrategy = TargetStrategy.TargetCustomObject;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like FindTargetByHealth but compares Health.GetHealthPercentage, so enemies with
        /// different maximum health are ranked against their own maximum. PickTarget calls it with
        /// -1 for TargetMostInjured and with 1 for TargetLeastInjured.
        /// </summary>
        private GameObject FindTargetByHealthPercentage(int direction)
        {
            GameObject bestTarget = null;
            GameObject result;
            if (this.performanceCache.awareMod.lastSightedEnemyList.Count == 0)
            {
                result = null;
            }
            else
            {
                float bestPercentage = 0f;
                if (direction == 1)
                {
                    bestPercentage = float.NegativeInfinity;
                }
                else
                {
                    if (direction == -1)
                    {
                        bestPercentage = float.PositiveInfinity;
                    }
                }
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        if (enemy != null)
                        {
                            if (enemy.GetComponent<Health>() != null)
                            {
                                if (!enemy.GetComponent<Health>().alive)
                                {
                                    continue;
                                }
                            }
                            Health enemyHealth = enemy.GetComponent<Health>();
                            if (enemyHealth != null)
                            {
                                if (direction == 1)
                                {
                                    if (enemyHealth.GetHealthPercentage() > bestPercentage)
                                    {
                                        bestTarget = enemy;
                                        bestPercentage = enemyHealth.GetHealthPercentage();
                                    }
                                }
                                else
                                {
                                    // Zero percentage is excluded from the lowest search, so for
                                    // 50, 0 and 20 percent it picks the enemy at 20 percent.
                                    if (direction == -1 && enemyHealth.GetHealthPercentage() > 0f && enemyHealth.GetHealthPercentage() < bestPercentage)
                                    {
                                        bestTarget = enemy;
                                        bestPercentage = enemyHealth.GetHealthPercentage();
                                    }
                                }
                            }
                        }
                    }
                }
                result = bestTarget;
            }
            return result;
        }

        /// <summary>
        /// Measures the unsigned angle between the agent's forward and the direction to the
        /// target's transform position, not to currentTargetPoint. Height difference counts toward
        /// the angle.
        /// </summary>
        private bool IsWithinFireAngle(Transform target)
        {
            Vector3 from = target.position - this.performanceCache.transform_cache.position;
            float angle = Vector3.Angle(from, this.performanceCache.transform_cache.forward);
            return angle <= this.fireAngle;
        }

        /// <summary>
        /// Stops the repeating PickTarget and CheckStrategyFlags calls and any pending DelayStart.
        /// OnEnable schedules DelayStart again when the component is re-enabled.
        /// </summary>
        private void OnDisable()
        {
            base.CancelInvoke();
        }

        /// <summary>
        /// Switches to targeting the given object. The previous strategy is saved only when not
        /// already in custom mode, so repeated calls keep the strategy that was active before
        /// custom mode for ResetTargetStrategyToOriginal.
        /// </summary>
        public void SetCustomTarget(GameObject target)
        {
            this.targetThisObject = target;
            if (this.targetStrategy != TargetStrategy.TargetCustomObject)
            {
                this.originalTargetStrategy = this.targetStrategy;
            }
            this.targetStrategy = TargetStrategy.TargetCustomObject;
        }

        /// <summary>
        /// Returns the nearest live sighted enemy whose Identity.charClass equals className.
        /// Squared distances give the same order as distances, without a square root.
        /// </summary>
        private GameObject FindNearestTargetOfClass(string className)
        {
            GameObject nearestTarget = null;
            GameObject result;
            if (this.performanceCache.awareMod.lastSightedEnemyList.Count == 0)
            {
                result = null;
            }
            else
            {
                float nearestSqrDistance = float.PositiveInfinity;
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        if (!(enemy != null))
                        {
                            continue;
                        }
                        if (enemy.GetComponent<Health>() != null)
                        {
                            if (!enemy.GetComponent<Health>().alive)
                            {
                                continue;
                            }
                        }
                        Identity identity = enemy.GetComponent<Identity>();
                        if (identity != null && identity.charClass == className)
                        {
                            float sqrMagnitude = (this.performanceCache.transform_cache.position - enemy.transform.position).sqrMagnitude;
                            if (sqrMagnitude < nearestSqrDistance)
                            {
                                nearestTarget = enemy;
                                nearestSqrDistance = sqrMagnitude;
                            }
                        }
                    }
                }
                result = nearestTarget;
            }
            return result;
        }

        /// <summary>
        /// Returns the object unless it is null, destroyed, or has a Health that is not alive.
        /// Objects without Health pass.
        /// </summary>
        private GameObject ValidateCustomTarget(GameObject target)
        {
            GameObject result;
            if (target == null)
            {
                result = null;
            }
            else
            {
                if (target.GetComponent<Health>() != null && !target.GetComponent<Health>().alive)
                {
                    result = null;
                }
                else
                {
                    result = target;
                }
            }
            return result;
        }

        /// <summary>
        /// Runs on the Awareness update interval once DelayStart has started it. It is public, so
        /// it can also be called directly.
        /// </summary>
        public void PickTarget()
        {
            // True in release mode or when no target is held, so sticky mode skips the search
            // while it still has a target.
            if (this.releaseTargetWhenOutOfRange || (!this.releaseTargetWhenOutOfRange && this.currentTarget == null))
            {
                switch (this.targetStrategy)
                {
                    // Each search case recomputes the point at once, so the range checks below use
                    // the new target's position.
                    case TargetStrategy.TargetNearest:
                        this.currentTarget = this.FindNearestTarget();
                        this.UpdateTargetPoint();
                        break;
                    case TargetStrategy.TargetClass:
                        this.currentTarget = this.FindNearestTargetOfClass(this.targetThisClass);
                        this.UpdateTargetPoint();
                        break;
                    case TargetStrategy.TargetMostWeight:
                        this.currentTarget = this.FindTargetByWeight(1);
                        this.UpdateTargetPoint();
                        break;
                    case TargetStrategy.TargetLeastWeight:
                        this.currentTarget = this.FindTargetByWeight(-1);
                        this.UpdateTargetPoint();
                        break;
                    case TargetStrategy.TargetMostHealth:
                        this.currentTarget = this.FindTargetByHealth(1);
                        this.UpdateTargetPoint();
                        break;
                    case TargetStrategy.TargetLeastHealth:
                        this.currentTarget = this.FindTargetByHealth(-1);
                        this.UpdateTargetPoint();
                        break;
                    case TargetStrategy.TargetMostInjured:
                        this.currentTarget = this.FindTargetByHealthPercentage(-1);
                        this.UpdateTargetPoint();
                        break;
                    case TargetStrategy.TargetLeastInjured:
                        this.currentTarget = this.FindTargetByHealthPercentage(1);
                        this.UpdateTargetPoint();
                        break;
                    // A missing or dead custom object leaves currentTarget null for this tick and
                    // switches the strategy to TargetNearest, which takes effect on the next call.
                    case TargetStrategy.TargetCustomObject:
                        this.currentTarget = this.ValidateCustomTarget(this.targetThisObject);
                        if (this.currentTarget == null)
                        {
                            this.targetStrategy = TargetStrategy.TargetNearest;
                        }
                        this.UpdateTargetPoint();
                        break;
                    // Unknown strategy values clear the target without touching
                    // currentTargetPoint.
                    default:
                        this.currentTarget = null;
                        break;
                }
            }
            // In sticky mode the search above was skipped, so a held target is dropped here once
            // it dies and otherwise has its point refreshed.
            if (!this.releaseTargetWhenOutOfRange && this.currentTarget != null)
            {
                if (this.currentTarget.GetComponent<Health>() != null && !this.currentTarget.GetComponent<Health>().alive)
                {
                    this.currentTarget = null;
                }
                this.UpdateTargetPoint();
            }
            if (!(this.currentTarget != null))
            {
                this.canRangedAttack = false;
                this.canMeleeAttack = false;
            }
            else
            {
                // A target that is not alive turns off both attacks but stays in currentTarget.
                if (this.currentTarget.GetComponent<Health>() != null && !this.currentTarget.GetComponent<Health>().alive)
                {
                    this.canRangedAttack = false;
                    this.canMeleeAttack = false;
                }
                else
                {
                    // With meleeRange 2, shootRange 30, both modes enabled and the target inside
                    // the fire angle: at 1.5 melee is chosen, at 12 ranged, and at 35 neither.
                    // Melee is tested first, so inside both ranges only melee is true.
                    this.distanceToTarget = Vector3.Distance(this.performanceCache.transform_cache.position, this.currentTargetPoint);
                    if (this.distanceToTarget <= this.meleeRange && this.enableMeleeCombat && this.IsWithinFireAngle(this.currentTarget.transform))
                    {
                        this.canMeleeAttack = true;
                        this.canRangedAttack = false;
                    }
                    else
                    {
                        if (this.distanceToTarget <= this.shootRange && this.enableRangedCombat && this.IsWithinFireAngle(this.currentTarget.transform))
                        {
                            this.canRangedAttack = true;
                            this.canMeleeAttack = false;
                        }
                        else
                        {
                            this.canRangedAttack = false;
                            this.canMeleeAttack = false;
                        }
                    }
                }
            }
            // Final overrides keep a disabled mode reported as false whatever the branches above
            // set.
            if (!this.enableRangedCombat)
            {
                this.canRangedAttack = false;
            }
            if (!this.enableMeleeCombat)
            {
                this.canMeleeAttack = false;
            }
        }

        /// <summary>
        /// Delays setup by two seconds. Unity calls OnEnable before Start, and the delay lets Start
        /// assign performanceCache before DelayStart reads it.
        /// </summary>
        private void OnEnable()
        {
            base.Invoke("DelayStart", 2f);
        }

        /// <summary>
        /// Leaves currentTargetPoint unchanged when there is no target.
        /// </summary>
        private void UpdateTargetPoint()
        {
            if (this.currentTarget != null)
            {
                if (this.targetPositionMode == TargetController.TargetPositionMode.EdgePosition)
                {
                    // Casts from the Awareness scanner point toward the target centre up to ten
                    // times. Whenever something other than the target is hit, the next cast starts
                    // from that object's transform position, still aimed at the target centre.
                    Vector3 rayOrigin = this.performanceCache.awareMod.scannerPosition.position;
                    Vector3 targetPosition = this.currentTarget.transform.position;
                    RaycastHit raycastHit;
                    bool targetHit = false;
                    for (int i = 0; i < 10; i++)
                    {
                        Vector3 direction = targetPosition - rayOrigin;
                        // Draws each cast in the Scene view for three seconds.
                        Debug.DrawRay(rayOrigin, direction, Color.green, 3f);
                        // A cast that hits nothing does not move the origin, so the remaining
                        // casts repeat it.
                        if (Physics.Raycast(rayOrigin, direction, out raycastHit))
                        {
                            if (raycastHit.transform == this.currentTarget.transform)
                            {
                                this.currentTargetPoint = raycastHit.point;
                                targetHit = true;
                                break;
                            }
                            rayOrigin = raycastHit.transform.position;
                        }
                    }
                    // If no cast reached the target's own collider within ten tries, the point
                    // falls back to the target's centre.
                    if (!targetHit)
                    {
                        this.currentTargetPoint = this.currentTarget.transform.position;
                    }
                }
                else
                {
                    if (this.targetPositionMode == TargetController.TargetPositionMode.CenterPosition)
                    {
                        this.currentTargetPoint = this.currentTarget.transform.position;
                    }
                }
            }
        }

        /// <summary>
        /// Starts targeting unless useCustomTargetCode is set, with PickTarget repeating at
        /// Awareness.updateTime after an initial delay of the same length. The release setting is
        /// captured here, so ResetSettingReleaseTargetOutOfRange later restores this value.
        /// </summary>
        public void DelayStart()
        {
            if (!this.useCustomTargetCode)
            {
                if (this.performanceCache.awareMod != null)
                {
                    base.InvokeRepeating("PickTarget", this.performanceCache.awareMod.updateTime, this.performanceCache.awareMod.updateTime);
                }
                else
                {
                    // Without Awareness no periodic targeting starts, though the flag polling
                    // below can still be scheduled.
                    Utils.LogWarning("Target Controller", "Your AI needs an 'AWARENESS' component! :: " + base.gameObject.name);
                }
            }
            this.originalReleaseTargetWhenOutOfRange = this.releaseTargetWhenOutOfRange;
            if (!this.activateStrategyOnFlag.AllBlank())
            {
                base.InvokeRepeating("CheckStrategyFlags", 0.5f, 0.5f);
            }
        }

        /// <summary>
        /// Undoes SetCustomTarget or flag-driven changes by restoring the saved strategy.
        /// </summary>
        public void ResetTargetStrategyToOriginal()
        {
            this.targetStrategy = this.originalTargetStrategy;
        }

        /// <summary>
        /// Empty names are never active, so blank slots in ActivateStrategyOnFlag are skipped
        /// without querying the brain.
        /// </summary>
        private bool IsFlagActive(string flagName)
        {
            return flagName != "" && this.performanceCache.brain.GetFlag(flagName);
        }

        /// <summary>
        /// Inspector block of brain flag names, one per strategy. CheckStrategyFlags tests them in
        /// the order of its own chain, which matches the declaration order.
        /// </summary>
        [System.Serializable]
        public struct ActivateStrategyOnFlag
        {
            /// <summary>
            /// Sets every name to empty, so AllBlank returns true.
            /// </summary>
            public ActivateStrategyOnFlag(string label)
            {
                this.flagTargetNearest = "";
                this.flagTargetClass = "";
                this.flagTargetMostWeight = "";
                this.flagTargetLeastWeight = "";
                this.flagTargetMostHealth = "";
                this.flagTargetLeastHealth = "";
                this.flagTargetMostInjured = "";
                this.flagTargetLeastInjured = "";
                this.flagTargetCustomObject = "";
            }

            /// <summary>
            /// True when no flag name is set. DelayStart then skips scheduling CheckStrategyFlags.
            /// </summary>
            public bool AllBlank()
            {
                return this.flagTargetNearest == "" && this.flagTargetClass == "" && this.flagTargetMostWeight == "" && this.flagTargetLeastWeight == "" && this.flagTargetMostHealth == "" && this.flagTargetLeastHealth == "" && this.flagTargetMostInjured == "" && this.flagTargetLeastInjured == "" && this.flagTargetCustomObject == "";
            }

            public string flagTargetNearest;

            public string flagTargetClass;

            public string flagTargetMostWeight;

            public string flagTargetLeastWeight;

            public string flagTargetMostHealth;

            public string flagTargetLeastHealth;

            public string flagTargetMostInjured;

            public string flagTargetLeastInjured;

            public string flagTargetCustomObject;
        }

        /// <summary>
        /// Selects how UpdateTargetPoint derives currentTargetPoint.
        /// </summary>
        public enum TargetPositionMode
        {
            CenterPosition,
            EdgePosition
        }
    }
}

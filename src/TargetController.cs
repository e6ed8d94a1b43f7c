using System.Collections.Generic;
using UnityEngine;

namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Controllers/Target Controller")]
    [RequireComponent(typeof(PerformanceCache))]
    [RequireComponent(typeof(Awareness))]
    public class TargetController : Base
    {
        private PerformanceCache performanceCache;

        [Header("How to pick target's position? (Center Pos use less CPU)")]
        public TargetController.TargetPositionMode targetPositionMode;

        [Header("Pick Initial Targeting Strategy")]
        public TargetStrategy targetStrategy;

        private TargetStrategy originalTargetStrategy;

        [Header("Range to activate ranged attacks")]
        public bool enableRangedCombat;

        [Header("Melee attacks enabled?")]
        public bool enableMeleeCombat;

        [Header("If Target Custom Object")]
        public GameObject targetThisObject;

        [Header("Activate strategy on flag active? (or leave blank)")]
        public TargetController.ActivateStrategyOnFlag activateStrategyOnFlag;

        [Header("Replace this component entirely? (Must fill in currentTarget)")]
        public bool useCustomTargetCode;

        [Header("RUNTIME DEBUG USE ONLY")]
        public GameObject currentTarget;

        public Vector3 currentTargetPoint;

        [HideInInspector]
        public bool targetFound;

        [HideInInspector]
        public bool canRangedAttack;

        [HideInInspector]
        public bool canMeleeAttack;

        public float distanceToTarget;

        private bool originalReleaseTargetWhenOutOfRange;

        private GameObject FindTargetByWeight(int direction)
        {
            GameObject bestTarget = null;
            bool flag = this.performanceCache.awareMod.lastSightedEnemyList.Count == 0;
            GameObject result;
            if (flag)
            {
                result = null;
            }
            else
            {
                float bestWeight = 0f;
                bool flag2 = direction == 1;
                if (flag2)
                {
                    bestWeight = -5f;
                }
                else
                {
                    bool flag3 = direction == -1;
                    if (flag3)
                    {
                        bestWeight = 5f;
                    }
                }
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        bool flag4 = enemy != null;
                        if (flag4)
                        {
                            bool flag5 = enemy.GetComponent<Health>() != null;
                            if (flag5)
                            {
                                bool flag6 = !enemy.GetComponent<Health>().alive;
                                if (flag6)
                                {
                                    continue;
                                }
                            }
                            Identity identity = enemy.GetComponent<Identity>();
                            bool flag7 = identity != null;
                            if (flag7)
                            {
                                bool flag8 = direction == 1;
                                if (flag8)
                                {
                                    bool flag9 = identity.pieceValueWeight > bestWeight;
                                    if (flag9)
                                    {
                                        bestTarget = enemy;
                                        bestWeight = identity.pieceValueWeight;
                                    }
                                }
                                else
                                {
                                    bool flag10 = direction == -1 && identity.pieceValueWeight < bestWeight;
                                    if (flag10)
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

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = this.editorColor;
            bool flag = this.enableMeleeCombat && this.meleeRange != 0f;
            if (flag)
            {
                Gizmos.DrawWireSphere(base.transform.position, this.meleeRange);
            }
            bool flag2 = this.enableRangedCombat && this.shootRange != 0f;
            if (flag2)
            {
                Gizmos.DrawWireSphere(base.transform.position, this.shootRange);
            }
        }

        private void Start()
        {
            this.performanceCache = base.GetComponent<PerformanceCache>();
            this.originalTargetStrategy = this.targetStrategy;
        }

        public Color editorColor = Color.red;

        [Header("Release Target When Outside Ranges?")]
        public bool releaseTargetWhenOutOfRange = true;

        [Range(0f, 200f)]
        public float shootRange = 30f;

        [Header("Angle to activate ranged attacks")]
        [Range(0f, 360f)]
        public float fireAngle = 180f;

        [Header("Range to activate melee attacks?")]
        [Range(0f, 20f)]
        public float meleeRange = 2f;

        [Header("If Target By Class Only")]
        public string targetThisClass = "";

        public string myPickTargetFunctionName = "";

        public void ResetSettingReleaseTargetOutOfRange()
        {
            this.releaseTargetWhenOutOfRange = this.originalReleaseTargetWhenOutOfRange;
        }

        private GameObject FindTargetByHealth(int direction)
        {
            GameObject bestTarget = null;
            bool flag = this.performanceCache.awareMod.lastSightedEnemyList.Count == 0;
            GameObject result;
            if (flag)
            {
                result = null;
            }
            else
            {
                float bestHealth = 0f;
                bool flag2 = direction == 1;
                if (flag2)
                {
                    bestHealth = float.NegativeInfinity;
                }
                else
                {
                    bool flag3 = direction == -1;
                    if (flag3)
                    {
                        bestHealth = float.PositiveInfinity;
                    }
                }
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        bool flag4 = enemy != null;
                        if (flag4)
                        {
                            bool flag5 = enemy.GetComponent<Health>() != null;
                            if (flag5)
                            {
                                bool flag6 = !enemy.GetComponent<Health>().alive;
                                if (flag6)
                                {
                                    continue;
                                }
                            }
                            Health enemyHealth = enemy.GetComponent<Health>();
                            bool flag7 = enemyHealth != null;
                            if (flag7)
                            {
                                bool flag8 = direction == 1;
                                if (flag8)
                                {
                                    bool flag9 = enemyHealth.health > bestHealth;
                                    if (flag9)
                                    {
                                        bestTarget = enemy;
                                        bestHealth = enemyHealth.health;
                                    }
                                }
                                else
                                {
                                    bool flag10 = direction == -1 && enemyHealth.health > 0f && enemyHealth.health < bestHealth;
                                    if (flag10)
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

        private GameObject FindNearestTarget()
        {
            GameObject nearestTarget = null;
            bool flag = this.performanceCache.awareMod.lastSightedEnemyList.Count == 0;
            GameObject result;
            if (flag)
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
                        bool flag2 = enemy != null;
                        if (flag2)
                        {
                            bool flag3 = enemy.GetComponent<Health>() != null;
                            if (flag3)
                            {
                                bool flag4 = !enemy.GetComponent<Health>().alive;
                                if (flag4)
                                {
                                    continue;
                                }
                            }
                            distance = Vector3.Distance(this.performanceCache.transform_cache.position, enemy.transform.position);
                            bool flag5 = distance < nearestDistance;
                            if (flag5)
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

        private void CIMHCEJDAFE()
        {
            bool flag = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetNearest);
            if (flag)
            {
                this.targetStrategy = TargetStrategy.TargetNearest;
            }
            else
            {
                bool flag2 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetClass);
                if (flag2)
                {
                    this.targetStrategy = TargetStrategy.TargetClass;
                }
                else
                {
                    bool flag3 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetMostWeight);
                    if (flag3)
                    {
                        this.targetStrategy = TargetStrategy.TargetMostWeight;
                    }
                    else
                    {
                        bool flag4 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetLeastWeight);
                        if (flag4)
                        {
                            this.targetStrategy = TargetStrategy.TargetLeastWeight;
                        }
                        else
                        {
                            bool flag5 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetMostHealth);
                            if (flag5)
                            {
                                this.targetStrategy = TargetStrategy.TargetMostHealth;
                            }
                            else
                            {
                                bool flag6 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetLeastHealth);
                                if (flag6)
                                {
                                    this.targetStrategy = TargetStrategy.TargetLeastHealth;
                                }
                                else
                                {
                                    bool flag7 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetMostInjured);
                                    if (flag7)
                                    {
                                        this.targetStrategy = TargetStrategy.TargetMostInjured;
                                    }
                                    else
                                    {
                                        bool flag8 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetLeastInjured);
                                        if (flag8)
                                        {
                                            this.targetStrategy = TargetStrategy.TargetLeastInjured;
                                        }
                                        else
                                        {
                                            bool flag9 = this.IsFlagActive(this.activateStrategyOnFlag.flagTargetCustomObject);
                                            if (flag9)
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

        private GameObject FindTargetByHealthPercentage(int direction)
        {
            GameObject bestTarget = null;
            bool flag = this.performanceCache.awareMod.lastSightedEnemyList.Count == 0;
            GameObject result;
            if (flag)
            {
                result = null;
            }
            else
            {
                float bestPercentage = 0f;
                bool flag2 = direction == 1;
                if (flag2)
                {
                    bestPercentage = float.NegativeInfinity;
                }
                else
                {
                    bool flag3 = direction == -1;
                    if (flag3)
                    {
                        bestPercentage = float.PositiveInfinity;
                    }
                }
                using (List<GameObject>.Enumerator enumerator = this.performanceCache.awareMod.lastSightedEnemyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GameObject enemy = enumerator.Current;
                        bool flag4 = enemy != null;
                        if (flag4)
                        {
                            bool flag5 = enemy.GetComponent<Health>() != null;
                            if (flag5)
                            {
                                bool flag6 = !enemy.GetComponent<Health>().alive;
                                if (flag6)
                                {
                                    continue;
                                }
                            }
                            Health enemyHealth = enemy.GetComponent<Health>();
                            bool flag7 = enemyHealth != null;
                            if (flag7)
                            {
                                bool flag8 = direction == 1;
                                if (flag8)
                                {
                                    bool flag9 = enemyHealth.GetHealthPercentage() > bestPercentage;
                                    if (flag9)
                                    {
                                        bestTarget = enemy;
                                        bestPercentage = enemyHealth.GetHealthPercentage();
                                    }
                                }
                                else
                                {
                                    bool flag10 = direction == -1 && enemyHealth.GetHealthPercentage() > 0f && enemyHealth.GetHealthPercentage() < bestPercentage;
                                    if (flag10)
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

        private bool IsWithinFireAngle(Transform target)
        {
            Vector3 from = target.position - this.performanceCache.transform_cache.position;
            float angle = Vector3.Angle(from, this.performanceCache.transform_cache.forward);
            return angle <= this.fireAngle;
        }

        private void OnDisable()
        {
            base.CancelInvoke();
        }

        public void SetCustomTarget(GameObject target)
        {
            this.targetThisObject = target;
            bool flag = this.targetStrategy != TargetStrategy.TargetCustomObject;
            if (flag)
            {
                this.originalTargetStrategy = this.targetStrategy;
            }
            this.targetStrategy = TargetStrategy.TargetCustomObject;
        }

        private GameObject FindNearestTargetOfClass(string className)
        {
            GameObject nearestTarget = null;
            bool flag = this.performanceCache.awareMod.lastSightedEnemyList.Count == 0;
            GameObject result;
            if (flag)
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
                        bool flag4 = !(enemy != null);
                        if (flag4)
                        {
                            continue;
                        }
                        bool flag2 = enemy.GetComponent<Health>() != null;
                        if (flag2)
                        {
                            bool flag3 = !enemy.GetComponent<Health>().alive;
                            if (flag3)
                            {
                                continue;
                            }
                        }
                        Identity identity = enemy.GetComponent<Identity>();
                        bool flag5 = identity != null && identity.charClass == className;
                        if (flag5)
                        {
                            float sqrMagnitude = (this.performanceCache.transform_cache.position - enemy.transform.position).sqrMagnitude;
                            bool flag6 = sqrMagnitude < nearestSqrDistance;
                            if (flag6)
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

        private GameObject ValidateCustomTarget(GameObject target)
        {
            bool flag = target == null;
            GameObject result;
            if (flag)
            {
                result = null;
            }
            else
            {
                bool flag2 = target.GetComponent<Health>() != null && !target.GetComponent<Health>().alive;
                if (flag2)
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

        public void PickTarget()
        {
            bool flag = this.releaseTargetWhenOutOfRange || (!this.releaseTargetWhenOutOfRange && this.currentTarget == null);
            if (flag)
            {
                switch (this.targetStrategy)
                {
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
                    case TargetStrategy.TargetCustomObject:
                        this.currentTarget = this.ValidateCustomTarget(this.targetThisObject);
                        bool flag2 = this.currentTarget == null;
                        if (flag2)
                        {
                            this.targetStrategy = TargetStrategy.TargetNearest;
                        }
                        this.UpdateTargetPoint();
                        break;
                    default:
                        this.currentTarget = null;
                        break;
                }
            }
            bool flag3 = !this.releaseTargetWhenOutOfRange && this.currentTarget != null;
            if (flag3)
            {
                bool flag4 = this.currentTarget.GetComponent<Health>() != null && !this.currentTarget.GetComponent<Health>().alive;
                if (flag4)
                {
                    this.currentTarget = null;
                }
                this.UpdateTargetPoint();
            }
            bool flag5 = !(this.currentTarget != null);
            if (flag5)
            {
                this.canRangedAttack = false;
                this.canMeleeAttack = false;
            }
            else
            {
                bool flag6 = this.currentTarget.GetComponent<Health>() != null && !this.currentTarget.GetComponent<Health>().alive;
                if (flag6)
                {
                    this.canRangedAttack = false;
                    this.canMeleeAttack = false;
                }
                else
                {
                    this.distanceToTarget = Vector3.Distance(this.performanceCache.transform_cache.position, this.currentTargetPoint);
                    bool flag8 = this.distanceToTarget <= this.meleeRange && this.enableMeleeCombat && this.IsWithinFireAngle(this.currentTarget.transform);
                    if (flag8)
                    {
                        this.canMeleeAttack = true;
                        this.canRangedAttack = false;
                    }
                    else
                    {
                        bool flag9 = this.distanceToTarget <= this.shootRange && this.enableRangedCombat && this.IsWithinFireAngle(this.currentTarget.transform);
                        if (flag9)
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
            bool flag10 = !this.enableRangedCombat;
            if (flag10)
            {
                this.canRangedAttack = false;
            }
            bool flag11 = !this.enableMeleeCombat;
            if (flag11)
            {
                this.canMeleeAttack = false;
            }
        }

        private void OnEnable()
        {
            base.Invoke("DelayStart", 2f);
        }

        private void UpdateTargetPoint()
        {
            bool flag = this.currentTarget != null;
            if (flag)
            {
                bool flag2 = this.targetPositionMode == TargetController.TargetPositionMode.EdgePosition;
                if (flag2)
                {
                    Vector3 rayOrigin = this.performanceCache.awareMod.scannerPosition.position;
                    Vector3 targetPosition = this.currentTarget.transform.position;
                    RaycastHit raycastHit;
                    bool targetHit = false;
                    for (int i = 0; i < 10; i++)
                    {
                        Vector3 direction = targetPosition - rayOrigin;
                        Debug.DrawRay(rayOrigin, direction, Color.green, 3f);
                        bool flag4 = Physics.Raycast(rayOrigin, direction, out raycastHit);
                        if (flag4)
                        {
                            bool flag5 = raycastHit.transform == this.currentTarget.transform;
                            if (flag5)
                            {
                                this.currentTargetPoint = raycastHit.point;
                                targetHit = true;
                                break;
                            }
                            rayOrigin = raycastHit.transform.position;
                        }
                    }
                    bool flag6 = !targetHit;
                    if (flag6)
                    {
                        this.currentTargetPoint = this.currentTarget.transform.position;
                    }
                }
                else
                {
                    bool flag7 = this.targetPositionMode == TargetController.TargetPositionMode.CenterPosition;
                    if (flag7)
                    {
                        this.currentTargetPoint = this.currentTarget.transform.position;
                    }
                }
            }
        }

        public void DelayStart()
        {
            bool flag = !this.useCustomTargetCode;
            if (flag)
            {
                bool flag2 = this.performanceCache.awareMod != null;
                if (flag2)
                {
                    base.InvokeRepeating("PickTarget", this.performanceCache.awareMod.updateTime, this.performanceCache.awareMod.updateTime);
                }
                else
                {
                    Utils.LogWarning("Target Controller", "Your AI needs an 'AWARENESS' component! :: " + base.gameObject.name);
                }
            }
            this.originalReleaseTargetWhenOutOfRange = this.releaseTargetWhenOutOfRange;
            bool flag3 = !this.activateStrategyOnFlag.AllBlank();
            if (flag3)
            {
                base.InvokeRepeating("CIMHCEJDAFE", 0.5f, 0.5f);
            }
        }

        public void ResetTargetStrategyToOriginal()
        {
            this.targetStrategy = this.originalTargetStrategy;
        }

        private bool IsFlagActive(string flagName)
        {
            return flagName != "" && this.performanceCache.brain.GetFlag(flagName);
        }

        [System.Serializable]
        public struct ActivateStrategyOnFlag
        {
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

        public enum TargetPositionMode
        {
            CenterPosition,
            EdgePosition
        }
    }
}

/*
 * Computes a point away from a target, reading this object's position from the required
 * PerformanceCache component, which is fetched in Start.
 */
using UnityEngine;
namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Controllers/Flee Controller")]
    [RequireComponent(typeof(PerformanceCache))]
    public class FleeController : Base
    {
        private PerformanceCache performance_cache;
        void Start()
        {

            performance_cache = GetComponent<PerformanceCache>();
        }
        [Range(1, 5)]
        public float fleeDistanceMultiplier = 1;
        public Vector3 GetFleePosition(Vector3 targetVector3)
        {
            // Example: at (0,0,0) with target (2,0,0) and multiplier 2, the offset (-2,0,0) scales
            // to give (-4,0,0); a target at this position returns this position.
            Vector3 awayFromTarget = (performance_cache.transform_cache.position - targetVector3);
            return performance_cache.transform_cache.position + awayFromTarget * fleeDistanceMultiplier;
        }
    }
}

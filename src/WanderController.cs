/*
 * Picks random ground-level wander destinations around this agent or around a custom object, and
 * repicks one on a random timer. Start caches the PerformanceCache and sets minDistance, then one
 * second later DelayStart begins the ChangePaths loop. Each ChangePaths call stores a new
 * destination and schedules itself again. Pause stops the loop and Resume restarts it. The current
 * target is read through GetWanderDestination.
 */
using UnityEngine;
using UnityEngine.AI;

namespace AIDesigner
{
    [RequireComponent(typeof(PerformanceCache))]
	[AddComponentMenu("AI Designer/Controllers/Wander Controller")]
	public class WanderController : Base
	{	
		public enum WanderType
		{
			WanderFromSelfPosition = 0,
			WanderFromCustomObject = 1
		}

		PerformanceCache cachedComponent;
		
		[Header("Set Wander Action:")]
		public WanderType wanderType;		
		
		[Header("Fill in if Wander From Custom Object:")]
		public GameObject customObject;		
		public Color editorColor = Color.green;

		[Range(1, 20)]
		public float maxRange = 5f;           	
		
		// Decision Making Variables
		[Header("Random Time to Change Direction")]		
		public float minPathChangeTime = 8;
		public float maxPathChangeTime = 16;
		[Range(0.0f, 200.0f)]
		[Header("How often to go Idle? (seconds)")]
		public float idleStartTime = 8;
		[Range(0.0f, 200.0f)]
		[Header("How long to idle at each point? (seconds)")]
		public float idleTime = 3;

		// Set in Start(). Used to determine what the min distance of where to walk to should be.
		private float minDistance = 5;
		
		private Vector3 wanderDestination;

		[Header("RUNTIME DEBUG INFO (DO NOT MODIFY)")]
		public bool pausedAtWaypoint;
		public bool idleLoopBegin;

		public Vector3 GetWanderDestination ()
		{
			return wanderDestination;
		}
		
		// Gets random destination
		Vector3 PickRandomDestination()
		{
			// UpdateAxis pushes each random offset out to at least minDistance from zero. With
			// minDistance 5 and maxRange 5, a roll of 2.3 becomes 5, so every nonzero axis lands
			// on ±5. The y value is then zeroed, so only x and z matter.
			Vector3 newPosition = new Vector3(UpdateAxis(Random.Range(-maxRange, maxRange)), UpdateAxis(Random.Range (-maxRange, maxRange)), UpdateAxis(Random.Range (-maxRange, maxRange)));
			newPosition.y = 0;

			if (wanderType == WanderType.WanderFromCustomObject)
			{
				if (customObject != null)
				{
					if (GetComponent<MovementController>().IsUsingNavMesh())
					{
						return GetPathableNode(customObject.transform.position + newPosition);
					}

					else
					{
						return customObject.transform.position + newPosition;
					}
				}
			}

			else
			{
				if (cachedComponent.moveMod.IsUsingNavMesh())
				{
					return GetPathableNode(cachedComponent.transform_cache.position + newPosition);
				}

				else
				{
					return cachedComponent.transform_cache.position + newPosition;
				}
			}
			
			// Reached only in custom-object mode when customObject is null. The world origin is
			// then returned as the destination.
			Utils.Log2("Wander Controller", gameObject.name + ": Wander component needs to be properly set up! Did you forget to insert a Custom Object?  Wander behavior will have errors if not filled out.");
			return Vector3.zero;
		}

		// Draws own gizmo
		void OnDrawGizmos()
		{
			Gizmos.color = editorColor;
			Gizmos.DrawWireSphere(transform.position, maxRange);
		}
		
		// Initialize
		void Start()
		{
			cachedComponent = GetComponent<PerformanceCache>();

			// The one-second delay means minDistance, set just below, is ready before the first
			// pick.
			Invoke("DelayStart", 1);
			
			if (cachedComponent.moveMod != null)
			{
				minDistance = cachedComponent.moveMod.stopDistance * 2; 
			}
		}

		float UpdateAxis(float axis)
		{
			// A roll of exactly zero is left at zero.
			if (axis > 0 && axis < minDistance)
			{
				axis = minDistance;
			}
			
			else if (axis < 0 && Mathf.Abs(axis) < minDistance)
			{
				axis = -minDistance;
			}
			
			return axis;
		}

		Vector3 GetPathableNode(Vector3 target)
		{
			NavMeshHit closestHit;
			// Searches within maxRange for the nearest NavMesh point, using area mask 1. If none
			// is found, it returns the agent's own position, so the agent stays where it is.
			if (!NavMesh.SamplePosition(target, out closestHit, maxRange, 1))
			{
				return cachedComponent.transform_cache.position;
			}
			return closestHit.position;
		}

		public void DelayStart()
		{
			ChangePaths();
		}

		public void Resume()
		{
			ChangePaths();
		}

		public virtual void DuringWander()
		{
		}

		public void ChangePaths()
		{
			wanderDestination = PickRandomDestination();
			// Invoking by name keeps the loop going. The next change comes at a random time
			// between minPathChangeTime and maxPathChangeTime seconds.
			Invoke("ChangePaths", Random.Range(minPathChangeTime, maxPathChangeTime));
		}

		public void Pause()
		{
			// CancelInvoke with no arguments cancels every pending Invoke on this component. This
			// includes a DelayStart that has not fired yet.
			CancelInvoke();
		}
	}
}

/*
 * Picks an agent's next patrol point from the children of a waypoint group, in child order or at
 * random, according to the chosen WaypointBehavior. Each LoadNextWaypoint call moves
 * currentWaypointIndex and sets currentWaypoint, which the getters expose to other code.
 */
using UnityEngine;
namespace AIDesigner {
	[AddComponentMenu("AI Designer/Controllers/Patrol Controller")]
	[RequireComponent(typeof(PerformanceCache))]
	public class PatrolController : Base {

		private PerformanceCache performanceCache;
		
	    /// <summary>
	    /// -1 means nothing picked yet; the ordered modes increment before reading, so the first
	    /// pick is child 0.
	    /// </summary>
	    private int                         currentWaypointIndex = -1;
		/// <summary>
		/// Set only by the run-once mode, when it steps past the last child.
		/// </summary>
		private bool                        pathEndOfLine = false;
	    /// <summary>
	    /// Direction flag read only by ping-pong mode.
	    /// </summary>
	    private bool                        goingBackward = false;
		
	    [Header("Waypoint Settings:")]
	    public WaypointBehavior             waypointCommand;
	    public Transform                    waypointGroup;

		[Range(0,5)]
		public float						updateFrequency 			= 1f;

	    [Range(0,200)]
		[Header("How long to idle at each point? (seconds)")]
	    public float                        idleTime					= 5;

	    [Header("SendMessage when at Each Waypoint (leave blank=none)")]
	    public string                       sendMessageAtWaypoint		= "";
		[Tooltip("Use PatrolController.UnPauseAtWaypoint() to continue patrolling")]
		[Header("OR: Pause until you manually unpause it?")]
	    public bool                         pauseAtEachPointAndWait;

		[Header("Deviation Behavior")]
		public bool							resumePathAfterDeviation		  	= true;

		[Header("RUNTIME DEBUG INFO (DO NOT MODIFY)")]
		public Transform					currentWaypoint;       
	    public bool                         waypointInTransit;
	    public bool                         pausedAtWaypoint;
		
		public bool DoesWaypointPathEnd(){return pathEndOfLine;}
		/// <summary>
		/// Vector3.zero stands for no current waypoint, as after a run-once route ends.
		/// </summary>
		public Vector3 GetCurrentWaypointPosition(){if(currentWaypoint!=null){return currentWaypoint.position;}return Vector3.zero;}
		public int GetCurrentWaypointIndex(){return currentWaypointIndex;}
		public void PauseAtWaypoint(){pausedAtWaypoint=true;}
		public void UnPauseAtWaypoint(){pausedAtWaypoint=false;}

		public void LoadNextWaypoint(){
			switch(waypointCommand){
	case WaypointBehavior.GoThruRouteOnce:
		currentWaypointIndex ++;
		if(currentWaypointIndex<waypointGroup.childCount){
			currentWaypoint = waypointGroup.GetChild(currentWaypointIndex);
		}
		// With 3 children, calls pick 0, 1, 2; the fourth reaches index 3 and ends the path.
		if(currentWaypointIndex >= waypointGroup.childCount){
			// The last waypoint has been reached.
			pathEndOfLine = true;
			currentWaypoint = null;
			currentWaypointIndex = -1;
		}
		break;
	case WaypointBehavior.GoThruRouteLoop:
		currentWaypointIndex ++;
		if(currentWaypointIndex<waypointGroup.childCount){
			currentWaypoint = waypointGroup.GetChild(currentWaypointIndex);
		}
		// Resetting at the last index makes the next call wrap to 0: 0, 1, 2, 0, 1, 2.
		if(currentWaypointIndex == waypointGroup.childCount - 1){
			currentWaypointIndex = -1;
		}
		break;
	case WaypointBehavior.GoThruRoutePingPong:

		if(goingBackward == false){
			currentWaypointIndex += 1;
			if(currentWaypointIndex<waypointGroup.childCount){
				currentWaypoint = waypointGroup.GetChild(currentWaypointIndex);
			}
			// Flipping on reaching an end means end points aren't repeated: with 3 children, 0, 1,
			// 2, 1, 0, 1.
			if(currentWaypointIndex >= waypointGroup.childCount - 1){
				goingBackward = true;
			}
		}
		else{
			currentWaypointIndex -= 1;
			if(currentWaypointIndex>-1){
				currentWaypoint = waypointGroup.GetChild(currentWaypointIndex);
			}
			if(currentWaypointIndex <= 0){
				goingBackward = false;
			}
		}
		break;
	case WaypointBehavior.GoRandomWaypoint:
		// The integer Random.Range excludes its upper bound, so any child can be picked, the
		// current one included.
		currentWaypointIndex = Random.Range(0,waypointGroup.childCount);
		currentWaypoint = waypointGroup.GetChild(currentWaypointIndex);
		break;
			}
		}

		/// <summary>
		/// Explicit values keep each serialized setting's meaning if members are reordered.
		/// </summary>
		public enum WaypointBehavior{
			GoThruRouteOnce = 0,
			GoThruRouteLoop = 1,
			GoThruRoutePingPong = 2,
			GoRandomWaypoint = 3
		}
	}
}

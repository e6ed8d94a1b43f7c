using UnityEngine;

namespace AIDesigner {
public class WaypointVisualizer : Base
	{
	//Private
	private int childrenCount;
	
	//Public
	public bool showWaypointNodes = true;
	public bool showRouteInEditor = true;
	public bool drawAsLoop = true;
	[Range (0.0f, 10.0f)]
	public float waypointSize = 2.0f;
	public Color color = new Color(0.0f, 0.0f, 1.0f, 0.5f);
	[Header ("Load waypoint group into Waypoint Group slot")]
	[Header ("Copy/Paste unlimited child objects")]
	public bool hideAllInEditor;
	public bool zoomWaypoints = false; // for larger terrains
	// This function has been created to AddWaypoint @ the point of the transform in the Scene Hierarchy
	public void AddWaypoint ()
		{
		GameObject newObj = new GameObject ("Waypoint"); // Create a new GameObject called "Waypoint"
		newObj.transform.parent = transform; // Set parent to this GameObject's transform (so it will be a child object)
		newObj.AddComponent<Waypoint>();
		// Zero local position places the new waypoint exactly on this group object.
		newObj.transform.localPosition = Vector3.zero;
		newObj.transform.localRotation = Quaternion.identity;
		// Settings are copied once here, so later changes reach existing waypoints only through
		// UpdateWaypointSettings.
		newObj.GetComponent<Waypoint>().color = color;
		newObj.GetComponent<Waypoint>().waypointSize = waypointSize;
		}

	// Draw a cube at each waypoint's position, as well as a line connecting waypoints together.
	private void OnDrawGizmos()
		{
		childrenCount = transform.childCount;
		
		if (childrenCount > 0 && hideAllInEditor == false) // Child objects detected! (and hide waypoints toggle is disabled) #1 Condition branch
			{
			for (int i = 0; i < childrenCount; i++)
				{
					if (transform.GetChild(i) != null)
						{
						if (showWaypointNodes == true)
							{
							Gizmos.color = color;
							
								if (zoomWaypoints == true) // Zoomer for large trerains
								{
							// The zoomed cube is stretched vertically, e.g. waypointSize 2 gives a
							// 3 x 400 x 3 box.
							Gizmos.DrawCube(transform.GetChild(i).position, new Vector3(waypointSize * 1.5f, waypointSize * 200, waypointSize  * 1.5f));
								} else
								{
							Gizmos.DrawCube (transform.GetChild (i).position, new Vector3 (waypointSize, waypointSize, waypointSize));
								}
							}
							if (showRouteInEditor == true)
							{
								// Segments run from the previous child to this one, so with
								// drawAsLoop off no route line is drawn at all.
								if (i > 0 && drawAsLoop)
									{
									Gizmos.color = color;
									Gizmos.DrawLine (transform.GetChild (i - 1).position, transform.GetChild (i).position);
									}
							}
						}
				}
			
			//If we have at least 1 waypoint, it is probably better to not draw a line between the first and last because they may be at the same position.
			//However, it is helpful to do this so we can loop the route in game.
			if (showRouteInEditor == true)
			{
				// The closing segment needs more than two children, because with exactly two it
				// would retrace the single 0-to-1 segment already drawn.
				if (childrenCount > 2 && drawAsLoop)
					{
					Gizmos.color = color;
					Gizmos.DrawLine(transform.GetChild(0).position, transform.GetChild(childrenCount - 1).position);
					}
			}
			}
		}
		public void UpdateWaypointSettings() {
            if (transform.childCount != 0) {
                for (int i = 0; i < transform.childCount; i++) {
                    if (transform.GetChild(i).gameObject.GetComponent<Waypoint>() == null) {
                        transform.GetChild(i).gameObject.AddComponent<Waypoint>();
                        transform.GetChild(i).gameObject.GetComponent<Waypoint>().color = color;
                        transform.GetChild(i).gameObject.GetComponent<Waypoint>().waypointSize = waypointSize;
                    }
                    // Every child's Waypoint is overwritten with this group's color and size,
                    // replacing any per-waypoint values.
                    if (transform.GetChild(i).gameObject.GetComponent<Waypoint>() != null) {
                        transform.GetChild(i).gameObject.GetComponent<Waypoint>().color = color;
                        transform.GetChild(i).gameObject.GetComponent<Waypoint>().waypointSize = waypointSize;
                    }
                }
            }
        }
	}
}

using System;
using UnityEngine;

namespace AIDesigner
{
	public class Waypoint : Base
	{
		/// <summary>
		/// Unity calls this in the editor, so each waypoint shows in the Scene view unselected.
		/// </summary>
		private void OnDrawGizmos()
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(base.transform.position, 0.5f);
		}

		public Color color = new Color(0f, 0f, 1f, 0.5f);

		/// <summary>
		/// The Inspector slider keeps waypointSize between 0 and 10.
		/// </summary>
		[Range(0f, 10f)]
		public float waypointSize = 2f;
	}
}

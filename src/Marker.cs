namespace AIDesigner
{
    using UnityEngine;

    public class Marker : Base
    {
        /// <summary>
        /// Draw a representation of the marker.
        /// </summary>
        private void OnDrawGizmos()
        {
            Gizmos.color = color;

            // Edge length is markerSize, so at the minimum of 1 the sphere's diameter of 1 just
            // touches the cube faces.
            Gizmos.DrawCube(transform.position, new Vector3(markerSize, markerSize, markerSize));

            Gizmos.color = Color.yellow;

            Gizmos.DrawSphere(transform.position, .5f);

            Gizmos.color = forwardColor;

            // The forward line is always 5 units long, whatever markerSize is.
            Gizmos.DrawLine(transform.position, (transform.forward * 5f) + transform.position);
        }

        /// <summary>
        /// Color of the Marker.
        /// </summary>
        [Header("Marker Color")]
        public Color color = new Color(0, 0, 1, 0.5f);

        /// <summary>
        /// Color of the forward line.
        /// </summary>
        [Header("Forward Direction Color")]
        public Color forwardColor = Color.red;

        /// <summary>
        /// Visual size of the Marker.
        /// </summary>
        [Range(1, 10)]
        [Header("Marker Visual Size")]
        public float markerSize = 2;
    }
}

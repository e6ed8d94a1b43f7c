/*
 * Holds the camera's saved origin pose, target and free-look smoothing state. On Start it records
 * the starting pose, switches the mode to Off when no Camera component is present, and attaches to
 * the target only in AIVision mode.
 */
using UnityEngine;

namespace AIDesigner
{
    public partial class PrototypeCamera : Base
    {
        //private vars
        public Transform target;
        Vector3 originPos;
        Vector3 relPos;
        Vector3 distanceSum;
        Vector3 currentDistance;
        Quaternion originRot;
        private Health su_targetHealth;
        Vector3 lookAngles;       //free-look target angles
        Vector3 smoothLookAngles; //free-look smoothed angles
        Vector3 lookVelocity;     //SmoothDamp velocity

        public enum CameraMode { SpectatorTarget, AIVision, FollowTarget, FreeLook, Off };

        void Start()
        {
            // Captured first, so the pose from before any attach is recorded.
            originRot = transform.localRotation;
            originPos = transform.position;
            if (GetComponent<Camera>() == null)
            {
                Utils.LogWarning("Prototype Camera", "Camera not found on GameObject! Please add one.");
                // Setting Off here also stops the AIVision attach below from running.
                cameraMode = CameraMode.Off;
            }
            if ((cameraMode != CameraMode.Off) && (cameraMode == CameraMode.AIVision))
            {
                AttachToTargetC();
            }
        }
    }
}

using UnityEngine;
namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Procedural Animations/Ragdoll Animator")]
    // This component is entirely optional! The ragdoll can be set up entirely by hand without this component.
    public class RagdollAnimator : Base
    {
        public enum RagdollStartMode
        {
            RagdollOn = 0, RagdollOff = 1
        }

        [Header("OPTIONAL COMPONENT - REQUIRES RAGDOLL PRE-SETUP")]
        public RagdollStartMode startMode = RagdollStartMode.RagdollOff;

        [Header("AUTO DEACTIVATE RAGDOLL ON ACTIVATION?")]
        public bool autoDeactivate = false;

        public float restoreTime = 3.0f;

        [Header("MISC SETTINGS")]
        public bool onDeactivateRestorePosition = false;

        private Vector3 shouldBePosition;
        private Quaternion shouldBeRotation;
        private Collider mainCollider;
        private Rigidbody mainRigidbody;

        void Start()
        {
            // GetComponentsInChildren also returns this object's own components. These two are
            // cached so the loops can skip them and set them on their own.
            mainCollider = GetComponent<Collider>();
            mainRigidbody = GetComponent<Rigidbody>();

            // at start the body stays where it was placed
            shouldBePosition = transform.position;
            shouldBeRotation = transform.rotation;

            // Start always calls Activate or Deactivate, so child rigidbodies and colliders begin
            // in a known state whatever was set in the scene.
            if (startMode == RagdollStartMode.RagdollOff)
            {
                Deactivate();
            }
            else
            {
                Activate();
            }
        }

        //Sets Ragdoll to ON
        public void Activate()
        {
            //saves the current position and rotation
            if (onDeactivateRestorePosition == true)
            {
                // The snapshot is retaken on every activation, so Deactivate snaps back to where
                // the ragdoll began, not where the body fell.
                shouldBePosition = transform.position;
                shouldBeRotation = transform.rotation;
            }

            // disables the animator so physics drives the body
            GetComponent<Animator>().enabled = false;

            // lets physics move all ragdoll rigidbodies
            foreach (Rigidbody comp in GetComponentsInChildren<Rigidbody>())
            {
                if (comp != mainRigidbody)
                {
                    comp.isKinematic = false;
                    comp.detectCollisions = true;
                }
            }

            // enables the colliders of all ragdoll objects, save for the main collider
            foreach (Collider comp in GetComponentsInChildren<Collider>())
            {
                if (comp != mainCollider)
                {
                    comp.enabled = true;
                }
            }

            // The root collider is set after the loop, so it is the only one left off while the
            // ragdoll runs.
            mainCollider.enabled = false;

            if (autoDeactivate == true)
            {
                // A restoreTime of 0 deactivates within this same call, so the ragdoll never stays
                // on.
                if (restoreTime == 0f)
                {
                    Restore();
                }
                else
                {
                    // This call is invoked by name, so renaming Restore breaks it silently.
                    Invoke("Restore", restoreTime);
                }
            }
        }

        public void Restore()
        {
            // This cancels a pending timed Restore, so a manual call is not followed by a second
            // Deactivate later.
            CancelInvoke("Restore");

            Deactivate();
        }

        //Sets Ragdoll to OFF
        public void Deactivate()
        {
            // The animator is enabled before the pose restore and before the bodies turn
            // kinematic, and it drives the body from then on.
            GetComponent<Animator>().enabled = true;

            //resets to shouldBePosition and rotation
            if (onDeactivateRestorePosition == true)
            {
                transform.position = shouldBePosition;
                transform.rotation = shouldBeRotation;
            }

            //makes all ragdoll rigidbodies kinematic so the animator drives them
            foreach (Rigidbody comp in GetComponentsInChildren<Rigidbody>())
            {
                if (comp != mainRigidbody)
                {
                    comp.isKinematic = true;
                    comp.detectCollisions = false;
                }
            }

            //enables character joint projection
            foreach (CharacterJoint comp in GetComponentsInChildren<CharacterJoint>())
            {
                comp.enableProjection = true;
            }

            //disables the colliders of all ragdoll objects, save for the main collider
            foreach (Collider comp in GetComponentsInChildren<Collider>())
            {
                if (comp != mainCollider)
                {
                    comp.enabled = false;
                }
            }

            // The root collider is re-enabled only after every child collider is off, so it ends
            // as the only active one.
            mainCollider.enabled = true;
        }
    }
}

/*
 * Spawns a copy of a prefab at a throw point and launches it with physics, paced by a one-second
 * tick that only acts while the brain's canThrow is set. OneTick schedules Throw after a random
 * delay; Throw creates the object and plays an effect; FinishThrow then adds force, either at once
 * or after waitBeforeThrow. The isThrowActive flag is shared by all three: it stays true from
 * scheduling until FinishThrow or a refused Throw clears it.
 */
using UnityEngine;

namespace AIDesigner
{
    [RequireComponent(typeof(PerformanceCache))]
     public class ThrowController : AIDesigner.Base
    {
        PerformanceCache cache;

        [Header("INVENTORY MANAGEMENT")]
        public GameObject objectToThrow;
        /// <summary>
        /// Lowered by one per finished throw and held at 0. Throw refuses at 0 until Reload resets
        /// it to maxObjects.
        /// </summary>
        public int objectsLeft = 5;
        public int maxObjects = 5;

        [Header("WHERE TO THROW?")]
        public Transform throwPosition;
        [Header("ATTACH TO BONE (Throw Position) BEFORE THROWING?")]
        public bool attachToObject;

        [Header("THROW FORCE? (Rigidbody Physics)")]
        public float forwardForce = 50, upForce = 400;
        [Header("WAIT TIME FOR THROW ANIMATION?")]
        public float waitBeforeThrow = 0.5f;
        [Header("WAIT TIME BETWEEN THROWS?")]
        public float minTimeBetweenThrows = 2f;
        public float maxTimeBetweenThrows = 5f;

        [Header("EFFECTS-BUILDER INTEGRATION")]
        public string onThrowEffectName = "";

        private bool isThrowActive;
        private GameObject objectToThrowNow;

        public Color editorColor = new Color(0, 0, 1, 0.5f);

        // Unity Overrides
        private void Start()
        {
            cache = GetComponent<PerformanceCache>();
            // The first tick runs one second after Start, then once every second.
            InvokeRepeating("OneTick", 1, 1);
        }

        // Public Methods
        public void ManualSetup()
        {
            // Sets the flag that Throw requires and cancels any Throw already queued, so a caller
            // can then call Throw directly while OneTick stays idle.
            isThrowActive = true;
            CancelInvoke("Throw");
        }
        public void Throw()
        {
            // Throw only goes ahead if the flag was already raised by OneTick or ManualSetup.
            if (isThrowActive && throwPosition != null && objectsLeft >0)
            {
                objectToThrowNow = Instantiate(objectToThrow, throwPosition.position, throwPosition.rotation);
                // ATTACH TO THE PROPER LOCATION (THROW POS)
                if (attachToObject && throwPosition != null)
                {
                    objectToThrowNow.transform.SetParent(throwPosition);
                }

                // Effects Integration
                StartEffect(onThrowEffectName);

                // CHECK FOR A WAIT TIME
                if (waitBeforeThrow == 0)
                {
                    FinishThrow();
                }
                else
                {
                    isThrowActive = true;
                    Invoke("FinishThrow", waitBeforeThrow);
                }
            }
            else
            {
                // Clearing the flag lets the next tick schedule another attempt, so an empty
                // thrower retries every few seconds.
                isThrowActive = false;
            }
        }
        public void FinishThrow()
        {
            // Check for component first
            Rigidbody objRB = objectToThrowNow.GetComponent<Rigidbody>();
            if (objRB == null)
            {
                objectToThrowNow.AddComponent<Rigidbody>();
            }

            // Fetched again because the component added above was not stored.
            objRB = objectToThrowNow.GetComponent<Rigidbody>();

            // Unparenting first lets the body move freely. It then faces a point five units ahead
            // of the thrower, so the forward push follows the thrower's heading.
            objectToThrowNow.transform.SetParent(null);
            objectToThrowNow.transform.LookAt(transform.position + transform.forward * 5);

            // PHYSICS FORCE?
            if (forwardForce > 0)
            {
                objRB.AddForce(objectToThrowNow.transform.forward * forwardForce);
            }
            if (upForce > 0)
            {
                objRB.AddForce(objectToThrowNow.transform.up * upForce);
            }
            objectsLeft--;
            // Guards against objectsLeft being set below 1 from outside.
            if (objectsLeft < 0)
            {
                objectsLeft = 0; //stop at 0;
            }
            isThrowActive = false;
        }
        public void Reload()
        {
            objectsLeft = maxObjects;
        }
        public void OneTick()
        {
            if (cache.brain.canThrow)
            {
                if (isThrowActive == false)
                {
                    // A random wait, for example between 2 and 5 seconds with the defaults.
                    Invoke("Throw", Random.Range(minTimeBetweenThrows, maxTimeBetweenThrows));
                    isThrowActive = true; //manage itself from the throw finish above...
                }
            }
        }

        private void StartEffect(string effectName)
        {
            // Does nothing when there is no effects component or no effect name is set.
            if (cache.ebx != null && effectName != "")
            {
                cache.ebx.Play(effectName);
            }
        }
    }
}

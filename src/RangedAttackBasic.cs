using UnityEngine;

namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Combat Controllers/Add Ranged Attack (BASIC)")]
    [RequireComponent(typeof(TargetController))]
    [RequireComponent(typeof(PerformanceCache))]
    //Ranged Attack component for AI 
    public class RangedAttackBasic : Base
    {

        //Performance cache object
        private PerformanceCache performanceCache;
        AudioSource aiAudio;

        [Header("ATTACK STATS")]
        //spawn position for the launched bullet prefab
        public Transform shootPosition;
        //time in seconds between each attack shot fired resulting in a burst-fire of shots
        public float timeBetweenShots = 0.3f;
        //inaccuracy modifier for the attack
        [Range(0f, 3f)]
        public float inaccuracyMod = 0.02f;
        //toggle to cheat an aimer to point in the direction of the target when firing the launched bullet prefab
        public bool aimCheat = false;
        //number of shots that an AI should fire with a trigger pull on single-fire projectile-type attacks
        private int numberOfShots = 1;
        //height offset used when aiming
        [Range(0.1f, 2f)]
        public float aimHeightOffset = 0.5f;
        //internal counter to keep track of the amount of shots that have been fired with a specific weapon. This will be resetted everytime a new burst is fired.
        private int bulletCountFired = 0;
        //public var to enable-disable firing easily from other scripts from a 'tick'-style method
        [HideInInspector]
        public bool isFiring = false;




        //define how this AI is going to attack (projectile or hitscan (hitscan not yet currently implemented in the AI Designer))
        public enum DamageCollisionType { Projectile };
        /// <summary>
        /// Projectile is the only value, so SwitchWeaponToProjectile can only set what is already
        /// there.
        /// </summary>
        [Header("WEAPON TYPE?")]
        public DamageCollisionType damageCollisionType = DamageCollisionType.Projectile;


        [Header("IF PROJECTILE-BASED WEAPON (COLLIDERS)")]
        //IF PROJECTILE-BASED ATTACK - drag the bullet prefab you want to fire here
        //The bullet prefab is pulled from the object pool, and the projectile does its own damage handling
        public GameObject bulletToFire;
        //last bullet taken from the object pool
        private GameObject instantiatedBullet;


        [Header("MUZZLE FLASH (LOOP PARTICLE FX ATTACHED)")]
        //this holds an option muzzle flash prefab that will play a particle system
        public GameObject attachedMuzzleFlash;
        //time in seconds to show the muzzle flash
        public float muzzleShowTime = 0.5f;


        [Header("ATTACK NOISE DISTANCE (ALERT ENEMY AI)")]
        //enable to send noise out when attacking
        public bool sendNoise = false;
        //distance on the sphere aount to detect awarenss components and Send the noise Signal
        public float noiseDistance = 30f;


        [Header("{ EFFECTS BUILDER }")]
        //effect played through the Effects Builder when an attack burst begins
        public string onBeginAttack = "";
        //effect played through the Effects Builder on every shot fired
        public string onFireOneShot = "";
        //If using custom scripting events, send these messages when attacking
        [Header("Custom Scripting (Send Message)")]
        public bool sendFunction = false;
        //name of custom scripting function to run when an attack burst begins
        public string functionOnAttack = "";
        //name of custom scripting function to run on every shot fired from one shot
        public string functionOnFireOneShot = "";


        //ongoing internal manager to hold any current target for the AI
        private GameObject tempTarget;





        //Use this for initialization
        private void Start()
        {
            performanceCache = GetComponent<PerformanceCache>();

            //For mass amount of AIs, create a pre-delay before the remaining setup
            Invoke("DelayStart", 1f);

            HideMuzzleFlash();
        }

        //Start the combat 'tick' whenever the component is enabled
        private void OnEnable()
        {
            // The first tick at 2 s comes after DelayStart at 1 s, so aiAudio and the sendNoise
            // check are settled by then.
            InvokeRepeating("TK", 2f, 0.1f);
        }

        //Delayed setup - caches the audio source and checks for the awareness component
        public void DelayStart()
        {
            aiAudio = GetComponent<AudioSource>();
            if (performanceCache.awareMod == null)
            {
                Utils.LogWarning("Ranged Attack Controller", "Your AI object " + gameObject.name + " does not have AWARENESS component attached. Sight, Noise emission and faction sensors will not work!");
                // Noise is forced off because sendNoiseSignal calls awareMod.IsObjectAlly.
                sendNoise = false;
            }
        }




        //Combat 'tick' - fires while the AI is alive and allowed to ranged attack, otherwise stops any ongoing attack
        public void TK()
        {
            if (performanceCache.healthMod != null)
            {
                if (!performanceCache.healthMod.alive || !performanceCache.healthMod.enabled)
                { CancelInvoke(); return; }
            }
            // A missing TargetController counts as not allowed to attack. Its enabled flag is not
            // checked here.
            if (performanceCache.targetMod != null && performanceCache.targetMod.canRangedAttack)
            {
                ExecuteRangedAttack();
            }
            else
            {
                if (isFiring)
                {
                    StopRangedAttack();
                }
            }
        }

        //Usually called from 'Tick' behaviors, this method wraps the call to fire a weapon with a few checks to control the RoF to what we want
        public void ExecuteRangedAttack()
        {
            // Repeated ticks do not stack bursts. isFiring stays true across bursts because
            // FireOneShot schedules the next one itself.
            if (isFiring == false)
            {
                Invoke("StartBurstFireSequence", timeBetweenShots);
                isFiring = true;
            }
        }







        //ATTACK BEGIN SEQUENCES
        //A weapon can have 'burst' setting, meaning it can fire off many rounds by holding down firing button. This is the start burst sequence code
        //Afterwards when you fire weapons it calls the sequence of 'OneShot' weapon fired code for as long as the burst length is, in this case only 1
        public void StartBurstFireSequence()
        {
            if (onBeginAttack != "")
            {
                PlayEffect(onBeginAttack);
            }
            if (sendFunction)
            {
                if (functionOnAttack != "")
                {
                    // RequireReceiver logs an error if no component on this object has the named
                    // method.
                    SendMessage(functionOnAttack, SendMessageOptions.RequireReceiver);
                }
            }

            bulletCountFired = 0;

            // The first shot comes 0.1 s after the burst begins. The noise alert goes out once per
            // burst, not once per shot.
            InvokeRepeating("FireOneShot", 0.1f, 0.1f);
            sendNoiseSignal();
        }
        private void sendNoiseSignal()
        {
            //if we need to alert other npcs by using 'awareness' then send out the noise - this allows NPcs or agents to come after this AI based on enemies attacking
            if (sendNoise)
            {
                // A cast distance of 0 makes this a sphere of radius noiseDistance around the AI.
                RaycastHit[] result = Physics.SphereCastAll(performanceCache.transform_cache.position, noiseDistance, performanceCache.transform_cache.up, 0f);
                foreach (RaycastHit res in result)
                {
                    if (res.collider != null)
                    {
                        if (res.collider.GetComponent<Identity>() != null && res.collider.GetComponent<Awareness>() != null)
                        {
                            if (!performanceCache.awareMod.IsObjectAlly(res.collider.GetComponent<Identity>().faction))
                            {
                                // Only non-allied objects that carry both Identity and Awareness
                                // are alerted, and they are given this AI's position.
                                res.collider.GetComponent<Awareness>().ReceiveNoiseAlert(performanceCache.transform_cache.position);
                            }
                        }
                    }
                }
            }
        }










        //Stop all attacks
        public void StopRangedAttack()
        {
            // A no-argument CancelInvoke also cancels TK and any pending HideMuzzleFlash. That is
            // why the flash is hidden and the tick is rescheduled below.
            CancelInvoke();
            bulletCountFired = 0;
            isFiring = false;
            HideMuzzleFlash();

            //Make sure we restrat the code looking for a combat 'tick'
            InvokeRepeating("TK", 2f, 0.1f);
        }

        //HIDE Muzzle Flash
        public void HideMuzzleFlash()
        {
            if (attachedMuzzleFlash != null)
            {
                attachedMuzzleFlash.SetActive(false);
            }
        }

        //CANCEL All Attacks
        void OnDisable()
        {
            CancelInvoke();
            // With isFiring cleared, the next ExecuteRangedAttack after re-enabling starts a fresh
            // burst.
            isFiring = false;
            HideMuzzleFlash();
        }

        //Set the weapon to projectile-based damage
        public void SwitchWeaponToProjectile()
        {
            damageCollisionType = DamageCollisionType.Projectile;
        }

        //play a named effect through the Effects Builder, if one is attached
        private void PlayEffect(string effectName)
        {
            if (performanceCache.ebx != null && effectName != "")
            {
                performanceCache.ebx.Play(effectName);
            }
        }











        //FIRING SEQUENCES / AMMUNITION CONTROL
        public void FireOneShot()
        {
            // With numberOfShots 1, the second call of each burst lands here and schedules the
            // next burst after timeBetweenShots.
            if (bulletCountFired >= numberOfShots)
            {
                CancelInvoke("FireOneShot");
                Invoke("StartBurstFireSequence", timeBetweenShots);
                return;
            }




            tempTarget = GetComponent<TargetController>().currentTarget;
            // With no target, the counter is not advanced, so this method keeps repeating every
            // 0.1 s until a target appears or the attack stops.
            if (tempTarget != null)
            {

                if (attachedMuzzleFlash != null)
                {
                    attachedMuzzleFlash.SetActive(true);
                    Invoke("HideMuzzleFlash", muzzleShowTime);
                }

                if (onFireOneShot != "")
                {
                    PlayEffect(onFireOneShot);
                }

                if (sendFunction)
                {
                    if (functionOnFireOneShot != "")
                    {
                        SendMessage(functionOnFireOneShot, SendMessageOptions.RequireReceiver);
                    }
                }



                //Aim at the target - something like a 'FollowTargetSmart'
                Collider c = tempTarget.GetComponent<Collider>();
                Vector3 targetPosition;
                if (c != null)
                {
                    // The aim point is the world-space centre of the collider bounds, not the
                    // target's pivot.
                    targetPosition = new Vector3(c.bounds.center.x, c.bounds.center.y, c.bounds.center.z);
                }
                else
                {
                    targetPosition = tempTarget.transform.position;
                }
                if (aimCheat)
                {
                    // The aim point is used only here. Without aimCheat, the bullet leaves along
                    // the shoot position's current rotation.
                    Vector3 directionNeeded = targetPosition - shootPosition.position;
                    Quaternion lookRotation = Quaternion.LookRotation(directionNeeded);
                    shootPosition.rotation = lookRotation;
                }



                if (damageCollisionType == DamageCollisionType.Projectile)
                {
                    //If no objectpool is setup at all, abort
                    if (performanceCache.objectPool == null)
                    {
                        // Returning skips the counter increment, so without a pool the burst never
                        // completes and this method keeps repeating.
                        return;
                    }




                    if (bulletToFire != null)
                    {
                        //Now pool it out of the pool controller
                        instantiatedBullet = performanceCache.objectPool.GetObject(bulletToFire, shootPosition.position, shootPosition.rotation);
                    }
                    else
                    {
                        instantiatedBullet = null;
                    }





                    if (instantiatedBullet == null)
                    {
                        // A missing prefab or an empty pool ends the call the same way, with the
                        // shot left uncounted.
                        return;
                    }



                    //Pass over the attacker for scripting references
                    if (instantiatedBullet.GetComponent<AttackerInfo>() != null)
                    {
                        if (instantiatedBullet.GetComponent<AttackerInfo>() != null)
                        {
                            // Pooled bullets are reused, so the attacker and faction are written
                            // on every shot. The faction comes from the Identity on this object.
                            instantiatedBullet.GetComponent<AttackerInfo>().attackerFaction = GetComponent<Identity>().faction;
                            instantiatedBullet.GetComponent<AttackerInfo>().attacker = gameObject;
                        }
                    }
                }




                // The count only goes up once a bullet has actually been taken from the pool.
                bulletCountFired = bulletCountFired + 1;
                isFiring = true;
            }
        }

    }
}

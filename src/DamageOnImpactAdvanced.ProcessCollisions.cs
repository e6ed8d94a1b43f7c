/*
 * Handles what a projectile does when it strikes something. Three collision entry points follow
 * the same path for non-grenade instances hit by a non-trigger collider. First they damage the
 * Health found on the struck object or its parents, or send it a named message if there is none.
 * Then they optionally apply splash damage within AOERadius and explosion force within radius, and
 * optionally hand the object back through a pool-return call. GrenadeStyleJ runs the same effects,
 * splash and force without a struck collider. Initialize must run first: it caches _myTransform,
 * _attackerInfo and _myAudioSource, locates the pool and schedules the timed invokes, and every
 * effect, splash and force step is skipped while _myTransform is still null.
 */
using UnityEngine;

namespace AIDesigner
{
    //Impact Damage Script
    //Script that can be added onto a projectile to damage anything it impacts with. 
    //Please note that this is a 3D script; 
    //if you are making a 2D game, you will need to use a 2D version of the systems, 
    //since 3D colliders DO NOT work in 2D games!
    public partial class DamageOnImpactAdvanced : Base
    {
        //Run on collider enter
        public virtual void ProcessCollisions(Collider other)
        {
            // Grenade instances ignore this method entirely, so a grenade neither deals direct
            // damage, splash, force nor returns to the pool from a collision here.
            if (isGrenade == false)
            {
                // A trigger collider skips every later step, including splash, force and the pool
                // return, so the projectile carries on through triggers untouched.
                if (!other.isTrigger)
                {
                    // The lookup covers the collider's object and its ancestors, so hitting a
                    // child collider still reaches a Health on the root. It is done once here so
                    // both the instant-kill branch and the normal branch reuse the same result.
                    Health targetHealth = other.gameObject.GetComponentInParent<Health>();
                    // InstantKillHitArea is searched only on the collider's own object, not its
                    // parents. When present, the fixed amounts below are used instead of the
                    // damage field.
                    if (other.gameObject.GetComponent(typeof(InstantKillHitArea)))
                    {
                        if (other !=null && other.gameObject != null){
                            // A disabled Health counts the same as a missing one and falls through
                            // to the message path.
                            if(targetHealth !=null && targetHealth.enabled)
                            {
                                //is of type Health
                                //send damage with attacker info
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    // The attacker path needs three things at once:
                                    // sendAttackerInfo set, an AttackerInfo found on this object
                                    // by Initialize, and its attacker assigned. If any is missing,
                                    // the plain TakeDamage call is used instead.
                                    targetHealth.TakeDamageWithData(1349f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    // The two fixed amounts differ, so the same instant-kill hit
                                    // passes 1349 when attacker info is sent and 1909 when it is
                                    // not.
                                    targetHealth.TakeDamage(1909f);
                                }

                                // Effects play after the damage call, at the projectile's cached
                                // position and rotation.
                                ActorHitEffectBurst();
                            }
                            else
                            {
                                // Only one exact value of onHitFunctionName leads to the non-actor
                                // effects. Any other value, including an empty one, takes the
                                // message route.
                                if (onHitFunctionName != "DisableColliders")
                                {
                                    SpawnActorEffectsE();
                                    // SendMessage reaches only the collider's own object, not the
                                    // parents searched for Health. With RequireReceiver, Unity
                                    // logs an error when no component there has a method of that
                                    // name.
                                    other.gameObject.SendMessage(onHitFunctionName, 333f, SendMessageOptions.RequireReceiver);
                                }
                                else
                                {
                                    PlayNonActorEffects();
                                }
                            }
                        }
                    }
                    else
                    {   if(targetHealth !=null && targetHealth.enabled)
                        {
                            //if target has a Health component
                            if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                            {
                                //has attacker info. Can be used for combo meters etc
                                targetHealth.TakeDamageWithData(damage, _attackerInfo.attacker); //send message with attacker info
                            }
                            else
                            {
                                targetHealth.TakeDamage(damage); //take damage with no attacker information
                            }
                            // Actor effects follow the damage, so they play whether or not
                            // attacker info was sent.
                            SpawnActorEffectsH();
                        }
                        else
                        {
                            //Doesn't have a health component
                            //send a message to them that we have hit them instead
                            if (onHitFunctionName != "Requested Effect '")
                            {
                                // Effects are spawned before the message is sent, so they appear
                                // even if no receiver exists.
                                SpawnActorEffectsM();
                                other.gameObject.SendMessage(onHitFunctionName, 1120f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                // The non-actor clip here plays only when soundEffect and
                                // soundEffectNonActor are both assigned; see the check in
                                // NonActorHitEffectBurst.
                                NonActorHitEffectBurst();
                            }
                            
                        }
                    }

                    //splash damage
                    if (enableSplashDamage)
                    {
                        // Splash is silently skipped if Initialize has not cached the transform.
                        if (_myTransform != null) { 
                            Vector3 explosionPos = _myTransform.position;
                            // The sphere is centred on the projectile at the moment of impact, so
                            // the collider just struck is normally inside it and its Health is
                            // damaged again. For example, with damage 10 the direct hit passes 10
                            // and splash passes another 10. A Health whose object has three
                            // colliders in range receives three splash calls.
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius); //OverlapSphere - all colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashTarget = hit.gameObject.GetComponentInParent<Health>();
                                // Trigger colliders are excluded from splash, just as from the
                                // direct hit.
                                if (!hit.isTrigger && splashTarget != null && splashTarget.enabled)
                                {
                                    //send damage with attacker info
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashTarget.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashTarget.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    //try to send a function instead to the object
                                    if (onHitFunctionName != "TK")
                                    {
                                        // The message goes to the directly struck object, not to
                                        // the splash collider, once for every collider in range
                                        // without an enabled Health. This can include the
                                        // projectile's own collider. DontRequireReceiver keeps
                                        // these repeated sends from logging errors.
                                        other.gameObject.SendMessage(onHitFunctionName, 1872f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }

                            }
                        }
                    }

                    //physics force explosion impact
                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null) { 
                            Vector3 explosionPos = _myTransform.position;
                            // Force uses radius, not AOERadius, so the push and the splash can
                            // reach different sets of colliders.
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                            foreach (Collider hit in colliders)
                            {
                                // The bool test on hit relies on Unity's check for destroyed
                                // objects. A Rigidbody with several colliders in range gets the
                                // explosion force once per collider, with 1507 as the upwards
                                // modifier.
                                if (hit && hit.GetComponent<Rigidbody>())
                                    hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1507f);
                            }
                        }
                    }

                    if (destroyOnImpact)
                    {
                        // The return happens only after every damage, effect and force step above
                        // has run.
                        ReturnToPool();
                    }
                }
            }
        }

        /// <summary>
        /// Plays the non-actor hit effect, sound and noise at the projectile's current pose. It
        /// uses the same three stages as every other effect helper in this class.
        /// </summary>
        private void NonActorHitEffectBurst()
        {
            if (onHitEffectNonActor != null) { 
                if(_myTransform != null) { 
                    if (onHitEffectNonActor != null) { 
                        // The effect is spawned as a free instance, so it outlives the projectile
                        // when the projectile is pooled or destroyed.
                        Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                // The outer check tests soundEffect but the clip played is soundEffectNonActor.
                // Both must be set for any sound to play here.
                if (_myTransform != null && _myAudioSource != null && soundEffectNonActor != null) { 
                    _myAudioSource.clip = soundEffectNonActor;
                    // The one cached AudioSource is shared by all helpers. Assigning a clip and
                    // calling Play restarts it and cuts off anything already playing on it.
                    _myAudioSource.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                // emitNoiseOnImpact does nothing unless a NoiseEmitter sits on this same object.
                // It is looked up again on every call.
                if(GetComponent(typeof(NoiseEmitter))){
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Follows the same path as ProcessCollisions, with different fixed instant-kill amounts
        /// (1653 with attacker info, 193 without) and different effect helpers. The message in the
        /// non-Health branch is sent with DontRequireReceiver.
        /// </summary>
        public virtual void ProcessCollisionsEnter(Collider other)
        {
            if (isGrenade == false)
            {
                if (!other.isTrigger)
                {
                    Health targetHealth = other.gameObject.GetComponentInParent<Health>();
                    if (other.gameObject.GetComponent(typeof(InstantKillHitArea)))
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (targetHealth != null && targetHealth.enabled)
                            {
                                //is of type Health
                                //send damage with attacker info
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    targetHealth.TakeDamageWithData(1653f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    targetHealth.TakeDamage(193f);
                                }

                                SpawnActorEffectsF();
                            }
                            else
                            {
                                // Here an empty onHitFunctionName is the only value that skips the
                                // message and spawns the non-actor effects.
                                if (onHitFunctionName != "")
                                {
                                    SpawnActorEffectsL();
                                    // RequireReceiver logs an error when nothing on the collider's
                                    // object has a method with this name.
                                    other.gameObject.SendMessage(onHitFunctionName, 1682f, SendMessageOptions.RequireReceiver);
                                }
                                else
                                {
                                    SpawnNonActorEffectsE();
                                }

                            }

                        }
                    }
                    else
                    {
                        if (targetHealth != null && targetHealth.enabled)
                        {
                            //if target has a Health component
                            if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                            {
                                //has attacker info. Can be used for combo meters etc
                                targetHealth.TakeDamageWithData(damage, _attackerInfo.attacker); //send message with attacker info
                            }
                            else
                            {
                                targetHealth.TakeDamage(damage); //take damage with no attacker information
                            }
                            // Actor effects play after damage has been applied, using this file's
                            // actor-effect helper.
                            ActorHitEffectLegacy();
                        }
                        else
                        {
                            //Doesn't have a health component
                            //send a message to them that we have hit them instead
                            if (onHitFunctionName != "Brain")
                            {
                                SpawnActorEffectsE();
                                other.gameObject.SendMessage(onHitFunctionName, 1601f, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                SpawnNonActorEffectsH();
                            }

                        }
                    }

                    //splash damage
                    if (enableSplashDamage)
                    {
                        if (_myTransform != null)
                        {
                            Vector3 explosionPos = _myTransform.position;
                            // As in ProcessCollisions, the struck collider is normally inside this
                            // sphere and so takes splash on top of the direct hit.
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius); //OverlapSphere - all colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashTarget = hit.gameObject.GetComponentInParent<Health>();
                                if (!hit.isTrigger && splashTarget != null && splashTarget.enabled)
                                {
                                    //send damage with attacker info
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashTarget.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashTarget.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    //try to send a function instead to the object
                                    if (onHitFunctionName != "")
                                    {
                                        // An empty function name suppresses the fallback message.
                                        // Otherwise the struck object gets one message per
                                        // collider in range that lacks an enabled Health.
                                        other.gameObject.SendMessage(onHitFunctionName, 1365f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }

                            }
                        }
                    }

                    //physics force explosion impact
                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                            foreach (Collider hit in colliders)
                            {
                                if (hit && hit.GetComponent<Rigidbody>())
                                    hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 585f);
                            }
                        }
                    }

                    if (destroyOnImpact)
                    {
                        ReturnToPool();
                    }
                }
            }
        }
        /// <summary>
        /// Detonates without any struck collider. It plays effect, sound and noise unconditionally,
        /// then damages every enabled Health in AOERadius, pushes Rigidbodies in radius, and
        /// finally returns through ReturnToPoolC.
        /// </summary>
        public void GrenadeStyleJ()
        {
            if (onHitEffect != null)
            {
                if (_myTransform != null)
                {
                    // The effect appears even when nothing is in range, since no target check
                    // precedes it.
                    Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
                }

            }
            // Unlike the non-actor helpers, only soundEffect is needed here, and it is the clip
            // played.
            if (soundEffect != null)
            {
                if (_myTransform != null && _myAudioSource != null)
                {
                    _myAudioSource.clip = soundEffect;
                    _myAudioSource.Play();
                }
            }
            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }

            //splash damage
            if (enableSplashDamage)
            {
                if (_myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;
                    Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius); //OverlapSphere - all colliders
                    // Unlike the collision paths, colliders without an enabled Health are skipped
                    // here with no fallback message.
                    foreach (Collider hit in colliders)
                    {
                        Health targetHealth = hit.gameObject.GetComponentInParent<Health>();
                        // A Health with several colliders in range is hit once per collider. For
                        // example, two colliders with damage 25 give two calls of 25.
                        if (!hit.isTrigger && targetHealth != null && targetHealth.enabled)
                        {
                            //send damage with attacker info
                            if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                            {
                                targetHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                            }
                            else
                            {
                                targetHealth.TakeDamage(damage);
                            }
                        }
                    }
                }
            }

            //physics force explosion impact
            if (usePhysicsImpact)
            {
                if (_myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;
                    Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                    foreach (Collider hit in colliders)
                    {
                        if (hit && hit.GetComponent<Rigidbody>())
                            hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1333f);
                    }
                }
            }

            // destroyOnImpact still decides whether the grenade is returned, even though no impact
            // occurred.
            if (destroyOnImpact)
            {
                ReturnToPoolC();
            }
        }

        /// <summary>
        /// Plays the actor hit effect, sound and noise. It is used on the instant-kill message path
        /// of ProcessCollisionsEnter.
        /// </summary>
        private void SpawnActorEffectsL()
        {
            if (onHitEffect != null)
            {
                if (_myTransform != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
                    }
                }

            }

            if (soundEffect != null)
            {
                if (_myTransform != null && _myAudioSource != null && soundEffect != null)
                {
                    _myAudioSource.clip = soundEffect;
                    _myAudioSource.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        //Auto Destroy Script
        public void DestroySelf()
        {
            //Cancel any pending invoke on this method being run
            CancelInvoke();
            //Set this instance active for future pooling use
            gameObject.SetActive(true);
            //Return to pool if we're using an object pool
            if (_objectPool != null)
            {
                // The pool's own object is searched again for ObjectPool, and the object stays
                // alive for reuse. Destroy below runs only when no pool reference was cached.
                _objectPool.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                // Destroy takes effect at the end of the current frame, so code after this call in
                // the same frame still runs against the object.
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Plays the actor effect, sound and noise before ProcessCollisions sends its message to a
        /// target without Health.
        /// </summary>
        private void SpawnActorEffectsM()
        {
            if (onHitEffect != null) { 
                if(_myTransform != null) { 
                    if (onHitEffect != null) { 
                        Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (_myTransform != null && _myAudioSource != null && soundEffect != null) { 
                    _myAudioSource.clip = soundEffect;
                    _myAudioSource.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Caches the references every other method depends on, then arms the timers. The order
        /// matters because later helpers read _myTransform, _myAudioSource and _attackerInfo.
        /// </summary>
        private void Initialize()
        {

            //initial object if exists
            _myTransform = transform;
            // This may be null. Every damage branch checks it before using attacker, so a missing
            // AttackerInfo falls back to plain damage.
            _attackerInfo = GetComponent<AttackerInfo>();

            if (autoDestroy)
            {
                // Invoke calls by method name after the delay, so BehaviorUpdateLayer must keep
                // this exact name or the timed return never happens. The call is made with no
                // compile-time check.
                Invoke("BehaviorUpdateLayer", secondsToSelfDestruct);
            }

            // A missing AudioSource leaves this null, and every sound step then skips playback.
            _myAudioSource = GetComponent<AudioSource>();


            FindObjectPool();
            // Grenades get a second timed call after damageTimer. BehaviorUpdateLayer and
            // DestroySelf call CancelInvoke, which drops every pending invoke on this component,
            // so an earlier self-destruct cancels this one.
            if (isGrenade)
            {
                Invoke("RegenShield", damageTimer);
            }
        }

        /// <summary>
        /// GameObject.Find matches the exact name and only returns active objects. An inactive or
        /// renamed pool leaves _objectPool null and leads to Destroy later.
        /// </summary>
        private void GetMainObjectPool()
        {
            GameObject poolObject = GameObject.Find("Object Pool");
            if (poolObject != null){
                _objectPool = poolObject.GetComponent<ObjectPool>();
            }
            else{
                // Clearing the field means a stale reference from an earlier lookup cannot survive
                // a failed search.
                _objectPool = null;
            }
        }

        /// <summary>
        /// Same behaviour as NonActorHitEffectBurst. It is used when ProcessImpact hits something
        /// with no Health and an empty function name.
        /// </summary>
        private void SpawnNonActorEffectsI()
        {
            if (onHitEffectNonActor != null) { 
                if(_myTransform != null) { 
                    if (onHitEffectNonActor != null) { 
                        Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                // Both soundEffect and soundEffectNonActor must be assigned, or the non-actor clip
                // stays silent.
                if (_myTransform != null && _myAudioSource != null && soundEffectNonActor != null) { 
                    _myAudioSource.clip = soundEffectNonActor;
                    _myAudioSource.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Non-actor effect, sound and noise, with the same gating as the other non-actor helpers.
        /// </summary>
        private void NonActorHitEffectBurstMesh2()
        {
            if (onHitEffectNonActor != null) { 
                if(_myTransform != null) { 
                    if (onHitEffectNonActor != null) { 
                        Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (_myTransform != null && _myAudioSource != null && soundEffectNonActor != null) { 
                    _myAudioSource.clip = soundEffectNonActor;
                    _myAudioSource.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Identical to NonActorHitEffectBurstMesh2, including the dual clip check.
        /// </summary>
        private void NonActorHitEffectBurstMesh3()
        {
            if (onHitEffectNonActor != null) { 
                if(_myTransform != null) { 
                    if (onHitEffectNonActor != null) { 
                        Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (_myTransform != null && _myAudioSource != null && soundEffectNonActor != null) { 
                    _myAudioSource.clip = soundEffectNonActor;
                    _myAudioSource.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Target of the timed Invoke from Initialize. It cancels every remaining invoke on this
        /// component, then hands the object to the pool if one was found, else destroys it.
        /// </summary>
        public void BehaviorUpdateLayer()
        {
            //Cancel any pending invoke on this method being run
            CancelInvoke();
            //Set this instance active for future pooling use
            gameObject.SetActive(true);
            //Return to pool if we're using an object pool
            if (_objectPool != null)
            {
                // ReturnObject receives the whole GameObject, so the pool takes over its further
                // lifetime.
                _objectPool.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Same path again, with instant-kill amounts of 162 with attacker info and 1731 without,
        /// ending in ReturnToPoolA. Its message options differ: the instant-kill message ignores a
        /// missing receiver, while the non-Health and splash messages require one.
        /// </summary>
        public virtual void ProcessImpact(Collider other)
        {
            if (isGrenade == false)
            {
                if (!other.isTrigger)
                {
                    Health targetHealth = other.gameObject.GetComponentInParent<Health>();
                    if (other.gameObject.GetComponent(typeof(InstantKillHitArea)))
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (targetHealth != null && targetHealth.enabled)
                            {
                                //send damage with attacker info
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    targetHealth.TakeDamageWithData(162f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    targetHealth.TakeDamage(1731f);
                                }

                                ActorHitEffectBurst();
                            }
                            else
                            {
                                if (onHitFunctionName != "")
                                {
                                    SpawnActorEffectsD();
                                    // Effects spawn before the message, and a missing receiver is
                                    // ignored here.
                                    other.gameObject.SendMessage(onHitFunctionName, 1955f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    SpawnNonActorEffectsE();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (targetHealth != null && targetHealth.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                            {
                                targetHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                            }
                            else
                            {
                                targetHealth.TakeDamage(damage);
                            }
                            SpawnActorEffectsI();
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                HandleImpactEffects();
                                // RequireReceiver logs an error if the struck object has no
                                // matching method.
                                other.gameObject.SendMessage(onHitFunctionName, 615f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                SpawnNonActorEffectsI();
                            }
                        }
                    }

                    //splash damage
                    if (enableSplashDamage)
                    {
                        if (_myTransform != null)
                        {
                            Vector3 explosionPos = _myTransform.position;
                            // Any enabled Health in range, including the one just hit directly,
                            // takes damage once per overlapping non-trigger collider.
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);
                            foreach (Collider hit in colliders)
                            {
                                Health splashTarget = hit.gameObject.GetComponentInParent<Health>();
                                if (!hit.isTrigger && splashTarget != null && splashTarget.enabled)
                                {
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashTarget.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashTarget.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    // Only one exact name suppresses the fallback. Every other
                                    // value sends to the struck object once per collider in range
                                    // without an enabled Health.
                                    if (onHitFunctionName != "Object Pool")
                                    {
                                        // With RequireReceiver, each such send logs an error when
                                        // the struck object lacks the method. For example, three
                                        // plain colliders in range give three errors.
                                        other.gameObject.SendMessage(onHitFunctionName, 1252f, SendMessageOptions.RequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    //physics force explosion impact
                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                            foreach (Collider hit in colliders)
                            {
                                if (hit && hit.GetComponent<Rigidbody>())
                                    hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 456f);
                            }
                        }
                    }

                    if (destroyOnImpact)
                    {
                        // The return runs after splash and force, so those queries still use the
                        // projectile's position.
                        ReturnToPoolA();
                    }
                }
            }
        }

        /// <summary>
        /// Actor effect, sound and noise played after normal damage in ProcessCollisionsEnter.
        /// </summary>
        private void ActorHitEffectLegacy()
        {
            if (onHitEffect != null)
            {
                if (_myTransform != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
                    }
                }

            }
            if (soundEffect != null)
            {
                // The clip is reassigned on every call, so a hit overrides whatever clip another
                // helper last set.
                if (_myTransform != null && _myAudioSource != null && soundEffect != null)
                {
                    _myAudioSource.clip = soundEffect;
                    _myAudioSource.Play();
                }
            }
            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Actor effect, sound and noise played after instant-kill damage in ProcessCollisions and
        /// ProcessImpact.
        /// </summary>
        private void ActorHitEffectBurst()
        {
            if (onHitEffect != null)
            {
                if (_myTransform != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
                    }
                }

            }
            if (soundEffect != null)
            {
                if (_myTransform != null && _myAudioSource != null && soundEffect != null)
                {
                    _myAudioSource.clip = soundEffect;
                    _myAudioSource.Play();
                }
            }
            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Same three-step sequence as the other actor helpers: spawn effect, play soundEffect,
        /// emit noise if a NoiseEmitter is present.
        /// </summary>
        private void SpawnActorEffectsN()
        {
            if (onHitEffect != null)
            {
                if (_myTransform != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
                    }
                }

            }

            if (soundEffect != null)
            {
                if (_myTransform != null && _myAudioSource != null && soundEffect != null)
                {
                    _myAudioSource.clip = soundEffect;
                    _myAudioSource.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }
    }
}

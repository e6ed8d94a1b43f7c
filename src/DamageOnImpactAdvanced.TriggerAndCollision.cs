/*
 * Resolves what happens when a projectile touches a collider. Unless it is a grenade or the
 * collider is a trigger, it damages the Health found on the hit object or its parents and plays
 * hit effects. It can then damage everything in an area, push nearby rigidbodies and remove the
 * projectile. Four public entry points repeat this sequence; they differ in which effect helper
 * each branch calls and in whether removal goes through DestroySelf or ReturnToPool. Setup methods
 * cache the transform, AttackerInfo, AudioSource and scene object pool that the impact and effect
 * code reads later, so setup must run before any impact.
 */
using UnityEngine;

namespace AIDesigner
{
    /// Damage On Impact Advanced is for ranged weapons that are projectiles/bullets.
    /// You can set:
    /// * Invoke Instant Self-Destroy
    /// * On Hit Effect Particle Object
    /// * On Hit Sound Effect
    /// * Can activate Noise Emitter with noise size
    /// * Can be set for normal or grenade type impact damage
    /// * Adjust AOE Splash Damage, including customizable radius
    /// * Can have rigid body force impact adjustments
    public partial class DamageOnImpactAdvanced : Base
    {
        // TRIGGER
        public virtual void TriggerImpact(Collider col)
        {
            // Grenades fall straight through this method with no effect, and trigger colliders are
            // ignored, so only solid colliders on non-grenade projectiles are handled here.
            if (isGrenade == false && col.isTrigger == false)
            {
                // Searches the hit object and then its parents, so a collider on a child object
                // such as a limb still reaches the Health on the root. A null result routes the
                // hit to the non-actor branches below.
                Health hitHealth = col.gameObject.GetComponentInParent<Health>();

                // InstantKillHitArea is looked up on the collider's own object only, not on its
                // parents. When present, the fixed amounts below replace the configured damage
                // field.
                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        // A disabled Health counts the same as none, so the object is treated like
                        // scenery and gets the non-actor handling instead of damage.
                        if (hitHealth != null && hitHealth.enabled)
                        {
                            // Attacker data is passed only when sendAttackerInfo is on and both
                            // the cached AttackerInfo and its attacker reference exist. Otherwise
                            // the plain damage call runs, so a missing AttackerInfo never prevents
                            // the hit from landing.
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                hitHealth.TakeDamageWithData(379.0f, _attackerInfo.attacker);
                            }
                            else
                            {
                                hitHealth.TakeDamage(260.0f);
                            }

                            // On an actor hit, HandleImpactEffects plays the onHitEffect and
                            // soundEffect set rather than the non-actor set.
                            HandleImpactEffects();
                        }
                        else
                        {
                            // When onHitFunctionName is not the empty string, the hit object is
                            // also messaged after the non-actor effects play.
                            if (onHitFunctionName != "")
                            {
                                PlayNonActorEffects();
                                // SendMessage calls the named method on every MonoBehaviour of
                                // that GameObject, passing the float as its argument.
                                // DontRequireReceiver means nothing is logged if no component
                                // implements it.
                                col.gameObject.SendMessage(onHitFunctionName, 304.0f, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                HandleImpactEffectsNonActor();
                            }
                        }
                    }
                }
                else
                {
                    // This is the normal body-hit path; it uses the configured damage field
                    // instead of a fixed amount.
                    if (hitHealth != null && hitHealth.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null &&
                            _attackerInfo.attacker != null)
                        {
                            hitHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            hitHealth.TakeDamage(damage);
                        }

                        HandleImpactEffects();
                    }
                    else
                    {
                        if (onHitFunctionName != "<color=green><b>{AI DESIGNER} </b></color><color=red><b>{WARNING}{")
                        {
                            PlayNonActorEffects();
                            // With RequireReceiver, Unity logs an error if no component on the hit
                            // object has a method of that name. The call still returns normally,
                            // so the code after it keeps running.
                            col.gameObject.SendMessage(onHitFunctionName, 21.0f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            PlayNonActorEffects();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && _myTransform != null)
                {
                    // The area is centred on the projectile's own position at the moment of
                    // impact, not on the contact point.
                    Vector3 explosionPos = _myTransform.position;

                    // OverlapSphere returns colliders of every kind inside AOERadius, including
                    // triggers. The isTrigger test below filters them one item at a time.
                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        // Each collider resolves to its nearest Health up the hierarchy. A
                        // character made of several colliders can therefore be damaged once for
                        // each of its colliders visited here.
                        Health health = item.gameObject.GetComponentInParent<Health>();

                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                health.TakeDamageWithData(damage, _attackerInfo.attacker);
                            }
                            else
                            {
                                health.TakeDamage(damage);
                            }
                        }
                        else
                        {
                            // Colliders without a usable Health send the message to the originally
                            // hit object, not to the item found in the sphere. That object can
                            // therefore receive the message once per such item.
                            if (onHitFunctionName != "")
                            {
                                col.gameObject.SendMessage(onHitFunctionName, 886.0f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && _myTransform != null)
                {
                    // The physics push uses its own radius, independent of AOERadius, so area
                    // damage and knockback can reach different distances.
                    Vector3 explosionPos = _myTransform.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, radius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        // The Rigidbody is looked up on the collider's own object only, so
                        // colliders whose body sits on a parent are not pushed.
                        if (item && item.GetComponent<Rigidbody>())
                        {
                            // AddExplosionForce scales the force down linearly with distance out
                            // to radius. For example, a body at radius/2 receives about half of
                            // explosionForce. The non-zero upwards modifier shifts the apparent
                            // explosion point downward, so bodies are also lifted.
                            item.GetComponent<Rigidbody>()
                                .AddExplosionForce(explosionForce, explosionPos, radius, 550.0f);
                        }
                    }
                }

                // destroy - send option
                if (destroyOnImpact)
                {
                    // Removal comes last, so the area damage and force above still read this
                    // projectile's position before it goes away.
                    DestroySelf();
                }
            }
        }

        /// <summary>
        /// Runs the same sequence as TriggerImpact with a few differences. Actor hits play the
        /// non-actor effects, while the plain non-actor path with a function name plays
        /// HandleImpactEffects. The area loops visit every collider OverlapSphere returns, and
        /// removal goes through ReturnToPool instead of DestroySelf.
        /// </summary>
        public virtual void CollisionImpact(Collider col)
        {
            if (isGrenade == false && col.isTrigger == false)
            {
                Health hitHealth = col.gameObject.GetComponentInParent<Health>();

                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        if (hitHealth != null && hitHealth.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                hitHealth.TakeDamageWithData(1272.0f, _attackerInfo.attacker);
                            }
                            else
                            {
                                hitHealth.TakeDamage(948.0f);
                            }

                            // Unlike TriggerImpact, an instant-kill hit on an actor here plays the
                            // non-actor particle and sound.
                            PlayNonActorEffects();
                        }
                        else
                        {
                            if (onHitFunctionName != "DelayStart")
                            {
                                // The actor effect set is played here even though the object has
                                // no usable Health, followed by the message to it.
                                HandleImpactEffects();
                                col.gameObject.SendMessage(onHitFunctionName, 871.0f, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                PlayNonActorEffects();
                            }
                        }
                    }
                }
                else
                {
                    if (hitHealth != null && hitHealth.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null &&
                            _attackerInfo.attacker != null)
                        {
                            hitHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            hitHealth.TakeDamage(damage);
                        }

                        // Actor body hits also use the non-actor effects in this method.
                        PlayNonActorEffects();
                    }
                    else
                    {
                        if (onHitFunctionName != "UpdateGroundAwareness")
                        {
                            HandleImpactEffects();
                            // The message is sent after the effects have already been spawned.
                            // DontRequireReceiver keeps a target without that method silent.
                            col.gameObject.SendMessage(onHitFunctionName, 1350.0f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PlayNonActorHitFeedback();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && _myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    // foreach visits every returned collider. For example, with damage 10 and
                    // three colliders of one character inside AOERadius, that character's Health
                    // is called three times, for 30 in total.
                    foreach (var item in surroundingObjects)
                    {
                        Health health = item.gameObject.GetComponentInParent<Health>();
                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                health.TakeDamageWithData(damage, _attackerInfo.attacker);
                            }
                            else
                            {
                                health.TakeDamage(damage);
                            }
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                // The message target is the directly hit object, not the
                                // surrounding item, so it is sent once for every item in the
                                // sphere without a usable Health.
                                col.gameObject.SendMessage(onHitFunctionName, 524.0f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && _myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, radius);
                    // Every collider in the sphere is visited, including the projectile's own if
                    // it has one. Only colliders whose own object carries a Rigidbody are pushed.
                    foreach (var item in surroundingObjects)
                    {
                        if (item && item.GetComponent<Rigidbody>())
                        {
                            item.GetComponent<Rigidbody>()
                                .AddExplosionForce(explosionForce, explosionPos, radius, 931.0f);
                        }
                    }
                }

                // destroy - send option
                if (destroyOnImpact)
                {
                    // Removal here goes through ReturnToPool, where TriggerImpact calls
                    // DestroySelf.
                    ReturnToPool();
                }
            }
        }

        /// <summary>
        /// Cancels this object's pending timed calls and deactivates it. It then hands the object
        /// to the pool found at setup, or destroys it when no pool was found.
        /// </summary>
        public void DespawnProjectile()
        {
            // Without this, a self-destruct or grenade timer scheduled during setup could still
            // fire after the instance has been reused from the pool.
            CancelInvoke();
            // The object is deactivated before it reaches the pool, so it stops rendering and
            // stops receiving physics callbacks while it waits to be reused.
            gameObject.SetActive(false);

            // _objectPool is null when FindObjectPool found no active object with the exact name
            // it searches for, or when setup never ran.
            if (_objectPool != null)
            {
                _objectPool.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                // Without a pool the instance is destroyed outright rather than recycled.
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Plays the non-actor feedback set: the non-actor particle at the projectile's position
        /// and rotation, the non-actor sound, and optionally a noise. Each part is skipped on its
        /// own when its asset or component is missing.
        /// </summary>
        private void PlayNonActorEffects()
        {
            if (onHitEffectNonActor != null && _myTransform != null && onHitEffectNonActor != null)
            {
                Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
            }

            if (soundEffectNonActor != null && _myTransform != null && _myAudioSource != null && soundEffectNonActor != null)
            {
                // The clip is assigned in both branches, but only the Play branch below uses the
                // source itself.
                _myAudioSource.clip = soundEffectNonActor;
                // This projectile is gone this frame: play the sound where it hit, so it is not cut off.
                if (destroyOnImpact)
                {
                    // PlayClipAtPoint plays on a temporary audio object that outlives this
                    // projectile. It copies only the volume of the cached source, not its other
                    // settings such as pitch or spatial blend.
                    AudioSource.PlayClipAtPoint(soundEffectNonActor, _myTransform.position, _myAudioSource.volume);
                }
                else
                {
                    _myAudioSource.Play();
                }
            }

            // A noise is emitted only when emitNoiseOnImpact is on and a NoiseEmitter sits on this
            // same object. GetComponent is called once for the check and again for the call.
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }

        /// <summary>
        /// Caches the components that the impact and effect code relies on, optionally schedules
        /// timed calls, and locates the object pool. Until a setup method like this runs,
        /// _myTransform is null, so effects, area damage and knockback are silently skipped.
        /// </summary>
        private void InitializeProjectile()
        {
            _myTransform = transform;
            // AttackerInfo is optional. When it is absent, every damage call uses the plain
            // TakeDamage form.
            _attackerInfo = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("SpendPoints", secondsToSelfDestruct);
            }

            // audio
            _myAudioSource = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            FindObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("Requested Global Flag name ' ", damageTimer);
            }
        }

        /// <summary>
        /// Performs the same caching, scheduling and pool lookup steps in the same order as
        /// InitializeProjectile.
        /// </summary>
        private void SetupProjectile()
        {
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("[WARNING]", secondsToSelfDestruct);
            }

            // audio
            _myAudioSource = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            FindObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("Requested Global Flag name ' ", damageTimer);
            }
        }

        /// <summary>
        /// Looks the pool up by exact GameObject name and caches its ObjectPool component. The
        /// field is reset on every call, so a previous reference is not kept when the pool is gone.
        /// </summary>
        private void FindObjectPool()
        {
            // GameObject.Find walks the loaded scenes on each call and returns only active
            // objects, so an inactive pool object is treated as absent.
            var goObjectPool = GameObject.Find("Object Pool");

            if (goObjectPool != null)
            {
                // If the named object exists but has no ObjectPool component, this is null as
                // well, and the projectile is destroyed rather than pooled.
                _objectPool = goObjectPool.GetComponent<ObjectPool>();
            }
            else
            {
                _objectPool = null;
            }
        }

        /// <summary>
        /// Follows the same caching and lookup sequence as the other setup methods.
        /// </summary>
        private void Init()
        {
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("", secondsToSelfDestruct);
            }

            // audio
            _myAudioSource = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            FindObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("", damageTimer);
            }
        }

        /// <summary>
        /// Spawns the non-actor particle and plays the non-actor clip on the projectile's own
        /// AudioSource, with no PlayClipAtPoint branch. Because of that, the sound ends whenever
        /// this object is destroyed or deactivated.
        /// </summary>
        private void PlayNonActorEffectsAlt()
        {
            if (onHitEffectNonActor != null && _myTransform != null && onHitEffectNonActor != null)
            {
                Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
            }

            if (soundEffect != null && _myTransform != null && _myAudioSource != null && soundEffectNonActor != null)
            {
                _myAudioSource.clip = soundEffectNonActor;
                // Play restarts the cached source, cutting off any clip it was already playing.
                _myAudioSource.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }

        /// <summary>
        /// Has the same body as PlayNonActorEffectsAlt; TriggerImpact calls it for an instant-kill
        /// hit on an object without usable Health when no function name is set.
        /// </summary>
        private void HandleImpactEffectsNonActor()
        {
            if (onHitEffectNonActor != null && _myTransform != null && onHitEffectNonActor != null)
            {
                Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
            }

            if (soundEffect != null && _myTransform != null && _myAudioSource != null && soundEffectNonActor != null)
            {
                _myAudioSource.clip = soundEffectNonActor;
                _myAudioSource.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }

        /// <summary>
        /// Follows the same caching and lookup sequence as the other setup methods.
        /// </summary>
        private void PrepareProjectile()
        {
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("DelayStart", secondsToSelfDestruct);
            }

            // audio
            _myAudioSource = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            FindObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("", damageTimer);
            }
        }

        /// <summary>
        /// Plays the actor feedback set: onHitEffect, soundEffect and an optional noise. It chooses
        /// PlayClipAtPoint or the local source in the same way as PlayNonActorEffects.
        /// </summary>
        private void HandleImpactEffects()
        {
            if (onHitEffect != null && _myTransform != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }

            if (soundEffect != null && _myTransform != null && _myAudioSource != null && soundEffect != null)
            {
                _myAudioSource.clip = soundEffect;
                // This projectile is gone this frame: play the sound where it hit, so it is not cut off.
                if (destroyOnImpact)
                {
                    // When destroyOnImpact is on, the sound is detached from this object, so it
                    // keeps playing after removal.
                    AudioSource.PlayClipAtPoint(soundEffect, _myTransform.position, _myAudioSource.volume);
                }
                else
                {
                    _myAudioSource.Play();
                }
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }

        // TRIGGER
        public virtual void TriggerStayImpact(Collider col)
        {
            // Runs the same sequence as TriggerImpact, but removal goes through ReturnToPool. If
            // it is wired to a per-frame contact callback and destroyOnImpact is off, damage, area
            // damage and force repeat on every call while contact lasts.
            if (isGrenade == false && col.isTrigger == false)
            {
                Health hitHealth = col.gameObject.GetComponentInParent<Health>();

                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        if (hitHealth != null && hitHealth.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                hitHealth.TakeDamageWithData(8.0f, _attackerInfo.attacker);
                            }
                            else
                            {
                                hitHealth.TakeDamage(890.0f);
                            }

                            // An instant-kill actor hit plays the actor effect set, the same as in
                            // TriggerImpact.
                            HandleImpactEffects();
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                PlayNonActorEffects();
                                // RequireReceiver logs an error when the hit object has no method
                                // with this name.
                                col.gameObject.SendMessage(onHitFunctionName, 1008.0f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                PlayNonActorEffects();
                            }
                        }
                    }
                }
                else
                {
                    if (hitHealth != null && hitHealth.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null &&
                            _attackerInfo.attacker != null)
                        {
                            hitHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            hitHealth.TakeDamage(damage);
                        }

                        HandleImpactEffects();
                    }
                    else
                    {
                        if (onHitFunctionName != "")
                        {
                            // Here the plain non-actor path with a function name plays the actor
                            // effect set before the message is sent.
                            HandleImpactEffects();
                            col.gameObject.SendMessage(onHitFunctionName, 1649.0f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PlayNonActorEffects();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && _myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        Health health = item.gameObject.GetComponentInParent<Health>();
                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                health.TakeDamageWithData(damage, _attackerInfo.attacker);
                            }
                            else
                            {
                                health.TakeDamage(damage);
                            }
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                // The directly hit object receives one message per surrounding
                                // item that has no usable Health.
                                col.gameObject.SendMessage(onHitFunctionName, 1423.0f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && _myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, radius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        if (item && item.GetComponent<Rigidbody>())
                        {
                            item.GetComponent<Rigidbody>()
                                .AddExplosionForce(explosionForce, explosionPos, radius, 1212.0f);
                        }
                    }
                }

                // destroy - send option
                if (destroyOnImpact)
                {
                    // Returning to the pool ends the contact, which stops the repeated per-call
                    // damage described above.
                    ReturnToPool();
                }
            }
        }

        /// <summary>
        /// Plays the actor effect set, always on the projectile's own AudioSource. The sound
        /// therefore stops if this object is destroyed or deactivated.
        /// </summary>
        private void HandleImpactEffectsNoSendName()
        {
            if (onHitEffect != null && _myTransform != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }

            if (soundEffect != null && _myTransform != null && _myAudioSource != null && soundEffect != null)
            {
                _myAudioSource.clip = soundEffect;
                // Play restarts the cached source, cutting off any clip it was already playing.
                _myAudioSource.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }

        /// <summary>
        /// Another copy of the impact sequence that removes the projectile through ReturnToPool.
        /// Its messages use RequireReceiver, so a target without the named method logs an error on
        /// each call.
        /// </summary>
        public virtual void CollisionStayImpact(Collider col)
        {
            if (isGrenade == false && col.isTrigger == false)
            {
                Health hitHealth = col.gameObject.GetComponentInParent<Health>();

                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        if (hitHealth != null && hitHealth.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                hitHealth.TakeDamageWithData(1757.0f, _attackerInfo.attacker);
                            }
                            else
                            {
                                hitHealth.TakeDamage(1076.0f);
                            }

                            // An instant-kill actor hit plays the actor effect set.
                            HandleImpactEffects();
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                HandleImpactEffects();
                                col.gameObject.SendMessage(onHitFunctionName, 42.0f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                PlayNonActorEffects();
                            }
                        }
                    }
                }
                else
                {
                    if (hitHealth != null && hitHealth.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null &&
                            _attackerInfo.attacker != null)
                        {
                            hitHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            hitHealth.TakeDamage(damage);
                        }

                        // Actor body hits play the actor effect set, the same as in TriggerImpact.
                        HandleImpactEffects();
                    }
                    else
                    {
                        if (onHitFunctionName != "SpendPoints")
                        {
                            HandleImpactEffects();
                            col.gameObject.SendMessage(onHitFunctionName, 645.0f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            PlayNonActorEffects();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && _myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        Health health = item.gameObject.GetComponentInParent<Health>();
                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && _attackerInfo != null &&
                                _attackerInfo.attacker != null)
                            {
                                health.TakeDamageWithData(damage, _attackerInfo.attacker);
                            }
                            else
                            {
                                health.TakeDamage(damage);
                            }
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                // With RequireReceiver, this can log one error for every
                                // non-Health item in the sphere when the hit object lacks the
                                // method.
                                col.gameObject.SendMessage(onHitFunctionName, 487.0f, SendMessageOptions.RequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && _myTransform != null)
                {
                    Vector3 explosionPos = _myTransform.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, radius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        if (item && item.GetComponent<Rigidbody>())
                        {
                            // Knockback is applied on every call that gets this far, so a
                            // lingering contact keeps pushing the nearby bodies.
                            item.GetComponent<Rigidbody>()
                                .AddExplosionForce(explosionForce, explosionPos, radius, 430.0f);
                        }
                    }
                }

                // destroy - send option
                if (destroyOnImpact)
                {
                    // Returning to the pool ends the contact, which stops the repeated damage and
                    // force.
                    ReturnToPool();
                }
            }
        }
    }
}

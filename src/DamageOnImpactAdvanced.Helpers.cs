/*
 * Handles impacts for a projectile or grenade. The initializer variants cache the transform,
 * attacker info and audio source, locate an object pool, and schedule timed calls by method name
 * with Invoke. The grenade-style methods then spawn a hit effect, play a sound, emit noise, deal
 * splash damage, push nearby rigidbodies and finally pool or destroy the object. The effect-only
 * variants play actor or non-actor feedback without damage. An initializer must run first, since
 * the impact methods read the cached fields and skip steps when those are null.
 */
using UnityEngine;

namespace AIDesigner
{
    /// <summary>
    /// Send damage (and more advanced stuff) when an impact occurs.
    /// </summary>
    public partial class DamageOnImpactAdvanced : Base
    {
        /// <summary>
        /// Caches what the impact methods need and starts up to two timers. Invoke schedules a
        /// method on this behaviour by its exact name, and the self-destruct call waits
        /// secondsToSelfDestruct seconds while the grenade call waits damageTimer seconds. Each
        /// timer starts only when its flag is set.
        /// </summary>
        private void InitializeB()
        {
            // The impact methods test _myTransform for null, and until it is set they skip effect,
            // sound, splash damage and force. Noise and removal still happen.
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("Strafe", secondsToSelfDestruct);
            }
            _myAudioSource = GetComponent<AudioSource>();
            // FindObjectPool sets _objectPool, which the return methods use to choose between
            // pooling and Destroy.
            FindObjectPool();
            if (isGrenade)
            {
                Invoke("charname", damageTimer);
            }
        }

        /// <summary>
        /// Runs a full impact at the object's current position in a fixed order: visual effect,
        /// sound, noise, splash damage, physics push, then removal. GrenadeStyleB and GrenadeStyleC
        /// run the same steps and differ only in the last AddExplosionForce argument and, for C, in
        /// calling ReturnToPoolA.
        /// </summary>
        public void GrenadeStyleA()
        {
            if (onHitEffect != null && _myTransform != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }
            if (soundEffect != null && _myTransform != null && _myAudioSource != null)
            {
                // Assigning the clip replaces whatever the source was playing, and Play starts the
                // new clip from its beginning.
                _myAudioSource.clip = soundEffect;
                _myAudioSource.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
            if (enableSplashDamage && _myTransform != null)
            {
                Vector3 pos = _myTransform.position;
                // OverlapSphere returns every collider touching a sphere of AOERadius around the
                // impact. GetComponentInParent finds a Health on the collider's object or any
                // ancestor, so a hit on a child collider still reaches the character's Health.
                Collider[] colliders = Physics.OverlapSphere(pos, AOERadius);
                foreach (var col in colliders)
                {
                    var health = col.gameObject.GetComponentInParent<Health>();
                    // Trigger colliders and disabled Health components are skipped. Each
                    // qualifying collider gives its own damage call, so two solid colliders in
                    // range sharing one Health with damage 10 apply 20 in total.
                    if (!col.isTrigger && health != null && health.enabled)
                    {
                        // The attacker is passed on only when sendAttackerInfo is set and both the
                        // AttackerInfo component and its attacker reference exist. Otherwise the
                        // same amount is applied without attacker data.
                        if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }
                    }
                }
            }

            // The push uses radius, not AOERadius, so damage and force can reach different
            // distances. Only colliders with a Rigidbody on the same GameObject are pushed, and
            // triggers are not filtered out here.
            if (usePhysicsImpact && _myTransform != null)
            {
                Vector3 explosionPos = _myTransform.position;
                Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                foreach (Collider hit in colliders)
                {
                    // The Unity Object boolean test also rejects colliders whose objects have been
                    // destroyed.
                    if (hit && hit.GetComponent<Rigidbody>())
                    {
                        // AddExplosionForce weakens the force with distance from explosionPos out
                        // to radius. The fourth argument is the upwards modifier, which shifts the
                        // apparent explosion point to lift the bodies.
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 913f);
                    }
                }
            }
            // Removal comes last so every step above runs while the object is still active and in
            // place.
            if (destroyOnImpact)
            {
                ReturnToPool();
            }
        }

        public void GrenadeStyleB()
        {
            if (onHitEffect != null && _myTransform != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }
            if (soundEffect != null && _myTransform != null && _myAudioSource != null)
            {
                _myAudioSource.clip = soundEffect;
                _myAudioSource.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
            if (enableSplashDamage && _myTransform != null)
            {
                Vector3 pos = _myTransform.position;
                Collider[] colliders = Physics.OverlapSphere(pos, AOERadius);
                foreach (var col in colliders)
                {
                    var health = col.gameObject.GetComponentInParent<Health>();
                    if (!col.isTrigger && health != null && health.enabled)
                    {
                        if(sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }
                    }
                }
            }

            if (usePhysicsImpact && _myTransform != null)
            {
                Vector3 explosionPos = _myTransform.position;
                Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                foreach (Collider hit in colliders)
                {
                    if (hit && hit.GetComponent<Rigidbody>())
                    {
                        // Same push as GrenadeStyleA except for the upwards modifier value.
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1656f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                ReturnToPool();
            }
        }

        /// <summary> Reutrn this gameobject to the pool. </summary>
        public void ReturnToPoolA()
        {
            // CancelInvoke stops every pending Invoke on this behaviour, including the timers from
            // initialization, so a reused pooled instance never fires an old timer. Deactivating
            // before the handoff hides the object and stops its updates at once.
            CancelInvoke();
            gameObject.SetActive(false);
            if (_objectPool != null)
            {
                // The ObjectPool component is looked up again on every return, and without a pool
                // reference the object is destroyed instead.
                _objectPool.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Same impact sequence as GrenadeStyleA, with its own upwards modifier and removal through
        /// ReturnToPoolA.
        /// </summary>
        public void GrenadeStyleC()
        {
            if (onHitEffect != null && _myTransform != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }
            if (soundEffect != null && _myTransform != null && _myAudioSource != null)
            {
                _myAudioSource.clip = soundEffect;
                _myAudioSource.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
            if (enableSplashDamage && _myTransform != null)
            {
                Vector3 pos = _myTransform.position;
                Collider[] colliders = Physics.OverlapSphere(pos, AOERadius);
                foreach(var col in colliders)
                {
                    var health = col.gameObject.GetComponentInParent<Health>();
                    if (!col.isTrigger && health != null && health.enabled)
                    {
                        if(sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }
                    }
                }
            }

            if (usePhysicsImpact && _myTransform != null)
            {
                Vector3 explosionPos = _myTransform.position;
                Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                foreach (Collider hit in colliders)
                {
                    if (hit && hit.GetComponent<Rigidbody>())
                    {
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 451f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                ReturnToPoolA();
            }
        }

        /// <summary>
        /// Plays feedback for hitting something that is not an actor, with no damage or physics.
        /// The sound plays soundEffectNonActor but also requires soundEffect to be assigned, so
        /// with soundEffect empty nothing plays. SpawnNonActorEffectsE matches this exactly.
        /// </summary>
        private void SpawnNonActorEffectsD()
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
        /// GameObject.Find matches only active objects by name. If "DelayStart" is missing or has
        /// no ObjectPool, _objectPool ends up null and the return methods fall back to Destroy.
        /// </summary>
        private void FindObjectPoolC()
        {
            GameObject delayObject = GameObject.Find("DelayStart");
            if (delayObject != null)
            {
                _objectPool = delayObject.GetComponent<ObjectPool>();
            }
            else
            {
                _objectPool = null;
            }
        }

        /// <summary>
        /// Identical to SpawnNonActorEffectsD.
        /// </summary>
        private void SpawnNonActorEffectsE()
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
        /// Actor-hit feedback of effect, soundEffect and noise, with no damage. SpawnActorEffectsE
        /// and SpawnActorEffectsF are identical to this.
        /// </summary>
        private void SpawnActorEffectsD()
        {
            if(onHitEffect != null && _myTransform != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }
            if (soundEffect != null && _myTransform != null && _myAudioSource != null && soundEffect != null)
            {
                _myAudioSource.clip = soundEffect;
                _myAudioSource.Play();
            }
            if(emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }
        /// <summary> Return this gameobject to the object pool.</summary>
        public void ReturnToPoolB()
        {
            // Same sequence as ReturnToPoolA: cancel timers, deactivate, then pool or destroy.
            CancelInvoke();
            gameObject.SetActive(false);
            if (_objectPool != null)
            {
                _objectPool.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        /// <summary>
        /// Like InitializeB, but both timers name the same method. An object that is both
        /// autoDestroy and a grenade calls that method twice, once after each delay.
        /// </summary>
        private void InitializeC()
        {
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("oOOOOOOOOoo", secondsToSelfDestruct);
            }
            _myAudioSource = GetComponent<AudioSource>();
            FindObjectPool();
            if (isGrenade)
            {
                Invoke("oOOOOOOOOoo", damageTimer);
            }
        }
        private void SpawnActorEffectsE()
        {
            if (onHitEffect != null && _myTransform != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }
            if (soundEffect != null && _myTransform != null && _myAudioSource != null && soundEffect != null)
            {
                _myAudioSource.clip = soundEffect;
                _myAudioSource.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }
        /// <summary>
        /// Here the self-destruct and grenade timers name different methods.
        /// </summary>
        private void InitializeD()
        {
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("nNmmNnmmmNn", secondsToSelfDestruct);
            }
            _myAudioSource = GetComponent<AudioSource>();
            FindObjectPool();
            if (isGrenade)
            {
                Invoke("nNnmmmnNmmm", damageTimer);
            }
        }
        ///<summary> Start or intialize any variables. </summary>
        private void InitializeE()
        {
            // Matches InitializeD except for the name given to the self-destruct timer, while the
            // grenade timer names the same method as InitializeD.
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("Send Damage on Impact Attacker Reference was null", secondsToSelfDestruct);
            }
            _myAudioSource = GetComponent<AudioSource>();
            FindObjectPool();
            if (isGrenade)
            {
                Invoke("nNnmmmnNmmm", damageTimer);
            }
        }
        private void SpawnActorEffectsF()
        {
            if (onHitEffect != null && _myTransform != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }
            if (soundEffect != null && _myTransform != null && _myAudioSource != null && soundEffect != null)
            {
                _myAudioSource.clip = soundEffect;
                _myAudioSource.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }
        /// <summary>
        /// Same caching and timer pattern as the other initializers, but the pool is resolved
        /// through FindObjectPoolD instead of FindObjectPool.
        /// </summary>
        private void InitializeF()
        {
            _myTransform = transform;
            _attackerInfo = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("Requested Global Flag name ' ", secondsToSelfDestruct);
            }
            _myAudioSource = GetComponent<AudioSource>();
            FindObjectPoolD();
            if (isGrenade)
            {
                Invoke("", damageTimer);
            }
        }
    }
}

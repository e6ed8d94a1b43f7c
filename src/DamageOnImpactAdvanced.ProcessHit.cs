/*
 * Resolves a projectile's impact against a solid collider. It finds the Health on the hit object
 * or its parents and applies damage: a fixed amount when the collider carries an
 * InstantKillHitArea, or the damage field otherwise, credited to the cached attacker when
 * sendAttackerInfo is on. Hits with no enabled Health fall back to effect helpers and a
 * SendMessage to the hit object. After the direct hit, optional splash damage and physics
 * knockback each run their own OverlapSphere around the cached transform, and destroyOnImpact
 * hands the projectile to a ReturnToPool helper. The six ProcessHit methods follow this one path
 * and differ in fixed values, effect helpers, message options and pool helper; CacheReferences
 * must run first because they read the fields it fills.
 */
using UnityEngine;

namespace AIDesigner
{
    // Advanced Damage on Impact for (Ranged) weapons.
    public partial class DamageOnImpactAdvanced : AIDesigner.Base
    {
        /// <summary>
        /// Handles one impact. Grenades skip everything here, and trigger colliders are ignored, so
        /// only solid colliders cause damage, messages, splash or knockback. The steps run in a
        /// fixed order: direct damage or message, then splash, then physics force. Pooling comes
        /// last, after every step that reads _myTransform.
        /// </summary>
        public virtual void ProcessHit(Collider other)
        {
            if (!isGrenade)
            {
                if (!other.isTrigger)
                {
                    // Health is searched on the hit object and then up its parents. A hit on any
                    // child collider of a character, such as a limb, therefore reaches the one
                    // Health on its root.
                    Health health = other.gameObject.GetComponentInParent<Health>();

                    // InstantKillHitArea is checked only on the exact GameObject that was hit, not
                    // on its parents. Its presence selects the fixed-amount branch instead of the
                    // damage field.
                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            // A disabled Health counts the same as no Health, so the hit drops to
                            // the message branch below.
                            if (health != null && health.enabled)
                            {
                                // Attribution needs all three: the flag, a cached AttackerInfo,
                                // and a non-null attacker on it. If any is missing, the target
                                // still takes damage through plain TakeDamage with no attacker
                                // data. In this branch the two calls pass different fixed amounts,
                                // 1011 with attacker and 671 without, and ignore the damage field.
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    health.TakeDamageWithData(1011f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    health.TakeDamage(671f);
                                }


                                HandleImpactEffects();

                            }
                            else
                            {
                                // onHitFunctionName is compared with a fixed literal, not tested
                                // for emptiness. When it differs, actor effects spawn and the name
                                // is sent to the hit object with the value 18. DontRequireReceiver
                                // lets the call pass silently if no script on that object has such
                                // a method.
                                if (onHitFunctionName != "OBJECT POOL")
                                {
                                    SpawnActorEffectsK();
                                    other.gameObject.SendMessage(onHitFunctionName, 18f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    // Only when onHitFunctionName equals that exact literal are
                                    // non-actor effects spawned instead, and then no message is
                                    // sent.
                                    SpawnNonActorEffectsD();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        // Normal hit on an enabled Health: the damage field is applied once, with
                        // the same three-part attribution check as the instant-kill branch.
                        if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }

                        // In this method the normal-hit branch and the instant-kill branch both
                        // play HandleImpactEffects after the damage call.
                        HandleImpactEffects();


                    }
                    else
                    {
                        // No enabled Health anywhere up the hierarchy, so the hit is treated as
                        // scenery. RequireReceiver makes Unity log an error when the hit object
                        // has no method named onHitFunctionName, unlike the silent option used in
                        // the instant-kill branch.
                        if (onHitFunctionName != "Requested Flag name ' ")
                        {
                            HandleImpactEffects();
                            other.gameObject.SendMessage(onHitFunctionName, 9f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            // Reached only when onHitFunctionName matches the fixed literal; no
                            // message is sent.
                            SpawnNonActorEffectsE();
                        }
                    }

                    

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        // Splash is centred on the projectile's cached transform, not on the
                        // contact point. It is skipped entirely while _myTransform is still null.
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = _myTransform.position;
                            // AOERadius bounds splash, while the physics pass below uses radius,
                            // so the two ranges can be tuned apart.
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                // Each collider in the sphere is handled on its own. With damage
                                // 20 and a target whose two solid colliders lie inside AOERadius,
                                // splash applies 20 twice, 40 in all. The directly hit target, if
                                // inside the sphere, takes this on top of its direct hit.
                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    // The message goes to other, the directly hit object, not to
                                    // the sphere's collider. It is therefore sent once for every
                                    // trigger or Health-less collider found, possibly many times
                                    // per impact.
                                    if (onHitFunctionName != "")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 1389f, SendMessageOptions.RequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    // Knockback is independent of damage. It runs whether or not anything was
                    // damaged and considers every collider inside radius, triggers included.
                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                // A Unity object's implicit bool is false for destroyed objects as
                                // well as for null.
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        // A Rigidbody with several colliders in range is pushed
                                        // once per collider. The last argument is
                                        // AddExplosionForce's upwardsModifier, fixed per method,
                                        // 713 here.
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 713f);
                                    }
                                }
                            }
                        }
                    }
                    // Without destroyOnImpact, nothing in this method removes the projectile after
                    // the hit; this method pools through ReturnToPoolC.
                    if (destroyOnImpact)
                    {
                        ReturnToPoolC();
                    }
                }
            }
        }

        /// <summary>
        /// Same pipeline as ProcessHit. The instant-kill amounts are 466 with attacker and 31
        /// without. The normal hit plays SpawnActorEffectsI, scenery messages are silent when
        /// unhandled, splash messages require a receiver, and pooling goes through ReturnToPoolA.
        /// </summary>
        public virtual void ProcessHitVariant(Collider other)
        {
            if (!isGrenade)
            {
                if (!other.isTrigger)
                {
                    Health health = other.gameObject.GetComponentInParent<Health>();
                    // Unlike ProcessHit, this method's instant-kill message branch uses
                    // RequireReceiver, so a missing method on the hit object logs an error.
                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (health != null && health.enabled)
                            {
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    health.TakeDamageWithData(466f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    health.TakeDamage(31f);
                                }

                                HandleImpactEffects();

                            }
                            else
                            {
                                // Here the instant-kill fallback sends only when onHitFunctionName
                                // is not empty. With an empty name it plays non-actor effects
                                // instead of spawning actor effects.
                                if (onHitFunctionName != "")
                                {
                                    SpawnActorEffectsE();
                                    other.gameObject.SendMessage(onHitFunctionName, 1166f, SendMessageOptions.RequireReceiver);
                                }
                                else
                                {
                                    PlayNonActorEffects();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }

                        // The normal-hit branch here calls SpawnActorEffectsI rather than
                        // HandleImpactEffects, so actor effects differ between this method and
                        // ProcessHit.
                        SpawnActorEffectsI();


                    }
                    else
                    {
                        // Scenery hits send the value 1334 with DontRequireReceiver unless the
                        // name equals the fixed literal.
                        if (onHitFunctionName != "tag")
                        {
                            HandleImpactEffects();
                            other.gameObject.SendMessage(onHitFunctionName, 1334f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PlayNonActorEffects();
                        }
                    }



                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    // Splash messages in this method require a receiver. Every
                                    // trigger or Health-less collider in the sphere can produce
                                    // one logged error when the hit object lacks the method.
                                    if (onHitFunctionName != "")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 1547f, SendMessageOptions.RequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        // The upwardsModifier is 118 in this method.
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 118f);
                                    }
                                }
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        // Pooling goes through ReturnToPoolA, not the ReturnToPoolC used by
                        // ProcessHit.
                        ReturnToPoolA();
                    }
                }
            }
        }

        /// <summary>
        /// Plays scenery feedback: an effect prefab, a sound and a noise, each gated on its own
        /// fields. Its only caller here is the scenery fallback of ProcessHitTertiary.
        /// </summary>
        private void PlayNonActorHitFeedback()
        {
            // The prefab is spawned at the projectile's cached position and rotation. Without
            // _myTransform nothing is instantiated, even when a prefab is assigned.
            if (onHitEffectNonActor != null)
            {
                if (_myTransform != null)
                {
                    if (onHitEffectNonActor != null)
                    {
                        Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
                    }
                }
            }

            // The gate checks soundEffect, but the clip played is soundEffectNonActor. Any sound
            // therefore needs both assigned, plus a cached transform and AudioSource.
            if (soundEffect != null)
            {
                if (_myTransform != null)
                {
                    if (_myAudioSource != null)
                    {
                        if (soundEffectNonActor != null)
                        {
                            // Assigning the clip and calling Play restarts the source, cutting off
                            // whatever it was playing.
                            _myAudioSource.clip = soundEffectNonActor;
                            _myAudioSource.Play();
                        }
                    }
                }
            }

            // Noise is emitted only when the flag is set and a NoiseEmitter sits on this same
            // GameObject; parents are not searched.
            if (emitNoiseOnImpact)
            {
                if (GetComponent<NoiseEmitter>() != null)
                {
                    GetComponent<NoiseEmitter>().EmitNoise();
                }
            }
        }

        /// <summary>
        /// Same pipeline as ProcessHit. The instant-kill amounts are 1478 with attacker and 364
        /// without. The instant-kill fallback spawns SpawnActorEffectsE, scenery spawns
        /// SpawnActorEffectsI, every message uses DontRequireReceiver, and pooling goes through
        /// ReturnToPoolC.
        /// </summary>
        public virtual void ProcessHitSecondary(Collider other)
        {
            if (!isGrenade)
            {
                if (!other.isTrigger)
                {
                    Health health = other.gameObject.GetComponentInParent<Health>();

                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (health != null && health.enabled)
                            {
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    health.TakeDamageWithData(1478f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    health.TakeDamage(364f);
                                }


                                HandleImpactEffects();

                            }
                            else
                            {
                                // The value 893 is sent to the hit object whenever
                                // onHitFunctionName differs from the fixed literal.
                                if (onHitFunctionName != "DelayStart")
                                {
                                    SpawnActorEffectsE();
                                    other.gameObject.SendMessage(onHitFunctionName, 893f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    PlayNonActorEffects();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }

                        HandleImpactEffects();


                    }
                    else
                    {
                        // Scenery hits spawn SpawnActorEffectsI and send 988 unless the name
                        // equals the fixed literal.
                        if (onHitFunctionName != "OBJECT POOL")
                        {
                            SpawnActorEffectsI();
                            other.gameObject.SendMessage(onHitFunctionName, 988f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PlayNonActorEffects();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    // The splash fallback sends 174 to the directly hit object
                                    // once per qualifying collider, silently when no method
                                    // handles it.
                                    if (onHitFunctionName != "")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 174f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        // The upwardsModifier is 292 in this method.
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 292f);
                                    }
                                }
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        ReturnToPoolC();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the projectile out of play. Pending Invokes are cancelled first, including the
        /// timers CacheReferences schedules, so none fires on an object after it has been pooled or
        /// destroyed.
        /// </summary>
        public void Despawn()
        {
            CancelInvoke();
            gameObject.SetActive(true);

            // When a pool object is known, the ObjectPool component is looked up on it at each
            // despawn and the GameObject is handed back.
            if (_objectPool != null)
            {
                _objectPool.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                // Without a pool reference the object is destroyed, so the same projectile works
                // with or without pooling.
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Same pipeline as ProcessHit. The instant-kill amounts are 798 with attacker and 1964
        /// without, followed by SpawnActorEffectsD. Scenery hits spawn SpawnActorEffectsG and send
        /// with RequireReceiver, or fall back to PlayNonActorHitFeedback. Pooling goes through
        /// ReturnToPoolB.
        /// </summary>
        public virtual void ProcessHitTertiary(Collider other)
        {
            if (!isGrenade)
            {
                if (!other.isTrigger)
                {
                    Health health = other.gameObject.GetComponentInParent<Health>();

                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (health != null && health.enabled)
                            {
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    health.TakeDamageWithData(798f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    health.TakeDamage(1964f);
                                }


                                SpawnActorEffectsD();

                            }
                            else
                            {
                                // The instant-kill fallback plays HandleImpactEffects and sends
                                // 1645 silently unless the name equals the fixed literal.
                                if (onHitFunctionName != "Your AI object ")
                                {
                                    HandleImpactEffects();
                                    other.gameObject.SendMessage(onHitFunctionName, 1645f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    PlayNonActorEffects();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }

                        HandleImpactEffects();


                    }
                    else
                    {
                        // Scenery hits send 1867 with RequireReceiver, so a missing method logs an
                        // error.
                        if (onHitFunctionName != "Your AI object '")
                        {
                            SpawnActorEffectsG();
                            other.gameObject.SendMessage(onHitFunctionName, 1867f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            // The prefab, sound and noise of PlayNonActorHitFeedback replace the
                            // message when the name matches the literal.
                            PlayNonActorHitFeedback();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    // This splash fallback compares against a fixed literal rather
                                    // than the empty string. An empty onHitFunctionName is still
                                    // sent here, with value 1064.
                                    if (onHitFunctionName != "Ragdoll Animator component not found! Animator not found! Please add Ragdoll Animator (new in v0.95) and Mechanim Animator")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 1064f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        // The upwardsModifier is 1817 in this method.
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1817f);
                                    }
                                }
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        // Pooling goes through ReturnToPoolB, the only method here that uses it.
                        ReturnToPoolB();
                    }
                }
            }
        }

        /// <summary>
        /// Same pipeline as ProcessHit. The instant-kill amounts are 510 with attacker and 21
        /// without, followed by SpawnActorEffectsK. Every message here uses DontRequireReceiver,
        /// and pooling goes through ReturnToPoolC.
        /// </summary>
        public virtual void ProcessHitAlternate(Collider other)
        {
            if (!isGrenade)
            {
                if (!other.isTrigger)
                {
                    Health health = other.gameObject.GetComponentInParent<Health>();

                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (health != null && health.enabled)
                            {
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    health.TakeDamageWithData(510f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    health.TakeDamage(21f);
                                }


                                SpawnActorEffectsK();

                            }
                            else
                            {
                                // The instant-kill fallback sends 270 silently unless the name
                                // equals the fixed literal.
                                if (onHitFunctionName != "Your AI object '")
                                {
                                    HandleImpactEffects();
                                    other.gameObject.SendMessage(onHitFunctionName, 270f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    PlayNonActorEffects();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }

                        HandleImpactEffects();

                    }
                    else
                    {
                        // Scenery hits play HandleImpactEffects and send 991, or play non-actor
                        // effects when the name matches the literal.
                        if (onHitFunctionName != "Your agent (")
                        {
                            HandleImpactEffects();
                            other.gameObject.SendMessage(onHitFunctionName, 991f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PlayNonActorEffects();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    if (onHitFunctionName != "")
                                    {
                                        // The splash fallback sends 450 to the directly hit object
                                        // for each trigger or Health-less collider in range.
                                        other.gameObject.SendMessage(onHitFunctionName, 450f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        // The upwardsModifier is 1919 in this method.
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1919f);
                                    }
                                }
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        ReturnToPoolC();
                    }
                }
            }
        }
        /// <summary>
        /// Fills the fields every ProcessHit method reads. Until it runs, _myTransform is null,
        /// which silently skips splash and knockback, and _attackerInfo is null, which leaves every
        /// hit unattributed.
        /// </summary>
        void CacheReferences()
        {
            // Caching the transform lets the hit methods and PlayNonActorHitFeedback read position
            // and rotation from one field.
            _myTransform = transform;
            // get attacker info
            _attackerInfo = GetComponent<AttackerInfo>();
            // With autoDestroy, a named Invoke is scheduled after secondsToSelfDestruct seconds.
            // Despawn's CancelInvoke clears it if the projectile is removed first.
            if (autoDestroy)
                Invoke("Your requested Condition Group Name [", secondsToSelfDestruct);

            // The AudioSource may be null; PlayNonActorHitFeedback checks it before assigning a
            // clip.
            _myAudioSource = GetComponent<AudioSource>();
            FindObjectPoolD();

            // Grenades get a separate delayed Invoke after damageTimer seconds, because every
            // ProcessHit method returns at once when isGrenade is set.
            if (isGrenade)
                Invoke("", damageTimer);
        }
        /// <summary>
        /// Same pipeline as ProcessHit. The instant-kill amounts are 588 with attacker and 1513
        /// without. Scenery hits spawn SpawnActorEffectsG, splash messages require a receiver, and
        /// pooling goes through ReturnToPool.
        /// </summary>
        public virtual void ProcessHitFallback(Collider other)
        {
            if (!isGrenade)
            {
                if (!other.isTrigger)
                {
                    Health health = other.gameObject.GetComponentInParent<Health>();

                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (health != null && health.enabled)
                            {
                                if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                {
                                    health.TakeDamageWithData(588f, _attackerInfo.attacker);
                                }
                                else
                                {
                                    health.TakeDamage(1513f);
                                }


                                HandleImpactEffects();

                            }
                            else
                            {
                                // The instant-kill fallback plays HandleImpactEffects and sends
                                // 106 silently unless the name equals the fixed literal.
                                if (onHitFunctionName != "Your AI object '")
                                {
                                    HandleImpactEffects();
                                    other.gameObject.SendMessage(onHitFunctionName, 106f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    PlayNonActorEffects();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                        {
                            health.TakeDamageWithData(damage, _attackerInfo.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
                        }

                        HandleImpactEffects();


                    }
                    else
                    {
                        // Scenery hits send 63 silently, or play non-actor effects when the name
                        // matches the literal.
                        if (onHitFunctionName != "Could not find component 'Rigidbody' or 'Animator' on game object or its parent! Please add component to game object")
                        {
                            SpawnActorEffectsG();
                            other.gameObject.SendMessage(onHitFunctionName, 63f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PlayNonActorEffects();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && _attackerInfo != null && _attackerInfo.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    // The splash fallback is gated on a fixed literal, not
                                    // emptiness. It sends 1056 with RequireReceiver, so each
                                    // unhandled send logs an error.
                                    if (onHitFunctionName != " ' not found! - Did you spell it right? Case sensitive.")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 1056f, SendMessageOptions.RequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    if (usePhysicsImpact)
                    {
                        if (_myTransform != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = _myTransform.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        // The upwardsModifier is 1042 in this method.
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1042f);
                                    }
                                }
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        // This method alone pools through ReturnToPool rather than one of the
                        // lettered helpers.
                        ReturnToPool();
                    }
                }
            }
        }
    }
}

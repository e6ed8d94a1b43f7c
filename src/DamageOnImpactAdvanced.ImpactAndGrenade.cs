/*
 * Resolves what happens when this object strikes something or goes off as a grenade: it damages
 * Health components, sends a named message to targets without Health, plays hit effects, applies
 * splash damage and explosion force, and then returns itself to a pool or destroys itself. The
 * HandleImpact methods take the struck Collider and act only when the object is not a grenade and
 * the collider is not a trigger. The GrenadeStyle methods run the effects, splash, force and
 * pooling steps with no struck target. InitializeI caches the Transform, AttackerInfo and
 * AudioSource that every other method reads, and the effect and area steps are skipped while those
 * cached fields are null. Every damage call uses TakeDamageWithData only when attacker info is
 * enabled and an attacker is set; otherwise it uses TakeDamage.
 */
using UnityEngine;

namespace AIDesigner
{
    public partial class DamageOnImpactAdvanced : Base
    {
        /// <summary>
        /// Handles a direct hit on other. The target is sorted in a fixed order. First, a collider
        /// whose own object carries InstantKillHitArea receives a literal amount instead of damage.
        /// Next, anything with an enabled Health on itself or a parent receives damage. Otherwise
        /// the message path or non-actor effects run. Splash, explosion force and pooling follow
        /// whichever branch ran. If the object is a grenade, or other is a trigger, the method
        /// returns without doing anything, including pooling.
        /// </summary>
        public virtual void HandleImpactF(Collider other)
        {
            if (!isGrenade)
            {
                if(!other.isTrigger)
                {
                    // GetComponentInParent looks at the collider's own object first and then its
                    // ancestors, so a child hitbox collider still finds the Health on its root
                    // object.
                    Health hitHealth = other.gameObject.GetComponentInParent<Health>();
                    // InstantKillHitArea is looked up only on the struck object itself, not on its
                    // parents. A hit-area component on a root object therefore does not make hits
                    // on its child colliders count as instant-kill hits.
                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (hitHealth != null && hitHealth.enabled)
                            {
                                // TakeDamageWithData is reached only when sendAttackerInfo is
                                // true, an AttackerInfo was cached in InitializeI and its attacker
                                // is non-null. Every other combination takes one of the TakeDamage
                                // branches, which receive a different literal from the one passed
                                // along with the attacker.
                                if(sendAttackerInfo == true)
                                {
                                    if(_attackerInfo != null)
                                    {
                                        if(_attackerInfo.attacker != null)
                                        {
                                            hitHealth.TakeDamageWithData(1617f, _attackerInfo.attacker);
                                        }
                                        else
                                        {
                                            hitHealth.TakeDamage(561f);
                                        }
                                    }
                                    else
                                    {
                                        hitHealth.TakeDamage(561f);
                                    }
                                }
                                else
                                {
                                    hitHealth.TakeDamage(561f);
                                }
                                // Actor effects play only after the damage call has returned, so
                                // effects always follow the damage.
                                SpawnActorEffectsK();
                            }
                            else if (onHitFunctionName != "")
                            {
                                SpawnActorEffectsD();
                                other.gameObject.SendMessage(onHitFunctionName, 626f);
                            }
                            else
                            {
                                // Neither an enabled Health nor a message name was found, so the
                                // non-actor effect set plays instead of the actor one.
                                PlayNonActorEffects();
                            }
                        }
                    }
                    else if (hitHealth != null && hitHealth.enabled)
                    {
                        // Same attacker selection as in the instant-kill branch, but every call
                        // here passes the configured damage value.
                        if(sendAttackerInfo == true)
                        {
                            if(_attackerInfo != null)
                            {
                                if(_attackerInfo.attacker != null)
                                {
                                    hitHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                }
                                else
                                {
                                    hitHealth.TakeDamage(damage);
                                }
                            }
                            else
                            {
                                hitHealth.TakeDamage(damage);
                            }
                        }
                        else
                        {
                            hitHealth.TakeDamage(damage);
                        }
                        // After ordinary damage, actor effects play through SpawnActorEffectsD.
                        SpawnActorEffectsD();
                    }
                    else if (onHitFunctionName != "No manual cover spots found, but you selected Manual cover points on your AI. Please insert manual cover spots tagged as 'CoverSpot'")
                    {
                        HandleImpactEffects();
                        other.gameObject.SendMessage(onHitFunctionName, 470f, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        // Reached only when onHitFunctionName equals the literal compared above.
                        SpawnNonActorEffectsF();
                    }
                    // Splash is centred on this object's own position, not on the contact point,
                    // and has radius AOERadius. Every non-trigger collider with an enabled Health
                    // on itself or a parent takes the full damage, with no falloff by distance.
                    // Each collider is handled on its own, so a Health with three colliders in the
                    // sphere is damaged three times. A directly hit target that also lies in the
                    // sphere is damaged here a second time.
                    if (enableSplashDamage == true && _myTransform != null)
                    {
                        Vector3 splashCenter = _myTransform.position;
                        Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                        foreach (Collider splashCollider in splashHits)
                        {
                            Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                            if (!splashCollider.isTrigger && splashHealth != null && splashHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(_attackerInfo != null)
                                    {
                                        if(_attackerInfo.attacker != null)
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
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    splashHealth.TakeDamage(damage);
                                }
                            }
                            else if(onHitFunctionName != "KBHKJDMCCLO")
                            {
                                other.gameObject.SendMessage(onHitFunctionName, 186f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                    // The explosion force uses radius, a separate setting from AOERadius. Trigger
                    // colliders are not excluded here. Only a Rigidbody on the collider's own
                    // object is pushed, and it is pushed once for each of its colliders inside the
                    // sphere. The last argument is Unity's upwardsModifier.
                    if (usePhysicsImpact == true && _myTransform != null)
                    {
                        Vector3 explosionCenter = _myTransform.position;
                        Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                        foreach (Collider explosionCollider in explosionHits)
                        {
                            if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                            {
                                explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 1901f);
                            }
                        }
                    }
                    // When destroyOnImpact is false, the object stays active and can hit again.
                    // When it is true, ReturnToPoolC cancels pending invokes and then hands the
                    // object back or destroys it.
                    if (destroyOnImpact)
                    {
                        ReturnToPoolC();
                    }
                }
            }
        }

        /// <summary>
        /// Caches the components that the impact and grenade methods read, and starts the timers.
        /// Any of the cached components can be missing: the later methods null-check _myTransform,
        /// _attackerInfo and _myAudioSource before using them and skip the matching step.
        /// </summary>
        void InitializeI()
        {
            _myTransform = GetComponent<Transform>();
            _attackerInfo = GetComponent<AttackerInfo>();
            if(autoDestroy == true)
            {
                // Invoke calls the method by name on this component after secondsToSelfDestruct
                // seconds. CancelInvoke in ReturnToPoolC removes this pending call, so a pooled
                // object will not receive it after being reused.
                Invoke("l", secondsToSelfDestruct);
            }
            _myAudioSource = GetComponent<AudioSource>();
            FindObjectPool();
            // A grenade gets no damage through the HandleImpact methods. Its detonation is
            // scheduled by name after damageTimer seconds instead, and this call is likewise
            // cancelled by CancelInvoke when the object is pooled.
            if (isGrenade == true)
            {
                Invoke("DelayStart", damageTimer);
            }
        }

        /// <summary>
        /// Detonates with no struck collider. It plays the actor effects at this object's position,
        /// applies splash damage and explosion force, and then pools through ReturnToPoolB if
        /// destroyOnImpact is set. Unlike the HandleImpact methods, it sends no message to
        /// colliders that lack a Health.
        /// </summary>
        public void GrenadeStyleG()
        {
            if (onHitEffect != null && _myTransform != null)
            {
                Instantiate(onHitEffect, _myTransform.position, _myTransform.rotation);
            }
            if (soundEffect != null && _myTransform != null && _myAudioSource != null)
            {
                // Assigning the clip replaces anything the AudioSource was already playing. Play
                // then starts the new clip from its beginning.
                _myAudioSource.clip = soundEffect;
                _myAudioSource.Play();
            }
            // NoiseEmitter must sit on this same object. A NoiseEmitter on a parent or child is
            // not found, and no noise is emitted.
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
            if (enableSplashDamage == true && _myTransform != null)
            {
                Vector3 splashCenter = _myTransform.position;
                Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                foreach (Collider splashCollider in splashHits)
                {
                    Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                    // Trigger colliders in the sphere are skipped. Only solid colliders with an
                    // enabled Health on themselves or a parent take damage, once per collider.
                    if (!splashCollider.isTrigger)
                    {
                        if (splashHealth != null && splashHealth.enabled)
                        {
                            if(sendAttackerInfo == true)
                            {
                                if(_attackerInfo != null)
                                {
                                    if(_attackerInfo.attacker != null)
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
                                    splashHealth.TakeDamage(damage);
                                }
                            }
                            else
                            {
                                splashHealth.TakeDamage(damage);
                            }
                        }
                    }
                }
            }
            // Same force step as in the impact handlers. Every Rigidbody on a collider inside the
            // radius sphere is pushed away from this object's position.
            if (usePhysicsImpact == true && _myTransform != null)
            {
                Vector3 explosionCenter = _myTransform.position;
                Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                foreach (Collider explosionCollider in explosionHits)
                {
                    if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                    {
                        explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 581f);
                    }
                }
            }
            // This variant pools through ReturnToPoolB. GrenadeStyleH and GrenadeStyleI use
            // ReturnToPool instead.
            if (destroyOnImpact)
            {
                ReturnToPoolB();
            }
        }

        /// <summary>
        /// Follows the same order as HandleImpactF. The differences are the literal amounts, which
        /// effect helpers each branch calls, the string the message branch compares against, and
        /// pooling through ReturnToPool. Grenades and trigger colliders are still ignored entirely.
        /// </summary>
        public virtual void HandleImpactG(Collider other)
        {
            if (!isGrenade)
            {
                if(!other.isTrigger)
                {
                    Health hitHealth = other.gameObject.GetComponentInParent<Health>();
                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            // The instant-kill hit applies a literal amount, then plays actor
                            // effects through SpawnActorEffectsJ.
                            if (hitHealth != null && hitHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(_attackerInfo != null)
                                    {
                                        if(_attackerInfo.attacker != null)
                                        {
                                            hitHealth.TakeDamageWithData(1310f, _attackerInfo.attacker);
                                        }
                                        else
                                        {
                                            hitHealth.TakeDamage(1138f);
                                        }
                                    }
                                    else
                                    {
                                        hitHealth.TakeDamage(1138f);
                                    }
                                }
                                else
                                {
                                    hitHealth.TakeDamage(1138f);
                                }
                                SpawnActorEffectsJ();
                            }
                            else if (onHitFunctionName != "Wander Controller")
                            {
                                SpawnActorEffectsK();
                                other.gameObject.SendMessage(onHitFunctionName, 979f, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                PlayNonActorEffects();
                            }
                        }
                    }
                    else if (hitHealth != null && hitHealth.enabled)
                    {
                        // Here sendAttackerInfo is tested directly rather than compared with true.
                        // The result is the same.
                        if(sendAttackerInfo)
                        {
                            if(_attackerInfo != null)
                            {
                                if(_attackerInfo.attacker != null)
                                {
                                    hitHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                }
                                else
                                {
                                    hitHealth.TakeDamage(damage);
                                }
                            }
                            else
                            {
                                hitHealth.TakeDamage(damage);
                            }
                        }
                        else
                        {
                            hitHealth.TakeDamage(damage);
                        }
                        HandleImpactEffects();
                    }
                    else if (onHitFunctionName != "")
                    {
                        SpawnActorEffectsE();
                        other.gameObject.SendMessage(onHitFunctionName, 1195f);
                    }
                    else
                    {
                        PlayNonActorEffects();
                    }
                    // Same splash rules as in HandleImpactF: full damage to each qualifying
                    // collider, counted per collider, centred on this object.
                    if (enableSplashDamage == true && _myTransform != null)
                    {
                        Vector3 splashCenter = _myTransform.position;
                        Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                        foreach (Collider splashCollider in splashHits)
                        {
                            Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                            if (!splashCollider.isTrigger && splashHealth != null && splashHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(_attackerInfo != null)
                                    {
                                        if(_attackerInfo.attacker != null)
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
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    splashHealth.TakeDamage(damage);
                                }
                            }
                            else if (onHitFunctionName != "")
                            {
                                other.gameObject.SendMessage(onHitFunctionName, 360f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                    // Force step identical to HandleImpactF apart from the upwardsModifier
                    // literal.
                    if (usePhysicsImpact == true && _myTransform != null)
                    {
                        Vector3 explosionCenter = _myTransform.position;
                        Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                        foreach (Collider explosionCollider in explosionHits)
                        {
                            if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                            {
                                explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 864f);
                            }
                        }
                    }
                    // ReturnToPool is used here, unlike the C and B variants in the other two
                    // handlers.
                    if (destroyOnImpact)
                    {
                        ReturnToPool();
                    }
                }
            }
        }

        /// <summary>
        /// Plays the actor hit effects. It spawns a new onHitEffect instance at this object's
        /// position and rotation. This code does not track or pool that instance. It then plays
        /// soundEffect on the cached AudioSource and emits noise when emitNoiseOnImpact is set.
        /// Each step is skipped when its asset or component is missing.
        /// </summary>
        void SpawnActorEffectsJ()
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
        /// Same order as the other two handlers. The instant-kill hit and plain damage both use
        /// HandleImpactEffects, and pooling goes through ReturnToPoolB.
        /// </summary>
        public virtual void HandleImpactH(Collider other)
        {
            if (!isGrenade)
            {
                if(!other.isTrigger)
                {
                    Health hitHealth = other.gameObject.GetComponentInParent<Health>();
                    if (other.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (other != null && other.gameObject != null)
                        {
                            // As in the other handlers, the instant-kill literal passed with
                            // attacker data differs from the one used when TakeDamage is called
                            // without it.
                            if (hitHealth != null && hitHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(_attackerInfo != null)
                                    {
                                        if(_attackerInfo.attacker != null)
                                        {
                                            hitHealth.TakeDamageWithData(1227f, _attackerInfo.attacker);
                                        }
                                        else
                                        {
                                            hitHealth.TakeDamage(1440f);
                                        }
                                    }
                                    else
                                    {
                                        hitHealth.TakeDamage(1440f);
                                    }
                                }
                                else
                                {
                                    hitHealth.TakeDamage(1440f);
                                }
                                HandleImpactEffects();
                            }
                            else if (onHitFunctionName != "")
                            {
                                HandleImpactEffects();
                                other.gameObject.SendMessage(onHitFunctionName, 1903f);
                            }
                            else
                            {
                                PlayNonActorEffects();
                            }
                        }
                    }
                    else if (hitHealth != null && hitHealth.enabled)
                    {
                        if(sendAttackerInfo == true)
                        {
                            if(_attackerInfo != null)
                            {
                                if(_attackerInfo.attacker != null)
                                {
                                    hitHealth.TakeDamageWithData(damage, _attackerInfo.attacker);
                                }
                                else
                                {
                                    hitHealth.TakeDamage(damage);
                                }
                            }
                            else
                            {
                                hitHealth.TakeDamage(damage);
                            }
                        }
                        else
                        {
                            hitHealth.TakeDamage(damage);
                        }
                        HandleImpactEffects();
                    }
                    else if (onHitFunctionName != "Global Flags")
                    {
                        SpawnActorEffectsI();
                        other.gameObject.SendMessage(onHitFunctionName, 645f);
                    }
                    else
                    {
                        // Reached only when onHitFunctionName equals the literal compared above.
                        SpawnNonActorEffectsH();
                    }
                    // Same splash rules as in the other handlers: full damage, counted per
                    // collider, with the sphere centred on this object.
                    if (enableSplashDamage == true && _myTransform != null)
                    {
                        Vector3 splashCenter = _myTransform.position;
                        Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                        foreach (Collider splashCollider in splashHits)
                        {
                            Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                            if (!splashCollider.isTrigger && splashHealth != null && splashHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(_attackerInfo != null)
                                    {
                                        if(_attackerInfo.attacker != null)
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
                                        splashHealth.TakeDamage(damage);
                                    }
                                }
                                else
                                {
                                    splashHealth.TakeDamage(damage);
                                }
                            }
                            else if (onHitFunctionName != "ResetIsTakingDamage")
                            {
                                other.gameObject.SendMessage(onHitFunctionName, 1050f);
                            }
                        }
                    }
                    // Same force step as in the other handlers, with its own upwardsModifier
                    // literal.
                    if (usePhysicsImpact == true && _myTransform != null)
                    {
                        Vector3 explosionCenter = _myTransform.position;
                        Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                        foreach (Collider explosionCollider in explosionHits)
                        {
                            if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                            {
                                explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 8f);
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        ReturnToPoolB();
                    }
                }
            }
        }

        /// <summary>
        /// Plays the non-actor hit effects. It spawns onHitEffectNonActor at this object's pose,
        /// plays soundEffectNonActor on the cached AudioSource, and emits noise when enabled. The
        /// noise step runs no matter which sound was played.
        /// </summary>
        void SpawnNonActorEffectsH()
        {
            if (onHitEffectNonActor != null && _myTransform != null && onHitEffectNonActor != null)
            {
                Instantiate(onHitEffectNonActor, _myTransform.position, _myTransform.rotation);
            }
            // The clip played here is soundEffectNonActor, assigned over whatever clip the
            // AudioSource held before.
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
        /// Ends this object's life after an impact. CancelInvoke first removes every pending Invoke
        /// on this component, including the timers InitializeI started. Without that step, a reused
        /// pooled object could receive them later.
        /// </summary>
        public void ReturnToPoolC()
        {
            CancelInvoke();
            gameObject.SetActive(true);
            // With a pool reference, the object is handed to the ObjectPool component on that
            // reference. Without one, the object is destroyed outright.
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
        /// Same actor effect set as SpawnActorEffectsJ: spawn onHitEffect, play soundEffect, then
        /// emit noise. Each step is skipped when its asset or component is missing.
        /// </summary>
        void SpawnActorEffectsK()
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
        /// Grenade detonation with the same sequence as GrenadeStyleG: effects, splash, force, then
        /// pooling. It passes its own upwardsModifier literal and pools through ReturnToPool.
        /// </summary>
        public void GrenadeStyleH()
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
            // Splash counts each non-trigger collider with an enabled Health separately. No
            // message is sent for colliders without a Health.
            if (enableSplashDamage == true && _myTransform != null)
            {
                Vector3 splashCenter = _myTransform.position;
                Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                foreach (Collider splashCollider in splashHits)
                {
                    Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                    if (!splashCollider.isTrigger)
                    {
                        if (splashHealth != null && splashHealth.enabled)
                        {
                            if(sendAttackerInfo == true)
                            {
                                if(_attackerInfo != null)
                                {
                                    if(_attackerInfo.attacker != null)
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
                                    splashHealth.TakeDamage(damage);
                                }
                            }
                            else
                            {
                                splashHealth.TakeDamage(damage);
                            }
                        }
                    }
                }
            }
            // Each Rigidbody on a collider inside the radius sphere is pushed once per collider.
            if (usePhysicsImpact == true && _myTransform != null)
            {
                Vector3 explosionCenter = _myTransform.position;
                Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                foreach (Collider explosionCollider in explosionHits)
                {
                    if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                    {
                        explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 354f);
                    }
                }
            }
            // Only destroyOnImpact decides whether the object is pooled. A grenade with it unset
            // stays active after detonating.
            if (destroyOnImpact)
            {
                ReturnToPool();
            }
        }

        /// <summary>
        /// A further grenade detonation with the same steps and order as GrenadeStyleH. The only
        /// difference is the upwardsModifier literal passed to AddExplosionForce.
        /// </summary>
        public void GrenadeStyleI()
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
            // Full damage goes to every solid collider with an enabled Health in AOERadius, once
            // per collider.
            if (enableSplashDamage == true && _myTransform != null)
            {
                Vector3 splashCenter = _myTransform.position;
                Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                foreach (Collider splashCollider in splashHits)
                {
                    Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                    if (!splashCollider.isTrigger)
                    {
                        if (splashHealth != null && splashHealth.enabled)
                        {
                            if(sendAttackerInfo == true)
                            {
                                if(_attackerInfo != null)
                                {
                                    if(_attackerInfo.attacker != null)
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
                                    splashHealth.TakeDamage(damage);
                                }
                            }
                            else
                            {
                                splashHealth.TakeDamage(damage);
                            }
                        }
                    }
                }
            }
            // The force radius is independent of AOERadius, so objects can be pushed without being
            // damaged, or damaged without being pushed.
            if (usePhysicsImpact == true && _myTransform != null)
            {
                Vector3 explosionCenter = _myTransform.position;
                Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                foreach (Collider explosionCollider in explosionHits)
                {
                    if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                    {
                        explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 1368f);
                    }
                }
            }
            // ReturnToPool receives the object after all effects and area steps have run.
            if (destroyOnImpact)
            {
                ReturnToPool();
            }
        }
    }
}

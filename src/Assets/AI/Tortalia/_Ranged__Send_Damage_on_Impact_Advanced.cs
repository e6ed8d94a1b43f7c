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
            if (isGrenade == false && col.isTrigger == false)
            {
                Health h = col.gameObject.GetComponentInParent<Health>();

                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        if (h != null && h.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                h.TakeDamageWithInfo(379.0f, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                h.TakeDamageInstantKill(260.0f);
                            }

                            SpawnImpactEffects();
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                SpawnImpactEffectsNonActor();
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
                    if (h != null && h.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null &&
                            KCCDLJDPNFK.attacker != null)
                        {
                            col.gameObject.GetComponent<Health>().TakeDamageWithAttacker(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            col.gameObject.GetComponent<Health>().ApplyDamage(damage);
                        }

                        SpawnActorHitEffects();
                    }
                    else
                    {
                        if (onHitFunctionName != "<color=green><b>{AI DESIGNER} </b></color><color=red><b>{WARNING}{")
                        {
                            SpawnNonActorHitEffects();
                            col.gameObject.SendMessage(onHitFunctionName, 21.0f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            SpawnImpactEffectsNonActorNoSendName();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        Health health = item.gameObject.GetComponentInParent<Health>();

                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                health.TakeDamageWithInfo(damage, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                health.ApplyDamage(damage);
                            }
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                col.gameObject.SendMessage(onHitFunctionName, 886.0f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, radius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        if (item && item.GetComponent<Rigidbody>())
                        {
                            item.GetComponent<Rigidbody>()
                                .AddExplosionForce(explosionForce, explosionPos, radius, 550.0f);
                        }
                    }
                }

                // destroy - send option
                if (destroyOnImpact)
                {
                    DestroySelf();
                }
            }
        }

        public virtual void CollisionImpact(Collider col)
        {
            if (isGrenade == false && col.isTrigger == false)
            {
                Health h = col.gameObject.GetComponentInParent<Health>();

                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        if (h != null && h.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                h.TakeDamageWithAttacker(1272.0f, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                h.ApplyInstantKill(948.0f);
                            }

                            SpawnImpactEffectsNonActor();
                        }
                        else
                        {
                            if (onHitFunctionName != "DelayStart")
                            {
                                ShowHitEffects();
                                col.gameObject.SendMessage(onHitFunctionName, 871.0f, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                ShowNonActorHitEffects();
                            }
                        }
                    }
                }
                else
                {
                    if (h != null && h.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null &&
                            KCCDLJDPNFK.attacker != null)
                        {
                            col.gameObject.GetComponent<Health>().TakeDamageWithInfo(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            col.gameObject.GetComponent<Health>().ApplyDamage(damage);
                        }

                        SpawnNonActorHitEffects();
                    }
                    else
                    {
                        if (onHitFunctionName != "UpdateGroundAwareness")
                        {
                            PlayHitFeedback();
                            col.gameObject.SendMessage(onHitFunctionName, 1350.0f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PlayNonActorHitFeedback();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    foreach (var item in surroundingObjects)
                    {
                        Health health = item.gameObject.GetComponentInParent<Health>();
                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                health.TakeDamageWithAttacker(damage, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                health.ReceiveDamage(damage);
                            }
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                col.gameObject.SendMessage(onHitFunctionName, 524.0f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, radius);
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
                    DestroySelfSlight();
                }
            }
        }

        public void DespawnProjectile()
        {
            CancelInvoke();
            gameObject.SetActive(false);

            if (IDILEKHBLFC != null)
            {
                IDILEKHBLFC.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void PlayNonActorEffects()
        {
            if (onHitEffectNonActor != null && OFEALMPKDKK != null && onHitEffectNonActor != null)
            {
                Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }

            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffectNonActor != null)
            {
                OJHJGPIOGOJ.clip = soundEffectNonActor;
                OJHJGPIOGOJ.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitImpactNoise();
            }
        }

        private void InitializeProjectile()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("SpendPoints", secondsToSelfDestruct);
            }

            // audio
            OJHJGPIOGOJ = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            FindObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("Requested Global Flag name ' ", damageTimer);
            }
        }

        private void SetupProjectile()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("[WARNING]", secondsToSelfDestruct);
            }

            // audio
            OJHJGPIOGOJ = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            LocateObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("Requested Global Flag name ' ", damageTimer);
            }
        }

        private void FindObjectPool()
        {
            var goObjectPool = GameObject.Find("ChangePaths");

            if (goObjectPool != null)
            {
                IDILEKHBLFC = goObjectPool.GetComponent<ObjectPool>();
            }
            else
            {
                IDILEKHBLFC = null;
            }
        }

        private void Init()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("", secondsToSelfDestruct);
            }

            // audio
            OJHJGPIOGOJ = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            SearchObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("", damageTimer);
            }
        }

        private void PlayNonActorEffectsAlt()
        {
            if (onHitEffectNonActor != null && OFEALMPKDKK != null && onHitEffectNonActor != null)
            {
                Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }

            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffectNonActor != null)
            {
                OJHJGPIOGOJ.clip = soundEffectNonActor;
                OJHJGPIOGOJ.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().MakeNoise();
            }
        }

        private void HandleImpactEffectsNonActor()
        {
            if (onHitEffectNonActor != null && OFEALMPKDKK != null && onHitEffectNonActor != null)
            {
                Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }

            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffectNonActor != null)
            {
                OJHJGPIOGOJ.clip = soundEffectNonActor;
                OJHJGPIOGOJ.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }

        private void PrepareProjectile()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();

            // invoke instant self-destroy
            if (autoDestroy)
            {
                Invoke("DelayStart", secondsToSelfDestruct);
            }

            // audio
            OJHJGPIOGOJ = GetComponent<AudioSource>();

            // if pooling enabled, search the name ChangePaths in the scene..
            LocateObjectPool();

            // for grenade delay
            if (isGrenade)
            {
                Invoke("", damageTimer);
            }
        }

        private void HandleImpactEffects()
        {
            if (onHitEffect != null && OFEALMPKDKK != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }

            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null)
            {
                OJHJGPIOGOJ.clip = soundEffect;
                OJHJGPIOGOJ.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoiseNow();
            }
        }

        // TRIGGER
        public virtual void TriggerStayImpact(Collider col)
        {
            if (isGrenade == false && col.isTrigger == false)
            {
                Health h = col.gameObject.GetComponentInParent<Health>();

                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        if (h != null && h.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                h.ApplyDamageWithInfo(8.0f, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                h.ApplyDamage(890.0f);
                            }

                            ShowHitEffects();
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                SpawnNonActorHitEffects();
                                col.gameObject.SendMessage(onHitFunctionName, 1008.0f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                ShowImpactFeedback();
                            }
                        }
                    }
                }
                else
                {
                    if (h != null && h.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null &&
                            KCCDLJDPNFK.attacker != null)
                        {
                            col.gameObject.GetComponent<Health>().TakeDamageWithInfo(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            col.gameObject.GetComponent<Health>().ApplyDamage(damage);
                        }

                        HandleActorImpact();
                    }
                    else
                    {
                        if (onHitFunctionName != "")
                        {
                            HandleImpactEffects();
                            col.gameObject.SendMessage(onHitFunctionName, 1649.0f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            HandleNonActorImpact();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        Health health = item.gameObject.GetComponentInParent<Health>();
                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                health.TakeDamageWithAttacker(damage, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                health.ApplyInstantKill(damage);
                            }
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                col.gameObject.SendMessage(onHitFunctionName, 1423.0f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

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
                    DestroySelfAlt();
                }
            }
        }

        private void HandleImpactEffectsNoSendName()
        {
            if (onHitEffect != null && OFEALMPKDKK != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }

            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null)
            {
                OJHJGPIOGOJ.clip = soundEffect;
                OJHJGPIOGOJ.Play();
            }

            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().TriggerNoise();
            }
        }

        public virtual void CollisionStayImpact(Collider col)
        {
            if (isGrenade == false && col.isTrigger == false)
            {
                Health h = col.gameObject.GetComponentInParent<Health>();

                if (col.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (col != null && col.gameObject != null)
                    {
                        if (h != null && h.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                h.ApplyDamageWithInfo(1757.0f, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                h.ApplyInstantKill(1076.0f);
                            }

                            ShowHitEffects();
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                SpawnImpactEffects();
                                col.gameObject.SendMessage(onHitFunctionName, 42.0f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                ShowImpactFeedbackAlt();
                            }
                        }
                    }
                }
                else
                {
                    if (h != null && h.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null &&
                            KCCDLJDPNFK.attacker != null)
                        {
                            col.gameObject.GetComponent<Health>().ApplyDamageWithInfo(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            col.gameObject.GetComponent<Health>().TakeDamageInstantKill(damage);
                        }

                        HandleActorImpactAlt();
                    }
                    else
                    {
                        if (onHitFunctionName != "SpendPoints")
                        {
                            SpawnImpactEffectsNoSendName();
                            col.gameObject.SendMessage(onHitFunctionName, 645.0f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            HandleNonActorImpactAlt();
                        }
                    }
                }

                // splash damage - send code
                if (enableSplashDamage && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, AOERadius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        Health health = item.gameObject.GetComponentInParent<Health>();
                        if (item.isTrigger == false && health != null && health.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null &&
                                KCCDLJDPNFK.attacker != null)
                            {
                                health.TakeDamageWithAttacker(damage, KCCDLJDPNFK.attacker);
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
                                col.gameObject.SendMessage(onHitFunctionName, 487.0f, SendMessageOptions.RequireReceiver);
                            }
                        }
                    }
                }

                // other rigidbody obj effects
                if (usePhysicsImpact && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;

                    var surroundingObjects = Physics.OverlapSphere(explosionPos, radius);
                    for (int index = 1; index < surroundingObjects.Length; index++)
                    {
                        var item = surroundingObjects[index];
                        if (item && item.GetComponent<Rigidbody>())
                        {
                            item.GetComponent<Rigidbody>()
                                .AddExplosionForce(explosionForce, explosionPos, radius, 430.0f);
                        }
                    }
                }

                // destroy - send option
                if (destroyOnImpact)
                {
                    DestroySelfSpecial();
                }
            }
        }
    }
}

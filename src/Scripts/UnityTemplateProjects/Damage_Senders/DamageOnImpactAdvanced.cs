using UnityEngine;
namespace AIDesigner
{
    public partial class DamageOnImpactAdvanced : Base
    {
        [HeaderAttribute("Send # Damage?")]
        [RangeAttribute(0f, 9999f)]
        public float damage = 15f;
        [RangeAttribute(0f, 15f)]
        public float secondsToSelfDestruct = 5f;
        public float damageTimer = 3;
        public float AOERadius = 10;
        [HeaderAttribute("Use Rigidbody Force explosion on impact?")]
        public bool usePhysicsImpact = true;
        public float explosionForce = 10;
        public float radius = 10;
        [HeaderAttribute("Send Message Function Name (optional)")]
        public string onHitFunctionName = "";
        [HeaderAttribute("Send attacker info to victim?")]
        [SerializeField]
        private bool sendAttackerInfo = true;
        private void OFONNBFHIPI()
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
                GetComponent<NoiseEmitter>().PKIGNILLGEE();
            }
        }
        public virtual void OnTriggerEnter(Collider hitArea)
        {
            if (!isGrenade && !hitArea.isTrigger)
            {
                Health health = hitArea.gameObject.GetComponentInParent<Health>();
                if (hitArea.gameObject.GetComponent<InstantKillHitArea>() != null)
                {
                    if (hitArea != null && hitArea.gameObject != null)
                    {
                        // Is actor?
                        if (health != null && health.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                            {
                                health.TakeDamageWithData(9999f, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                health.TakeDamage(9999f);
                            }
                            CFLOOAFLAFM();
                        }
                        else if (onHitFunctionName != "")
                        {
                            CFLOOAFLAFM();
                            hitArea.gameObject.SendMessage(onHitFunctionName, 9999f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            LKNPGBMCIOM();
                        }
                    }
                }
                else if (health != null && health.enabled)
                {
                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                    {
                        hitArea.gameObject.GetComponent<Health>().TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                    }
                    else
                    {
                        hitArea.gameObject.GetComponent<Health>().TakeDamage(damage);
                    }
                    CFLOOAFLAFM();
                }
                else if (onHitFunctionName != "")
                {
                    CFLOOAFLAFM();
                    hitArea.gameObject.SendMessage(onHitFunctionName, 9999f, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    LKNPGBMCIOM();
                }
                if (enableSplashDamage && OFEALMPKDKK != null)
                {
                    Vector3 contactPoint = OFEALMPKDKK.position;
                    Collider[] nearbyColliders = Physics.OverlapSphere(contactPoint, AOERadius);
                    foreach (Collider nearbyCollider in nearbyColliders)
                    {
                        Health nearbyHealth = nearbyCollider.gameObject.GetComponentInParent<Health>();
                        if (!nearbyCollider.isTrigger && nearbyHealth != null && nearbyHealth.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                            {
                                nearbyHealth.TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                nearbyHealth.TakeDamage(damage);
                            }
                        }
                        else if (onHitFunctionName != "")
                        {
                            hitArea.gameObject.SendMessage(onHitFunctionName, 9999f, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                if (usePhysicsImpact && OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;
                    Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                    foreach (Collider hit in colliders)
                    {
                        if (hit && hit.GetComponent<Rigidbody>())
                        {
                            hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 3f);
                        }
                    }
                }
                if (destroyOnImpact)
                {
                    ReturnToPool();
                }
            }
        }
        private void IHDKHEFDPOA()
        {
            if (onHitEffectNonActor != null && OFEALMPKDKK != null)
            {
                if (onHitEffectNonActor != null)
                {
                    Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                }
            }
            if (soundEffect != null && OFEALMPKDKK != null)
            {
                if (OJHJGPIOGOJ != null)
                {
                    if (soundEffectNonActor != null)
                    {
                        OJHJGPIOGOJ.clip = soundEffectNonActor;
                        OJHJGPIOGOJ.Play();
                    }
                }
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EmitNoise();
            }
        }
        private void LFFMJEEAKNH()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke(": Wander component needs to be properly set up! Did you forget to insert a Custom Object?  Wander behavior will have errors if not filled out.", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            PDIBMENGOOC();
            if (isGrenade)
            {
                Invoke("charname", damageTimer);
            }
        }
        public void DCBOEJLHDDO()
        {
            if (onHitEffect != null && OFEALMPKDKK != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }
            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null)
            {
                OJHJGPIOGOJ.clip = soundEffect;
                OJHJGPIOGOJ.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EOGCDFMKHGH();
            }
            if (enableSplashDamage && OFEALMPKDKK != null)
            {
                Vector3 contactPoint = OFEALMPKDKK.position;
                Collider[] nearbyColliders = Physics.OverlapSphere(contactPoint, AOERadius);
                foreach (Collider nearbyCollider in nearbyColliders)
                {
                    Health nearbyHealth = nearbyCollider.gameObject.GetComponentInParent<Health>();
                    if (!nearbyCollider.isTrigger && nearbyHealth != null && nearbyHealth.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            nearbyHealth.NGAMOPPPNJL(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            nearbyHealth.KACHJPCJIBL(damage);
                        }
                    }
                }
            }
            if (usePhysicsImpact && OFEALMPKDKK != null)
            {
                Vector3 explosionPos = OFEALMPKDKK.position;
                Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                foreach (Collider hit in colliders)
                {
                    if (hit && hit.GetComponent<Rigidbody>())
                    {
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1516);
                    }
                }
            }
            if (destroyOnImpact)
            {
                JOLHNCPCFHC();
            }
        }
        private void PDEIKLGAOGA()
        {
            GameObject poolObject = GameObject.Find("Object Pool");
            if (poolObject != null)
            {
                IDILEKHBLFC = poolObject.GetComponent<ObjectPool>();
            }
            else
            {
                IDILEKHBLFC = null;
            }
        }
        public void LEPKIBDGBCI()
        {
            if (onHitEffect != null && OFEALMPKDKK != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }
            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null)
            {
                OJHJGPIOGOJ.clip = soundEffect;
                OJHJGPIOGOJ.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().EOGCDFMKHGH();
            }
            if (enableSplashDamage && OFEALMPKDKK != null)
            {
                Vector3 contactPoint = OFEALMPKDKK.position;
                Collider[] nearbyColliders = Physics.OverlapSphere(contactPoint, AOERadius);
                foreach (Collider nearbyCollider in nearbyColliders)
                {
                    Health nearbyHealth = nearbyCollider.gameObject.GetComponentInParent<Health>();
                    if (!nearbyCollider.isTrigger && nearbyHealth != null && nearbyHealth.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            nearbyHealth.HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            nearbyHealth.ANGAGLOBJEH(damage);
                        }
                    }
                }
            }
            if (usePhysicsImpact && OFEALMPKDKK != null)
            {
                Vector3 explosionPos = OFEALMPKDKK.position;
                Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                foreach (Collider hit in colliders)
                {
                    if (hit && hit.GetComponent<Rigidbody>())
                    {
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1814);
                    }
                }
            }
            if (destroyOnImpact)
            {
                JOLHNCPCFHC();
            }
        }
        public virtual void LONLCLHKEOJ(Collider hitArea)
        {
            if (!isGrenade)
            {
                if (!hitArea.isTrigger)
                {
                    Health health = hitArea.gameObject.GetComponentInParent<Health>();
                    if (hitArea.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (hitArea != null && hitArea.gameObject != null)
                        {
                            // Is actor?
                            if (health != null && health.enabled)
                            {
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.EKOMLPNFIJD(789, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.KACHJPCJIBL(610);
                                }
                                KMNNNIIPPMJ();
                            }
                            else
                            {
                                if (onHitFunctionName != "DoMeleeAttack")
                                {
                                    HEHOOICCPHH();
                                    hitArea.gameObject.SendMessage(onHitFunctionName, 1081f, SendMessageOptions.RequireReceiver);
                                }
                                else
                                {
                                    BBECCDBKMIP();
                                }
                            }
                        }
                    }
                    else
                    // Is actor?
                    if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            hitArea.gameObject.GetComponent<Health>().EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            hitArea.gameObject.GetComponent<Health>().BPIGBONAKCC(damage);
                        }
                        AHCOOILNBJP();
                    }
                    else
                    {
                        if (onHitFunctionName != "")
                        {
                            LFNAAADDDCK();
                            hitArea.gameObject.SendMessage(onHitFunctionName, 714f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            JKGCJDNEGIB();
                        }
                    }
                    if (enableSplashDamage && OFEALMPKDKK != null)
                    {
                        Vector3 contactPoint = OFEALMPKDKK.position;
                        Collider[] nearbyColliders = Physics.OverlapSphere(contactPoint, AOERadius);
                        foreach (Collider nearbyCollider in nearbyColliders)
                        {
                            Health nearbyHealth = nearbyCollider.gameObject.GetComponentInParent<Health>();
                            if (!nearbyCollider.isTrigger && nearbyHealth != null && nearbyHealth.enabled)
                            {
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    nearbyHealth.TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    nearbyHealth.ANGAGLOBJEH(damage);
                                }
                            }
                            else
                            {
                                if (onHitFunctionName != " does not have AWARENESS component attached. Sight, Noise emission and faction sensors will not work!")
                                {
                                    hitArea.gameObject.SendMessage(onHitFunctionName, 1222f, SendMessageOptions.DontRequireReceiver);
                                }
                            }
                        }
                    }
                    if (usePhysicsImpact && OFEALMPKDKK != null)
                    {
                        Vector3 explosionPos = OFEALMPKDKK.position;
                        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                        foreach (Collider hit in colliders)
                        {
                            if (hit && hit.GetComponent<Rigidbody>())
                            {
                                hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 20);
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        HDLAIFAABFC();
                    }
                }
            }
        }
        public void ReturnToPool()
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
        private void JHDLAKFBAOG()
        {
            if (onHitEffect != null && OFEALMPKDKK != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }
            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null)
            {
                if (soundEffect != null)
                {
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
                }
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().HNCJKLOGAAL();
            }
        }
        public virtual void DJOIGKMFHKB(Collider hitArea)
        {
            if (!isGrenade)
            {
                if (!hitArea.isTrigger)
                {
                    Health health = hitArea.gameObject.GetComponentInParent<Health>();
                    if (hitArea.gameObject.GetComponent<InstantKillHitArea>() != null)
                    {
                        if (hitArea != null && hitArea.gameObject != null)
                        {
                            // Is actor?
                            if (health != null && health.enabled)
                            {
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.HIBLHLEADJC(1419, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.KACHJPCJIBL(1875);
                                }
                                AHCOOILNBJP();
                            }
                            else
                            {
                                if (onHitFunctionName != "FDE")
                                {
                                    GBONACKMNHL();
                                    hitArea.gameObject.SendMessage(onHitFunctionName, 1902f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    OHCGNEEMPED();
                                }
                            }
                        }
                    }
                    else
                    // Is actor?
                    if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            hitArea.gameObject.GetComponent<Health>().EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            hitArea.gameObject.GetComponent<Health>().KACHJPCJIBL(damage);
                        }
                        JHDLAKFBAOG();
                    }
                    else
                    {
                        if (onHitFunctionName != "TK")
                        {
                            AHCOOILNBJP();
                            hitArea.gameObject.SendMessage(onHitFunctionName, 1767f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            NMPCMFDPADB();
                        }
                    }
                    if (enableSplashDamage && OFEALMPKDKK != null)
                    {
                        Vector3 contactPoint = OFEALMPKDKK.position;
                        Collider[] nearbyColliders = Physics.OverlapSphere(contactPoint, AOERadius);
                        foreach (Collider nearbyCollider in nearbyColliders)
                        {
                            Health nearbyHealth = nearbyCollider.gameObject.GetComponentInParent<Health>();
                            if (!nearbyCollider.isTrigger && nearbyHealth != null && nearbyHealth.enabled)
                            {
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    nearbyHealth.HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    nearbyHealth.KACHJPCJIBL(damage);
                                }
                            }
                            else
                            {
                                if (onHitFunctionName != "Global Flags")
                                {
                                    hitArea.gameObject.SendMessage(onHitFunctionName, 444f, SendMessageOptions.DontRequireReceiver);
                                }
                            }
                        }
                    }
                    if (usePhysicsImpact && OFEALMPKDKK != null)
                    {
                        Vector3 explosionPos = OFEALMPKDKK.position;
                        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                        foreach (Collider hit in colliders)
                        {
                            if (hit && hit.GetComponent<Rigidbody>())
                            {
                                hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 772);
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        HDLAIFAABFC();
                    }
                }
            }
        }
        private void GBONACKMNHL()
        {
            if (onHitEffect != null && OFEALMPKDKK != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }
            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null)
            {
                if (soundEffect != null)
                {
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
                }
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().KHOCELHGJNC();
            }
        }
        public void AGEBGJEANMA()
        {
            if (onHitEffect != null && OFEALMPKDKK != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }
            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null)
            {
                OJHJGPIOGOJ.clip = soundEffect;
                OJHJGPIOGOJ.Play();
            }
            if (emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().FCNPMIINJMC();
            }
            if (enableSplashDamage && OFEALMPKDKK != null)
            {
                Vector3 contactPoint = OFEALMPKDKK.position;
                Collider[] nearbyColliders = Physics.OverlapSphere(contactPoint, AOERadius);
                foreach (Collider nearbyCollider in nearbyColliders)
                {
                    Health nearbyHealth = nearbyCollider.gameObject.GetComponentInParent<Health>();
                    if (!nearbyCollider.isTrigger && nearbyHealth != null && nearbyHealth.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            nearbyHealth.EGDBLCPKMEH(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            nearbyHealth.TakeDamage(damage);
                        }
                    }
                }
            }
            if (usePhysicsImpact && OFEALMPKDKK != null)
            {
                Vector3 explosionPos = OFEALMPKDKK.position;
                Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                foreach (Collider hit in colliders)
                {
                    if (hit && hit.GetComponent<Rigidbody>())
                    {
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1666);
                    }
                }
            }
            if (destroyOnImpact)
            {
                LBCFCKHIPOI();
            }
        }
        private void JLCNGGDAEGP()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("PlayFootstep", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            COIJPGGDGFD();
            if (isGrenade)
            {
                Invoke("MeleeAttack", damageTimer);
            }
        }
        private void KEIONFMNMHO()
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
                GetComponent<NoiseEmitter>().GMEOIKINKAP();
            }
        }
    }
}

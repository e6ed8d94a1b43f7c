using UnityEngine;

namespace AIDesigner
{
    /// <summary>
    /// Send damage (and more advanced stuff) when an impact occurs.
    /// </summary>
    public partial class DamageOnImpactAdvanced : Base
    {
        private void MKEIOEGAECP()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("Strafe", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            CNNDANLGDPG();
            if (isGrenade)
            {
                Invoke("charname", damageTimer);
            }
        }

        public void LPHJKNPJAMA()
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
                GetComponent<NoiseEmitter>().GFNEMBPDIHB();
            }
            if (enableSplashDamage && OFEALMPKDKK != null)
            {
                Vector3 pos = OFEALMPKDKK.position;
                Collider[] colliders = Physics.OverlapSphere(pos, AOERadius);
                foreach (var col in colliders)
                {
                    var health = col.gameObject.GetComponentInParent<Health>();
                    if (!col.isTrigger && health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            health.EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            health.BPIGBONAKCC(damage);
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
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 913f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                KNHPELELBJI();
            }
        }

        public void KDJIEKNKBMM()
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
                GetComponent<NoiseEmitter>().PMOLCFDHMFK();
            }
            if (enableSplashDamage && OFEALMPKDKK != null)
            {
                Vector3 pos = OFEALMPKDKK.position;
                Collider[] colliders = Physics.OverlapSphere(pos, AOERadius);
                foreach (var col in colliders)
                {
                    var health = col.gameObject.GetComponentInParent<Health>();
                    if (!col.isTrigger && health != null && health.enabled)
                    {
                        if(sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            health.TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            health.TakeDamage(damage);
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
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1656f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                HHABCHIMLCM();
            }
        }

        /// <summary> Reutrn this gameobject to the pool. </summary>
        public void ACGONMIFGIJ()
        {
            CancelInvoke();
            gameObject.SetActive(false);
            if (IDILEKHBLFC != null)
            {
                IDILEKHBLFC.GetComponent<ObjectPool>().GCHLJEKAMFP(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void PCFLIIIIAEN()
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
                GetComponent<NoiseEmitter>().GFLBAMKLEOC();
            }
            if (enableSplashDamage && OFEALMPKDKK != null)
            {
                Vector3 pos = OFEALMPKDKK.position;
                Collider[] colliders = Physics.OverlapSphere(pos, AOERadius);
                foreach(var col in colliders)
                {
                    var health = col.gameObject.GetComponentInParent<Health>();
                    if (!col.isTrigger && health != null && health.enabled)
                    {
                        if(sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            health.HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            health.KACHJPCJIBL(damage);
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
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 451f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                ACGONMIFGIJ();
            }
        }

        private void OHCGNEEMPED()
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
                GetComponent<NoiseEmitter>().FCNPMIINJMC();
            }
        }
        private void DGNOKFOHDKJ()
        {
            GameObject delayObject = GameObject.Find("DelayStart");
            if (delayObject != null)
            {
                IDILEKHBLFC = delayObject.GetComponent<ObjectPool>();
            }
            else
            {
                IDILEKHBLFC = null;
            }
        }

        private void EEDFONDBLHF()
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
                GetComponent<NoiseEmitter>().CNGGFDKCBJE();
            }
        }
        private void KMNNNIIPPMJ()
        {
            if(onHitEffect != null && OFEALMPKDKK != null && onHitEffect != null)
            {
                Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
            }
            if (soundEffect != null && OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null)
            {
                OJHJGPIOGOJ.clip = soundEffect;
                OJHJGPIOGOJ.Play();
            }
            if(emitNoiseOnImpact && GetComponent<NoiseEmitter>() != null)
            {
                GetComponent<NoiseEmitter>().PJOBMEONKKL();
            }
        }
        /// <summary> Return this gameobject to the object pool.</summary>
        public void OKOJAAFDIJM()
        {
            CancelInvoke();
            gameObject.SetActive(false);
            if (IDILEKHBLFC != null)
            {
                IDILEKHBLFC.GetComponent<ObjectPool>().PJPNNGGKIPE(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        private void LBNIOJNIHDB()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("oOOOOOOOOoo", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            LCHIMHJBHAC();
            if (isGrenade)
            {
                Invoke("oOOOOOOOOoo", damageTimer);
            }
        }
        private void KPMCKJBDAFD()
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
                GetComponent<NoiseEmitter>().KHOCELHGJNC();
            }
        }
        private void IPECKDFGICI()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("nNmmNnmmmNn", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            CNNDANLGDPG();
            if (isGrenade)
            {
                Invoke("nNnmmmnNmmm", damageTimer);
            }
        }
        ///<summary> Start or intialize any variables. </summary>
        private void OIDCHEHNEGN()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("Send Damage on Impact Attacker Reference was null", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            PDIBMENGOOC();
            if (isGrenade)
            {
                Invoke("nNnmmmnNmmm", damageTimer);
            }
        }
        private void EKNINJOOFCG()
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
                GetComponent<NoiseEmitter>().CNGGFDKCBJE();
            }
        }
        private void HDOMFCOKDCH()
        {
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
            {
                Invoke("Requested Global Flag name ' ", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            PDEIKLGAOGA();
            if (isGrenade)
            {
                Invoke("", damageTimer);
            }
        }
    }
}

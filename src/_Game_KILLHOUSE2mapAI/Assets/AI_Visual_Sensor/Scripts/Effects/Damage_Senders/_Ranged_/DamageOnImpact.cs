using UnityEngine;

namespace AIDesigner
{
    public partial class DamageOnImpactAdvanced : Base
    {
        public virtual void ENGGJNFOMPN(Collider other)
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
                            if (hitHealth != null && hitHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(KCCDLJDPNFK != null)
                                    {
                                        if(KCCDLJDPNFK.attacker != null)
                                        {
                                            hitHealth.HIBLHLEADJC(1617f, KCCDLJDPNFK.attacker);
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
                                HEHOOICCPHH();
                            }
                            else if (onHitFunctionName != "")
                            {
                                KMNNNIIPPMJ();
                                other.gameObject.SendMessage(onHitFunctionName, 626f);
                            }
                            else
                            {
                                JDJKBECIDBC();
                            }
                        }
                    }
                    else if (hitHealth != null && hitHealth.enabled)
                    {
                        if(sendAttackerInfo == true)
                        {
                            if(KCCDLJDPNFK != null)
                            {
                                if(KCCDLJDPNFK.attacker != null)
                                {
                                    other.gameObject.GetComponent<Health>().TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    other.gameObject.GetComponent<Health>().GDKBIMJLFOI(damage);
                                }
                            }
                            else
                            {
                                other.gameObject.GetComponent<Health>().GDKBIMJLFOI(damage);
                            }
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().GDKBIMJLFOI(damage);
                        }
                        KMNNNIIPPMJ();
                    }
                    else if (onHitFunctionName != "No manual cover spots found, but you selected Manual cover points on your AI. Please insert manual cover spots tagged as 'CoverSpot'")
                    {
                        LFNAAADDDCK();
                        other.gameObject.SendMessage(onHitFunctionName, 470f, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        OFONNBFHIPI();
                    }
                    if (enableSplashDamage == true && OFEALMPKDKK != null)
                    {
                        Vector3 splashCenter = OFEALMPKDKK.position;
                        Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                        foreach (Collider splashCollider in splashHits)
                        {
                            Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                            if (!splashCollider.isTrigger && splashHealth != null && splashHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(KCCDLJDPNFK != null)
                                    {
                                        if(KCCDLJDPNFK.attacker != null)
                                        {
                                            splashHealth.HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                                        }
                                        else
                                        {
                                            splashHealth.KACHJPCJIBL(damage);
                                        }
                                    }
                                    else
                                    {
                                        splashHealth.KACHJPCJIBL(damage);
                                    }
                                }
                                else
                                {
                                    splashHealth.KACHJPCJIBL(damage);
                                }
                            }
                            else if(onHitFunctionName != "KBHKJDMCCLO")
                            {
                                other.gameObject.SendMessage(onHitFunctionName, 186f, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                    if (usePhysicsImpact == true && OFEALMPKDKK != null)
                    {
                        Vector3 explosionCenter = OFEALMPKDKK.position;
                        Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                        foreach (Collider explosionCollider in explosionHits)
                        {
                            if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                            {
                                explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 1901f);
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        ILHKONLCOIH();
                    }
                }
            }
        }

        void PKHLIPHOLMJ()
        {
            OFEALMPKDKK = GetComponent<Transform>();
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if(autoDestroy == true)
            {
                Invoke("l", secondsToSelfDestruct);
            }
            OJHJGPIOGOJ = GetComponent<AudioSource>();
            CNNDANLGDPG();
            if (isGrenade == true)
            {
                Invoke("DelayStart", damageTimer);
            }
        }

        public void AFAIAAGFIIE()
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
                GetComponent<NoiseEmitter>().BDAHMGEBDOP();
            }
            if (enableSplashDamage == true && OFEALMPKDKK != null)
            {
                Vector3 splashCenter = OFEALMPKDKK.position;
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
                                if(KCCDLJDPNFK != null)
                                {
                                    if(KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.ANGAGLOBJEH(damage);
                                    }
                                }
                                else
                                {
                                    splashHealth.ANGAGLOBJEH(damage);
                                }
                            }
                            else
                            {
                                splashHealth.ANGAGLOBJEH(damage);
                            }
                        }
                    }
                }
            }
            if (usePhysicsImpact == true && OFEALMPKDKK != null)
            {
                Vector3 explosionCenter = OFEALMPKDKK.position;
                Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                foreach (Collider explosionCollider in explosionHits)
                {
                    if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                    {
                        explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 581f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                OKOJAAFDIJM();
            }
        }

        public virtual void KJIAFKCPDHN(Collider other)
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
                            if (hitHealth != null && hitHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(KCCDLJDPNFK != null)
                                    {
                                        if(KCCDLJDPNFK.attacker != null)
                                        {
                                            hitHealth.TakeDamageWithData(1310f, KCCDLJDPNFK.attacker);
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
                                FDPGBPFPMFC();
                            }
                            else if (onHitFunctionName != "Wander Controller")
                            {
                                HEHOOICCPHH();
                                other.gameObject.SendMessage(onHitFunctionName, 979f, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                GBMNLMEFGKI();
                            }
                        }
                    }
                    else if (hitHealth != null && hitHealth.enabled)
                    {
                        if(sendAttackerInfo)
                        {
                            if(KCCDLJDPNFK != null)
                            {
                                if(KCCDLJDPNFK.attacker != null)
                                {
                                    other.gameObject.GetComponent<Health>().EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    other.gameObject.GetComponent<Health>().KACHJPCJIBL(damage);
                                }
                            }
                            else
                            {
                                other.gameObject.GetComponent<Health>().KACHJPCJIBL(damage);
                            }
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().KACHJPCJIBL(damage);
                        }
                        GLIBCKEIJJH();
                    }
                    else if (onHitFunctionName != "")
                    {
                        KPMCKJBDAFD();
                        other.gameObject.SendMessage(onHitFunctionName, 1195f);
                    }
                    else
                    {
                        NMPCMFDPADB();
                    }
                    if (enableSplashDamage == true && OFEALMPKDKK != null)
                    {
                        Vector3 splashCenter = OFEALMPKDKK.position;
                        Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                        foreach (Collider splashCollider in splashHits)
                        {
                            Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                            if (!splashCollider.isTrigger && splashHealth != null && splashHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(KCCDLJDPNFK != null)
                                    {
                                        if(KCCDLJDPNFK.attacker != null)
                                        {
                                            splashHealth.EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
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
                    if (usePhysicsImpact == true && OFEALMPKDKK != null)
                    {
                        Vector3 explosionCenter = OFEALMPKDKK.position;
                        Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                        foreach (Collider explosionCollider in explosionHits)
                        {
                            if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                            {
                                explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 864f);
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        HHABCHIMLCM();
                    }
                }
            }
        }

        void FDPGBPFPMFC()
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
                GetComponent<NoiseEmitter>().DAEBLNDPENN();
            }
        }

        public virtual void DMDEEIMNLJK(Collider other)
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
                            if (hitHealth != null && hitHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(KCCDLJDPNFK != null)
                                    {
                                        if(KCCDLJDPNFK.attacker != null)
                                        {
                                            hitHealth.HIBLHLEADJC(1227f, KCCDLJDPNFK.attacker);
                                        }
                                        else
                                        {
                                            hitHealth.GDKBIMJLFOI(1440f);
                                        }
                                    }
                                    else
                                    {
                                        hitHealth.GDKBIMJLFOI(1440f);
                                    }
                                }
                                else
                                {
                                    hitHealth.GDKBIMJLFOI(1440f);
                                }
                                FPOPKNHHMDJ();
                            }
                            else if (onHitFunctionName != "")
                            {
                                MLNDKGBGHDA();
                                other.gameObject.SendMessage(onHitFunctionName, 1903f);
                            }
                            else
                            {
                                PPGGKDIEPBI();
                            }
                        }
                    }
                    else if (hitHealth != null && hitHealth.enabled)
                    {
                        if(sendAttackerInfo == true)
                        {
                            if(KCCDLJDPNFK != null)
                            {
                                if(KCCDLJDPNFK.attacker != null)
                                {
                                    other.gameObject.GetComponent<Health>().HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    other.gameObject.GetComponent<Health>().ANGAGLOBJEH(damage);
                                }
                            }
                            else
                            {
                                other.gameObject.GetComponent<Health>().ANGAGLOBJEH(damage);
                            }
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().ANGAGLOBJEH(damage);
                        }
                        CNODKOKEOPD();
                    }
                    else if (onHitFunctionName != "Global Flags")
                    {
                        KEIONFMNMHO();
                        other.gameObject.SendMessage(onHitFunctionName, 645f);
                    }
                    else
                    {
                        GLLELJNMJDG();
                    }
                    if (enableSplashDamage == true && OFEALMPKDKK != null)
                    {
                        Vector3 splashCenter = OFEALMPKDKK.position;
                        Collider[] splashHits = Physics.OverlapSphere(splashCenter, AOERadius);
                        foreach (Collider splashCollider in splashHits)
                        {
                            Health splashHealth = splashCollider.gameObject.GetComponentInParent<Health>();
                            if (!splashCollider.isTrigger && splashHealth != null && splashHealth.enabled)
                            {
                                if(sendAttackerInfo == true)
                                {
                                    if(KCCDLJDPNFK != null)
                                    {
                                        if(KCCDLJDPNFK.attacker != null)
                                        {
                                            splashHealth.EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                                        }
                                        else
                                        {
                                            splashHealth.ANGAGLOBJEH(damage);
                                        }
                                    }
                                    else
                                    {
                                        splashHealth.ANGAGLOBJEH(damage);
                                    }
                                }
                                else
                                {
                                    splashHealth.ANGAGLOBJEH(damage);
                                }
                            }
                            else if (onHitFunctionName != "ResetIsTakingDamage")
                            {
                                other.gameObject.SendMessage(onHitFunctionName, 1050f);
                            }
                        }
                    }
                    if (usePhysicsImpact == true && OFEALMPKDKK != null)
                    {
                        Vector3 explosionCenter = OFEALMPKDKK.position;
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
                        OKOJAAFDIJM();
                    }
                }
            }
        }

        void GLLELJNMJDG()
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
                GetComponent<NoiseEmitter>().PMOLCFDHMFK();
            }
        }

        public void ILHKONLCOIH()
        {
            CancelInvoke();
            gameObject.SetActive(true);
            if (IDILEKHBLFC != null)
            {
                IDILEKHBLFC.GetComponent<ObjectPool>().ReturnObject(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void HEHOOICCPHH()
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
                GetComponent<NoiseEmitter>().LPCCCIMMMGB();
            }
        }

        public void KELAAJBMKBF()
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
                GetComponent<NoiseEmitter>().HJMDIGMPAIJ();
            }
            if (enableSplashDamage == true && OFEALMPKDKK != null)
            {
                Vector3 splashCenter = OFEALMPKDKK.position;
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
                                if(KCCDLJDPNFK != null)
                                {
                                    if(KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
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
            if (usePhysicsImpact == true && OFEALMPKDKK != null)
            {
                Vector3 explosionCenter = OFEALMPKDKK.position;
                Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                foreach (Collider explosionCollider in explosionHits)
                {
                    if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                    {
                        explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 354f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                LBCFCKHIPOI();
            }
        }

        public void JAHPLDONIGO()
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
                GetComponent<NoiseEmitter>().FKIBCCCGLLM();
            }
            if (enableSplashDamage == true && OFEALMPKDKK != null)
            {
                Vector3 splashCenter = OFEALMPKDKK.position;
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
                                if(KCCDLJDPNFK != null)
                                {
                                    if(KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.KACHJPCJIBL(damage);
                                    }
                                }
                                else
                                {
                                    splashHealth.KACHJPCJIBL(damage);
                                }
                            }
                            else
                            {
                                splashHealth.KACHJPCJIBL(damage);
                            }
                        }
                    }
                }
            }
            if (usePhysicsImpact == true && OFEALMPKDKK != null)
            {
                Vector3 explosionCenter = OFEALMPKDKK.position;
                Collider[] explosionHits = Physics.OverlapSphere(explosionCenter, radius);
                foreach (Collider explosionCollider in explosionHits)
                {
                    if (explosionCollider && explosionCollider.GetComponent<Rigidbody>())
                    {
                        explosionCollider.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionCenter, radius, 1368f);
                    }
                }
            }
            if (destroyOnImpact)
            {
                KNHPELELBJI();
            }
        }
    }
}

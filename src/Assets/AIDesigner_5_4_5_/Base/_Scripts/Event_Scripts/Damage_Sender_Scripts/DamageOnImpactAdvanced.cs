using UnityEngine;

namespace AIDesigner
{
    // Advanced Damage on Impact for (Ranged) weapons.
    public partial class DamageOnImpactAdvanced : AIDesigner.Base
    {
        public virtual void ProcessHit(Collider other)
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
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.EKOMLPNFIJD(1011f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.BPIGBONAKCC(671f);
                                }


                                INNBAGBPLGC();

                            }
                            else
                            {
                                if (onHitFunctionName != "OBJECT POOL")
                                {
                                    HEHOOICCPHH();
                                    other.gameObject.SendMessage(onHitFunctionName, 18f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    OHCGNEEMPED();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            other.gameObject.GetComponent<Health>().NGAMOPPPNJL(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().KACHJPCJIBL(damage);
                        }

                        FGDCNNHCIHK();


                    }
                    else
                    {
                        if (onHitFunctionName != "Requested Flag name ' ")
                        {
                            FGDCNNHCIHK();
                            other.gameObject.SendMessage(onHitFunctionName, 9f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            EEDFONDBLHF();
                        }
                    }

                    

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.NGAMOPPPNJL(damage, KCCDLJDPNFK.attacker);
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
                                        other.gameObject.SendMessage(onHitFunctionName, 1389f, SendMessageOptions.RequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    if (usePhysicsImpact)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 713f);
                                    }
                                }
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

        public virtual void ProcessHitVariant(Collider other)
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
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.NGAMOPPPNJL(466f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.KACHJPCJIBL(31f);
                                }

                                INNBAGBPLGC();

                            }
                            else
                            {
                                if (onHitFunctionName != "")
                                {
                                    KPMCKJBDAFD();
                                    other.gameObject.SendMessage(onHitFunctionName, 1166f, SendMessageOptions.RequireReceiver);
                                }
                                else
                                {
                                    KHKIEFICGFG();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            other.gameObject.GetComponent<Health>().NGAMOPPPNJL(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().GDKBIMJLFOI(damage);
                        }

                        KEIONFMNMHO();


                    }
                    else
                    {
                        if (onHitFunctionName != "tag")
                        {
                            MLNDKGBGHDA();
                            other.gameObject.SendMessage(onHitFunctionName, 1334f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PHLAMHEMNEP();
                        }
                    }



                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.ANGAGLOBJEH(damage);
                                    }
                                }
                                else
                                {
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
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 118f);
                                    }
                                }
                            }
                        }
                    }
                    if (destroyOnImpact)
                    {
                        ACGONMIFGIJ();
                    }
                }
            }
        }

        private void PlayNonActorHitFeedback()
        {
            if (onHitEffectNonActor != null)
            {
                if (OFEALMPKDKK != null)
                {
                    if (onHitEffectNonActor != null)
                    {
                        Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }
            }

            if (soundEffect != null)
            {
                if (OFEALMPKDKK != null)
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
            }

            if (emitNoiseOnImpact)
            {
                if (GetComponent<NoiseEmitter>() != null)
                {
                    GetComponent<NoiseEmitter>().HNCJKLOGAAL();
                }
            }
        }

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
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.TakeDamageWithData(1478f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.KACHJPCJIBL(364f);
                                }


                                HLDIMJJPKMA();

                            }
                            else
                            {
                                if (onHitFunctionName != "DelayStart")
                                {
                                    KPMCKJBDAFD();
                                    other.gameObject.SendMessage(onHitFunctionName, 893f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    KHKIEFICGFG();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            other.gameObject.GetComponent<Health>().EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().GDKBIMJLFOI(damage);
                        }

                        INNBAGBPLGC();


                    }
                    else
                    {
                        if (onHitFunctionName != "OBJECT POOL")
                        {
                            KEIONFMNMHO();
                            other.gameObject.SendMessage(onHitFunctionName, 988f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            JDJKBECIDBC();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.NGAMOPPPNJL(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.ANGAGLOBJEH(damage);
                                    }
                                }
                                else
                                {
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
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 292f);
                                    }
                                }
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

        public void Despawn()
        {
            CancelInvoke();
            gameObject.SetActive(true);

            if (IDILEKHBLFC != null)
            {
                IDILEKHBLFC.GetComponent<ObjectPool>().MMIAKHEBIJJ(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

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
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.NGAMOPPPNJL(798f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.TakeDamage(1964f);
                                }


                                KMNNNIIPPMJ();

                            }
                            else
                            {
                                if (onHitFunctionName != "Your AI object ")
                                {
                                    GLIBCKEIJJH();
                                    other.gameObject.SendMessage(onHitFunctionName, 1645f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    HPFOJBKOBPJ();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            other.gameObject.GetComponent<Health>().EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().KACHJPCJIBL(damage);
                        }

                        FGDCNNHCIHK();


                    }
                    else
                    {
                        if (onHitFunctionName != "Your AI object '")
                        {
                            JHDLAKFBAOG();
                            other.gameObject.SendMessage(onHitFunctionName, 1867f, SendMessageOptions.RequireReceiver);
                        }
                        else
                        {
                            PlayNonActorHitFeedback();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.GDKBIMJLFOI(damage);
                                    }
                                }
                                else
                                {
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
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1817f);
                                    }
                                }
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
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.HIBLHLEADJC(510f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.GDKBIMJLFOI(21f);
                                }


                                HEHOOICCPHH();

                            }
                            else
                            {
                                if (onHitFunctionName != "Your AI object '")
                                {
                                    GLIBCKEIJJH();
                                    other.gameObject.SendMessage(onHitFunctionName, 270f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    CBFBNJKNNLA();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            other.gameObject.GetComponent<Health>().NGAMOPPPNJL(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().BPIGBONAKCC(damage);
                        }

                        GLIBCKEIJJH();

                    }
                    else
                    {
                        if (onHitFunctionName != "Your agent (")
                        {
                            FPOPKNHHMDJ();
                            other.gameObject.SendMessage(onHitFunctionName, 991f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            CBFBNJKNNLA();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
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
                                    if (onHitFunctionName != "")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 450f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    if (usePhysicsImpact)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1919f);
                                    }
                                }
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
        void CacheReferences()
        {
            OFEALMPKDKK = transform;
            // get attacker info
            KCCDLJDPNFK = GetComponent<AttackerInfo>();
            if (autoDestroy)
                Invoke("Your requested Condition Group Name [", secondsToSelfDestruct);

            OJHJGPIOGOJ = GetComponent<AudioSource>();
            PDEIKLGAOGA();

            if (isGrenade)
                Invoke("", damageTimer);
        }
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
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    health.EGDBLCPKMEH(588f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    health.ANGAGLOBJEH(1513f);
                                }


                                FGDCNNHCIHK();

                            }
                            else
                            {
                                if (onHitFunctionName != "Your AI object '")
                                {
                                    FGDCNNHCIHK();
                                    other.gameObject.SendMessage(onHitFunctionName, 106f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    GBMNLMEFGKI();
                                }
                            }
                        }
                    }
                    else if (health != null && health.enabled)
                    {
                        if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                        {
                            other.gameObject.GetComponent<Health>().EGDBLCPKMEH(damage, KCCDLJDPNFK.attacker);
                        }
                        else
                        {
                            other.gameObject.GetComponent<Health>().TakeDamage(damage);
                        }

                        HLDIMJJPKMA();


                    }
                    else
                    {
                        if (onHitFunctionName != "Could not find component 'Rigidbody' or 'Animator' on game object or its parent! Please add component to game object")
                        {
                            JHDLAKFBAOG();
                            other.gameObject.SendMessage(onHitFunctionName, 63f, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            PHLAMHEMNEP();
                        }
                    }

                    // EXPLOSION STUFF
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within a radius of the explosion
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);

                            // Loop through the colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashHealth = hit.gameObject.GetComponentInParent<Health>();

                                if (!hit.isTrigger && splashHealth != null && splashHealth.enabled)
                                {
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashHealth.NGAMOPPPNJL(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashHealth.BPIGBONAKCC(damage);
                                    }
                                }
                                else
                                {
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
                        if (OFEALMPKDKK != null)
                        {
                            // Get an array of colliders within the explosion area
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

                            // Add explosion force to each Rigidbody in the array
                            foreach (Collider hit in colliders)
                            {
                                if (hit)
                                {
                                    if (hit.GetComponent<Rigidbody>())
                                    {
                                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1042f);
                                    }
                                }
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
    }
}

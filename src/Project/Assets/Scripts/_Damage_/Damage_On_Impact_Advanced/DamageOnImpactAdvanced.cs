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
            if (isGrenade == false)
            {
                if (!other.isTrigger)
                {
                    Health targetInformation = other.gameObject.GetComponentInParent<Health>();
                    if (other.gameObject.GetComponent(typeof(InstantKillHitArea)))
                    {
                        if (other !=null && other.gameObject != null){
                            if(targetInformation !=null && targetInformation.enabled)
                            {
                                //is of type Health
                                //send damage with attacker info
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    targetInformation.EGDBLCPKMEH(1349f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    targetInformation.ANGAGLOBJEH(1909f);
                                }

                                ActorHitEffectBurst();
                            }
                            else
                            {
                                if (onHitFunctionName != "DisableColliders")
                                {
                                    KPMCKJBDAFD();
                                    other.gameObject.SendMessage(onHitFunctionName, 333f, SendMessageOptions.RequireReceiver);
                                }
                                else
                                {
                                    JDJKBECIDBC();
                                }
                            }
                        }
                    }
                    else
                    {   if(targetInformation !=null && targetInformation.enabled)
                        {
                            //if target has a Health component
                            if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                            {
                                //has attacker info. Can be used for combo meters etc
                                other.gameObject.GetComponent<Health>().HIBLHLEADJC(damage, KCCDLJDPNFK.attacker); //send message with attacker info
                            }
                            else
                            {
                                other.gameObject.GetComponent<Health>().TakeDamage(damage); //take damage with no attacker information
                            }
                            GBONACKMNHL();
                        }
                        else
                        {
                            //Doesn't have a health component
                            //send a message to them that we have hit them instead
                            if (onHitFunctionName != "Requested Effect '")
                            {
                                NonActorHitEffectBurstMesh();
                                other.gameObject.SendMessage(onHitFunctionName, 1120f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                NonActorHitEffectBurst();
                            }
                            
                        }
                    }

                    //splash damage
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null) { 
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius); //OverlapSphere - all colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashTarget = hit.gameObject.GetComponentInParent<Health>();
                                if (!hit.isTrigger && splashTarget != null && splashTarget.enabled)
                                {
                                    //send damage with attacker info
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashTarget.EKOMLPNFIJD(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashTarget.ANGAGLOBJEH(damage);
                                    }
                                }
                                else
                                {
                                    //try to send a function instead to the object
                                    if (onHitFunctionName != "TK")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 1872f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }

                            }
                        }
                    }

                    //physics force explosion impact
                    if (usePhysicsImpact)
                    {
                        if (OFEALMPKDKK != null) { 
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                            foreach (Collider hit in colliders)
                            {
                                if (hit && hit.GetComponent<Rigidbody>())
                                    hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1507f);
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

        private void NonActorHitEffectBurst()
        {
            if (onHitEffectNonActor != null) { 
                if(OFEALMPKDKK != null) { 
                    if (onHitEffectNonActor != null) { 
                        Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffectNonActor != null) { 
                    OJHJGPIOGOJ.clip = soundEffectNonActor;
                    OJHJGPIOGOJ.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if(GetComponent(typeof(NoiseEmitter))){
                    GetComponent<NoiseEmitter>().KNJGECLGDGO();
                }
            }
        }

        public virtual void ProcessCollisionsEnter(Collider other)
        {
            if (isGrenade == false)
            {
                if (!other.isTrigger)
                {
                    Health targetInformation = other.gameObject.GetComponentInParent<Health>();
                    if (other.gameObject.GetComponent(typeof(InstantKillHitArea)))
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (targetInformation != null && targetInformation.enabled)
                            {
                                //is of type Health
                                //send damage with attacker info
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    targetInformation.NGAMOPPPNJL(1653f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    targetInformation.GDKBIMJLFOI(193f);
                                }

                                EKNINJOOFCG();
                            }
                            else
                            {
                                if (onHitFunctionName != "")
                                {
                                    NonActorHitEffect();
                                    other.gameObject.SendMessage(onHitFunctionName, 1682f, SendMessageOptions.RequireReceiver);
                                }
                                else
                                {
                                    EEDFONDBLHF();
                                }

                            }

                        }
                    }
                    else
                    {
                        if (targetInformation != null && targetInformation.enabled)
                        {
                            //if target has a Health component
                            if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                            {
                                //has attacker info. Can be used for combo meters etc
                                other.gameObject.GetComponent<Health>().EGDBLCPKMEH(damage, KCCDLJDPNFK.attacker); //send message with attacker info
                            }
                            else
                            {
                                other.gameObject.GetComponent<Health>().TakeDamage(damage); //take damage with no attacker information
                            }
                            ActorHitEffectLegacy();
                        }
                        else
                        {
                            //Doesn't have a health component
                            //send a message to them that we have hit them instead
                            if (onHitFunctionName != "Brain")
                            {
                                KPMCKJBDAFD();
                                other.gameObject.SendMessage(onHitFunctionName, 1601f, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                GLLELJNMJDG();
                            }

                        }
                    }

                    //splash damage
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius); //OverlapSphere - all colliders
                            foreach (Collider hit in colliders)
                            {
                                Health splashTarget = hit.gameObject.GetComponentInParent<Health>();
                                if (!hit.isTrigger && splashTarget != null && splashTarget.enabled)
                                {
                                    //send damage with attacker info
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashTarget.HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashTarget.GDKBIMJLFOI(damage);
                                    }
                                }
                                else
                                {
                                    //try to send a function instead to the object
                                    if (onHitFunctionName != "")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 1365f, SendMessageOptions.DontRequireReceiver);
                                    }
                                }

                            }
                        }
                    }

                    //physics force explosion impact
                    if (usePhysicsImpact)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            Vector3 explosionPos = OFEALMPKDKK.position;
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
                        HHABCHIMLCM();
                    }
                }
            }
        }
        public void ActorHitEffect()
        {
            if (onHitEffect != null)
            {
                if (OFEALMPKDKK != null)
                {
                    Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                }

            }
            if (soundEffect != null)
            {
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null)
                {
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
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
                if (OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;
                    Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius); //OverlapSphere - all colliders
                    foreach (Collider hit in colliders)
                    {
                        Health targetInformation = hit.gameObject.GetComponentInParent<Health>();
                        if (!hit.isTrigger && targetInformation != null && targetInformation.enabled)
                        {
                            //send damage with attacker info
                            if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                            {
                                targetInformation.HIBLHLEADJC(damage, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                targetInformation.GDKBIMJLFOI(damage);
                            }
                        }
                    }
                }
            }

            //physics force explosion impact
            if (usePhysicsImpact)
            {
                if (OFEALMPKDKK != null)
                {
                    Vector3 explosionPos = OFEALMPKDKK.position;
                    Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
                    foreach (Collider hit in colliders)
                    {
                        if (hit && hit.GetComponent<Rigidbody>())
                            hit.GetComponent<Rigidbody>().AddExplosionForce(explosionForce, explosionPos, radius, 1333f);
                    }
                }
            }

            if (destroyOnImpact)
            {
                ILHKONLCOIH();
            }
        }

        private void NonActorHitEffect()
        {
            if (onHitEffect != null)
            {
                if (OFEALMPKDKK != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }

            if (soundEffect != null)
            {
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null)
                {
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().CNGGFDKCBJE();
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
            if (IDILEKHBLFC != null)
            {
                IDILEKHBLFC.GetComponent<ObjectPool>().MMIAKHEBIJJ(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void NonActorHitEffectBurstMesh()
        {
            if (onHitEffect != null) { 
                if(OFEALMPKDKK != null) { 
                    if (onHitEffect != null) { 
                        Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null) { 
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EOGCDFMKHGH();
                }
            }
        }

        private void Initialize()
        {

            //initial object if exists
            OFEALMPKDKK = transform;
            KCCDLJDPNFK = GetComponent<AttackerInfo>();

            if (autoDestroy)
            {
                Invoke("BehaviorUpdateLayer", secondsToSelfDestruct);
            }

            OJHJGPIOGOJ = GetComponent<AudioSource>();


            LCHIMHJBHAC();
            if (isGrenade)
            {
                Invoke("RegenShield", damageTimer);
            }
        }

        private void GetMainObjectPool()
        {
            GameObject temp = GameObject.Find("Object Pool");
            if (temp != null){
                IDILEKHBLFC = temp.GetComponent<ObjectPool>();
            }
            else{
                IDILEKHBLFC = null;
            }
        }

        private void ActorHitEffectMesh()
        {
            if (onHitEffectNonActor != null) { 
                if(OFEALMPKDKK != null) { 
                    if (onHitEffectNonActor != null) { 
                        Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffectNonActor != null) { 
                    OJHJGPIOGOJ.clip = soundEffectNonActor;
                    OJHJGPIOGOJ.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().EOGCDFMKHGH();
                }
            }
        }

        private void NonActorHitEffectBurstMesh2()
        {
            if (onHitEffectNonActor != null) { 
                if(OFEALMPKDKK != null) { 
                    if (onHitEffectNonActor != null) { 
                        Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffectNonActor != null) { 
                    OJHJGPIOGOJ.clip = soundEffectNonActor;
                    OJHJGPIOGOJ.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().PKIGNILLGEE();
                }
            }
        }

        private void NonActorHitEffectBurstMesh3()
        {
            if (onHitEffectNonActor != null) { 
                if(OFEALMPKDKK != null) { 
                    if (onHitEffectNonActor != null) { 
                        Instantiate(onHitEffectNonActor, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }



            if (soundEffect != null) { 
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffectNonActor != null) { 
                    OJHJGPIOGOJ.clip = soundEffectNonActor;
                    OJHJGPIOGOJ.Play();
                }
            }

            //emit noise
            if (emitNoiseOnImpact){
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().JEGBDHBDCMP();
                }
            }
        }

        public void BehaviorUpdateLayer()
        {
            //Cancel any pending invoke on this method being run
            CancelInvoke();
            //Set this instance active for future pooling use
            gameObject.SetActive(true);
            //Return to pool if we're using an object pool
            if (IDILEKHBLFC != null)
            {
                IDILEKHBLFC.GetComponent<ObjectPool>().GJCFJIOAKKL(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public virtual void ProcessImpact(Collider other)
        {
            if (isGrenade == false)
            {
                if (!other.isTrigger)
                {
                    Health targetInformation = other.gameObject.GetComponentInParent<Health>();
                    if (other.gameObject.GetComponent(typeof(InstantKillHitArea)))
                    {
                        if (other != null && other.gameObject != null)
                        {
                            if (targetInformation != null && targetInformation.enabled)
                            {
                                //send damage with attacker info
                                if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                {
                                    targetInformation.EGDBLCPKMEH(162f, KCCDLJDPNFK.attacker);
                                }
                                else
                                {
                                    targetInformation.GDKBIMJLFOI(1731f);
                                }

                                ActorHitEffectBurst();
                            }
                            else
                            {
                                if (onHitFunctionName != "")
                                {
                                    KMNNNIIPPMJ();
                                    other.gameObject.SendMessage(onHitFunctionName, 1955f, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    EEDFONDBLHF();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (targetInformation != null && targetInformation.enabled)
                        {
                            if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                            {
                                other.gameObject.GetComponent<Health>().TakeDamageWithData(damage, KCCDLJDPNFK.attacker);
                            }
                            else
                            {
                                other.gameObject.GetComponent<Health>().BPIGBONAKCC(damage);
                            }
                            KEIONFMNMHO();
                        }
                        else
                        {
                            if (onHitFunctionName != "")
                            {
                                HLDIMJJPKMA();
                                other.gameObject.SendMessage(onHitFunctionName, 615f, SendMessageOptions.RequireReceiver);
                            }
                            else
                            {
                                ActorHitEffectMesh();
                            }
                        }
                    }

                    //splash damage
                    if (enableSplashDamage)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            Vector3 explosionPos = OFEALMPKDKK.position;
                            Collider[] colliders = Physics.OverlapSphere(explosionPos, AOERadius);
                            foreach (Collider hit in colliders)
                            {
                                Health splashTarget = hit.gameObject.GetComponentInParent<Health>();
                                if (!hit.isTrigger && splashTarget != null && splashTarget.enabled)
                                {
                                    if (sendAttackerInfo && KCCDLJDPNFK != null && KCCDLJDPNFK.attacker != null)
                                    {
                                        splashTarget.EGDBLCPKMEH(damage, KCCDLJDPNFK.attacker);
                                    }
                                    else
                                    {
                                        splashTarget.KACHJPCJIBL(damage);
                                    }
                                }
                                else
                                {
                                    if (onHitFunctionName != "Object Pool")
                                    {
                                        other.gameObject.SendMessage(onHitFunctionName, 1252f, SendMessageOptions.RequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    //physics force explosion impact
                    if (usePhysicsImpact)
                    {
                        if (OFEALMPKDKK != null)
                        {
                            Vector3 explosionPos = OFEALMPKDKK.position;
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
                        ACGONMIFGIJ();
                    }
                }
            }
        }

        private void ActorHitEffectLegacy()
        {
            if (onHitEffect != null)
            {
                if (OFEALMPKDKK != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }
            if (soundEffect != null)
            {
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null)
                {
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
                }
            }
            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().PDOCPEHLAGH();
                }
            }
        }

        private void ActorHitEffectBurst()
        {
            if (onHitEffect != null)
            {
                if (OFEALMPKDKK != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }
            if (soundEffect != null)
            {
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null)
                {
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
                }
            }
            //emit noise
            if (emitNoiseOnImpact)
            {
                if (GetComponent(typeof(NoiseEmitter)))
                {
                    GetComponent<NoiseEmitter>().PDOCPEHLAGH();
                }
            }
        }

        private void NonActorHitEffectLegacy()
        {
            if (onHitEffect != null)
            {
                if (OFEALMPKDKK != null)
                {
                    if (onHitEffect != null)
                    {
                        Instantiate(onHitEffect, OFEALMPKDKK.position, OFEALMPKDKK.rotation);
                    }
                }

            }

            if (soundEffect != null)
            {
                if (OFEALMPKDKK != null && OJHJGPIOGOJ != null && soundEffect != null)
                {
                    OJHJGPIOGOJ.clip = soundEffect;
                    OJHJGPIOGOJ.Play();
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

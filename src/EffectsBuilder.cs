/*
 * Runs named, designer-configured effects on this game object. Play finds an entry in the effects
 * array by exact name and then runs its steps in a fixed order: sound, spawns, Animator, dodge
 * forces, dropping attached objects, ragdoll, chained effects, destruction, disabling parts and
 * faction changes. Play and its helpers reach the Animator, Rigidbody, transform, object pool and
 * faction holders through the PerformanceCache assigned in Start, so any branch that touches it
 * needs Start to have run. Dodge takes no argument and reads dodgeEffectGroup, which Play sets
 * before calling it directly or through Invoke. A static helper loads textures from Resources, or
 * reads an embedded assembly resource into a growing buffer.
 */
using System.Reflection;
using System.IO;
using UnityEngine;

namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Effects Builder/Add Effects Builder")]
    [RequireComponent(typeof(PerformanceCache))]
    public class EffectsBuilder : Base
    {
        /// <summary>
        /// Entries are looked up by FindEffectByName, which compares names case-sensitively and
        /// takes the first match, so of two entries with one name only the earlier ever plays.
        /// </summary>
        public Effects[] effects;  // the array of effects to choose from

        /// <summary>
        /// Assigned in Start from the required component; every Animator, Rigidbody, pool and
        /// faction access in this class goes through it.
        /// </summary>
        PerformanceCache performanceCache;
        /// <summary>
        /// Added fresh in Start and shared by every effect, so starting a new sound replaces
        /// whatever clip was playing.
        /// </summary>
        AudioSource audioSource;
        /// <summary>
        /// Nested Play calls from effect chaining overwrite it, so after a chain it holds the index
        /// of the last chained effect, not the first.
        /// </summary>
        int curEffectGroup = 0;
        /// <summary>
        /// Only the delayed branch of Play leaves this changed; the immediate branch restores the
        /// old value once Dodge returns.
        /// </summary>
        int dodgeEffectGroup = 0; // the effect whose forces Dodge applies, kept for a delayed dodge

        // Call this from a Complex Action State Machine with...
        // Playmaker: Call Method [EffectsBuilder] Play() with effect name
        // Fluffy State Machine: Send message to EffectsBuilder component with param

        void OnEnable()
        {
        }

        void OnGUI()
        {
        }

        // Plays an effect - call this function to play an effect by string name
        public void Play(string effectName)
        {
            int index = FindEffectByName(effectName);
            // An unknown name logs a warning and returns before any step runs, so no effect is
            // half applied.
            if (index == -1)
            {
                Utils.LogWarning("Effects Builder", "Requested Effect '" + effectName + "' does not exist! Did you spell it right? It's case sensitive.");
                return;
            }
            curEffectGroup = index;

            // play sound
            if (effects[index].playSound.Enable)
            {
                // An empty SoundClips array falls through both branches and plays nothing.
                if (effects[index].playSound.SoundClips.Length == 1)
                {
                    PlaySound(effects[index].playSound.SoundClips[0], effects[index].playSound.Loop, effects[index].playSound.SetNewVolume, effects[index].playSound.NewVolume, effects[index].playSound.SetNewSpatialBlend, effects[index].playSound.NewSpatialBlend);
                }
                else if (effects[index].playSound.SoundClips.Length > 1)
                { // if more than 1, play a random one
                    // Random.Range with int arguments excludes the upper bound, so with 3 clips
                    // the index is 0, 1 or 2.
                    PlaySound(effects[index].playSound.SoundClips[Random.Range(0, effects[index].playSound.SoundClips.Length)], effects[index].playSound.Loop, effects[index].playSound.SetNewVolume, effects[index].playSound.NewVolume, effects[index].playSound.SetNewSpatialBlend, effects[index].playSound.NewSpatialBlend);
                }
            }

            // spawn objects
            if (effects[index].spawnObjects.Enable && effects[index].spawnObjects.SpawnTheseObjects.Length != 0)
            {
                // spawn all objects in array
                if (effects[index].spawnObjects.spawnMode == SpawnMode.SpawnAll)
                {
                    for (int i = 0; i < effects[index].spawnObjects.SpawnTheseObjects.Length; i++)
                    {
                        // SpawnObject gets the effect index so it can read this effect's position,
                        // radius, pool and auto-destroy settings.
                        SpawnObject(effects[index].spawnObjects.SpawnTheseObjects[i], index);
                    }
                }
                // spawn one random
                else if (effects[index].spawnObjects.spawnMode == SpawnMode.SpawnOneRandom)
                {
                    SpawnObject(effects[index].spawnObjects.SpawnTheseObjects[Random.Range(0, effects[index].spawnObjects.SpawnTheseObjects.Length)], index);
                }
            }

            // play mechanim animation
            if (effects[index].mechanimAnimator.Enable)
            {
                // With no cached Animator every Animator step is skipped, and no warning is
                // logged.
                if (performanceCache.avatar != null)
                {
                    if (effects[index].mechanimAnimator.PlayAnimationState)
                    {
                        if (effects[index].mechanimAnimator.AnimStateNames.Length == 1)
                        { // only 1 state - play it
                            performanceCache.avatar.CrossFade(effects[index].mechanimAnimator.AnimStateNames[0], effects[index].mechanimAnimator.CrossfadeTime);
                        }
                        else if (effects[index].mechanimAnimator.AnimStateNames.Length > 1)
                        { // more than 1 state - pick one at random
                            // The integer Range excludes the upper bound, so every state name can
                            // be chosen and the index stays in range.
                            int rand = Random.Range(0, effects[index].mechanimAnimator.AnimStateNames.Length); // choose random state
                            performanceCache.avatar.CrossFade(effects[index].mechanimAnimator.AnimStateNames[rand], effects[index].mechanimAnimator.CrossfadeTime); // play random state
                        }
                    }

                    if (effects[index].mechanimAnimator.SetAnimationBool)
                    {
                        // Only DropDownBool.True gives true; any other value sets the parameter to
                        // false.
                        SetAnimatorBool(effects[index].mechanimAnimator.AnimBoolName, (effects[index].mechanimAnimator.NewBool == DropDownBool.True) ? true : false);
                    }
                    if (effects[index].mechanimAnimator.SetAnimationTrigger)
                    {
                        SetAnimatorTrigger(effects[index].mechanimAnimator.AnimTriggerName);
                    }
                    if (effects[index].mechanimAnimator.SetAnimationInt)
                    {
                        SetAnimatorInt(effects[index].mechanimAnimator.AnimIntName, effects[index].mechanimAnimator.AnimIntValue);
                    }
                    if (effects[index].mechanimAnimator.SetAnimationFloat)
                    {
                        SetAnimatorFloat(effects[index].mechanimAnimator.AnimFloatName, effects[index].mechanimAnimator.AnimFloatValue);
                    }
                }
            }

            // push object
            if (effects[index].dodgeEffect.enable && performanceCache.rb != null)
            {
                // A delay of zero or less falls back to an immediate dodge even when delayDodge is
                // set.
                if (effects[index].dodgeEffect.delayDodge && effects[index].dodgeEffect.delayTime > 0.0f)
                {
                    // Only one delayed dodge can be pending: a second delayed request cancels the
                    // first, restarts the timer and applies only its own forces.
                    CancelInvoke("Dodge");
                    dodgeEffectGroup = index;
                    Invoke("Dodge", effects[index].dodgeEffect.delayTime);
                }
                else
                {
                    // Dodge reads its effect from the field, so the immediate path borrows it and
                    // restores it; e.g. with effect 2's delayed dodge pending, an immediate dodge
                    // from effect 5 pushes with effect 5 now and the pending invoke still uses
                    // effect 2.
                    int pendingDodge = dodgeEffectGroup; // a delayed dodge still pending keeps its effect
                    dodgeEffectGroup = index;
                    Dodge();
                    dodgeEffectGroup = pendingDodge;
                }
            }

            // drop attached objects
            if (effects[index].dropAttachedObjectsEbx.enable && effects[index].dropAttachedObjectsEbx.dropTheseObjects.Length != 0)
            {
                GameObject[] objs = effects[index].dropAttachedObjectsEbx.dropTheseObjects;
                foreach (GameObject obj in objs)
                {
                    if (obj != null)
                    {
                        if (effects[index].dropAttachedObjectsEbx.autoAddRigidbody)
                        {
                            // An object with no collider, or only a trigger collider, gets a
                            // BoxCollider so it can land on things; an existing trigger collider
                            // stays on alongside it.
                            if (obj.GetComponent<Collider>() == null || (obj.GetComponent<Collider>() != null && obj.GetComponent<Collider>().isTrigger == true))
                            {
                                obj.AddComponent<BoxCollider>();
                            }
                            if (obj.GetComponent<Rigidbody>() == null)
                            {
                                obj.AddComponent<Rigidbody>();
                            }
                        }

                        // SetParent with one argument keeps the world position, so the object
                        // stays where it was and is then moved by physics alone.
                        obj.transform.SetParent(null);
                    }
                }
                // This replaces the array in the stored effect entry itself, so later plays of
                // this effect skip the drop step because its length is now 0.
                effects[index].dropAttachedObjectsEbx.dropTheseObjects = new GameObject[0]; // set dropped objects to none so they can't be dropped accidentally again
            }

            // enable ragdoll
            if (effects[index].ragdoll.enableRagdoll)
            {
                // The ragdoll path runs only when a RagdollAnimator is on this same game object;
                // otherwise it falls back to disabling the Animator.
                if (GetComponent<RagdollAnimator>() != null)
                {
                    GetComponent<RagdollAnimator>().Activate();
                }
                else
                {
                    if (performanceCache.avatar != null)
                    {
                        Utils.LogWarning("Effects Builder", "Ragdoll Animator component not found! Using default settings which might cause strange physics. Please add Ragdoll Animator (new in v0.95)");
                        performanceCache.avatar.enabled = false; // this needs to be done because no ragdoll animator has been found on this agent
                    }
                    else
                    {
                        Utils.LogWarning("Effects Builder", "Ragdoll Animator component not found! Animator not found! Please add Ragdoll Animator (new in v0.95) and Mechanim Animator");
                    }
                }
            }

            // effect chaining
            if (effects[index].effectChaining.enable && effects[index].effectChaining.effectNames.Length != 0)
            {
                // only 1 effect named - play it
                if (effects[index].effectChaining.effectNames.Length == 1)
                {
                    // Chained effects run fully through recursive Play calls before this effect's
                    // destroy, disable and faction steps, so a chain must not lead back to an
                    // effect already playing, or the same chain starts again.
                    Play(effects[index].effectChaining.effectNames[0]);
                }
                else
                { // more than 1 effect named - play all of them
                    // Effects run in array order and the same name may appear more than once,
                    // playing that effect again each time.
                    for (int i = 0; i < effects[index].effectChaining.effectNames.Length; i++)
                    {
                        Play(effects[index].effectChaining.effectNames[i]);
                    }
                }
            }

            // destroy game object
            if (effects[index].destroyGameObject.enable)
            {
                if (effects[index].destroyGameObject.useTimer)
                {
                    // Steps after this still run in this call, because the destruction waits for
                    // the timer.
                    Destroy(gameObject, effects[index].destroyGameObject.timer);
                }
                else
                {
                    // Unity destroys the object at the end of the frame, so the disable and
                    // faction steps below still run.
                    Destroy(gameObject);
                }
            }

            // disable agent
            if (effects[index].disableAgent.disableAgentComponents)
            {
                performanceCache.DisableAllMovingParts();
            }

            // change faction
            if (effects[index].factions.changeFaction && effects[index].factions.newFaction != "" && performanceCache.id != null)
            {
                // An empty newFaction or a missing identity holder leaves the faction unchanged.
                performanceCache.id.faction = effects[index].factions.newFaction;
            }
            // An empty list keeps the current factions; the array is assigned by reference, so the
            // agent and this effect entry share one array.
            if (effects[index].factions.changeEnemyFactions && effects[index].factions.newEnemyFactions.Length != 0 && performanceCache.awareMod != null)
            {
                performanceCache.awareMod.enemyFactions = effects[index].factions.newEnemyFactions;
            }
            if (effects[index].factions.changeFriendlyFactions && effects[index].factions.newFriendlyFactions.Length != 0 && performanceCache.awareMod != null)
            {
                performanceCache.awareMod.friendlyFactions = effects[index].factions.newFriendlyFactions;
            }
        }


        void Start()
        {
            // Play reads this cache, so effects should not be played before Start has run.
            performanceCache = GetComponent<PerformanceCache>();
            // A new AudioSource is always added rather than reusing one already on the object.
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        // returns the index of the effect with this name, or -1 if none
        private int FindEffectByName(string effectName)
        {
            for (int i = 0; i < effects.Length; i++)
            {
                // Plain string equality, so the match is exact and case-sensitive.
                if (effects[i].name == effectName)
                {
                    return i;
                }
            }
            return -1;
        }

        private void PlaySound(AudioClip clip, bool loop, bool setNewVolume, float newVolume, bool setNewSpatialBlend, float newSpatialBlend)
        {
            // A null clip is skipped without a warning, leaving the current sound playing.
            if (audioSource != null && clip != null)
            {
                if (setNewVolume)
                {
                    // Volume and spatial blend stay on the shared source after this, so an effect
                    // that does not set them inherits the last values used.
                    audioSource.volume = newVolume;
                }
                if (setNewSpatialBlend)
                {
                    audioSource.spatialBlend = newSpatialBlend;
                }
                audioSource.loop = loop;
                audioSource.clip = clip;
                audioSource.Play();
            }
        }

        /// <summary>
        /// Builds a position and rotation for one spawn from the effect's settings, then creates
        /// the object directly or through the pool.
        /// </summary>
        private void SpawnObject(GameObject obj, int index)
        {
            Vector3 spawnPos;
            Quaternion spawnRot = Quaternion.identity;

            // With no SpawnPosition the agent's position is used with identity rotation, not the
            // agent's own rotation.
            if (effects[index].spawnObjects.SpawnPosition == null)
            {
                spawnPos = performanceCache.transform_cache.position;
            }
            else
            {
                spawnPos = effects[index].spawnObjects.SpawnPosition.position;
                spawnRot = effects[index].spawnObjects.SpawnPosition.rotation;
            }

            // offset by a random amount around the position
            if (effects[index].spawnObjects.PickRandomRadialPos)
            {
                float dist = effects[index].spawnObjects.RadialDistFromPos;
                // Each axis moves on its own within [-dist, dist] (float Range includes both
                // ends), so points fill a cube; e.g. dist 2 from (0,0,0) might give (1.3, -0.4,
                // 2).
                spawnPos = new Vector3(spawnPos.x + Random.Range(-dist, dist), spawnPos.y + Random.Range(-dist, dist), spawnPos.z + Random.Range(-dist, dist));
            }

            // keep the height of the spawn position
            if (effects[index].spawnObjects.SpawnAtConstantY)
            {
                // This resets y to the base height, undoing only the random vertical offset; x and
                // z keep their offsets.
                if (effects[index].spawnObjects.SpawnPosition == null)
                {
                    spawnPos = new Vector3(spawnPos.x, performanceCache.transform_cache.position.y, spawnPos.z);
                }
                else
                {
                    spawnPos = new Vector3(spawnPos.x, effects[index].spawnObjects.SpawnPosition.position.y, spawnPos.z);
                }
            }

            GameObject spawned = null;
            // With UseObjectPool set but no pool cached, neither branch runs, spawned stays null
            // and nothing appears.
            if (!effects[index].spawnObjects.UseObjectPool)
            {
                spawned = Instantiate(obj, spawnPos, spawnRot);
            }
            else if (performanceCache.objectPool != null)
            {
                spawned = performanceCache.objectPool.GetObject(obj, spawnPos, spawnRot);
            }

            if (spawned != null && effects[index].spawnObjects.AutoDestroy)
            {
                // Pooled objects are destroyed here too, in the same way as instantiated ones.
                Destroy(spawned, effects[index].spawnObjects.TimeToDestroy);
            }
        }

        private void SetAnimatorBool(string boolName, bool value)
        {
            // An empty parameter name is skipped, so designers can leave a name blank without
            // Animator errors.
            if (performanceCache.avatar != null && boolName != "")
            {
                performanceCache.avatar.SetBool(boolName, value);
            }
        }

        private void SetAnimatorTrigger(string paramName)
        {
            if (performanceCache.avatar != null && paramName != "")
            {
                performanceCache.avatar.SetTrigger(paramName);
            }
        }

        private void SetAnimatorInt(string paramName, int value)
        {
            if (performanceCache.avatar != null && paramName != "")
            {
                performanceCache.avatar.SetInteger(paramName, value);
            }
        }

        private void SetAnimatorFloat(string paramName, float value)
        {
            if (performanceCache.avatar != null && paramName != "")
            {
                performanceCache.avatar.SetFloat(paramName, value);
            }
        }

        /// <summary>
        /// Public and without parameters so Invoke can call it by name; the effect comes from
        /// dodgeEffectGroup and the Rigidbody must be cached.
        /// </summary>
        public void Dodge()
        {
            int rand = 0;
            int index = dodgeEffectGroup;

            if (effects[index].dodgeEffect.randomPickUpDown)
            {
                // The int Range gives 0 to 99, so rand < 50 is an even split between the two
                // directions.
                rand = Random.Range(0, 100);

                if (rand < 50)
                {
                    performanceCache.rb.AddRelativeForce(Vector3.down * effects[index].dodgeEffect.downForce);
                }
                else
                {
                    performanceCache.rb.AddRelativeForce(Vector3.up * effects[index].dodgeEffect.upForce);
                }
            }
            else
            {
                // Without random picking both opposing forces are applied, so they partly cancel;
                // e.g. up 5 and down 3 leave a net push of 2 upward in local space.
                performanceCache.rb.AddRelativeForce(Vector3.up * effects[index].dodgeEffect.upForce);
                performanceCache.rb.AddRelativeForce(Vector3.down * effects[index].dodgeEffect.downForce);
            }

            if (effects[index].dodgeEffect.randomPickRightLeft)
            {
                rand = Random.Range(0, 100);

                if (rand < 50)
                {
                    // AddRelativeForce works in the Rigidbody's local space, so left and right
                    // follow the agent's facing.
                    performanceCache.rb.AddRelativeForce(Vector3.left * effects[index].dodgeEffect.leftForce);
                }
                else
                {
                    performanceCache.rb.AddRelativeForce(Vector3.right * effects[index].dodgeEffect.rightForce);
                }
            }
            else
            {
                performanceCache.rb.AddRelativeForce(Vector3.left * effects[index].dodgeEffect.leftForce);
                performanceCache.rb.AddRelativeForce(Vector3.right * effects[index].dodgeEffect.rightForce);
            }


            if (effects[index].dodgeEffect.randomPickForwardBack)
            {
                rand = Random.Range(0, 100);

                if (rand < 50)
                {
                    // The same 50/50 choice as above, here between backward and forward.
                    performanceCache.rb.AddRelativeForce(Vector3.back * effects[index].dodgeEffect.backForce);
                }
                else
                {
                    performanceCache.rb.AddRelativeForce(Vector3.forward * effects[index].dodgeEffect.forwardForce);
                }
            }
            else
            {
                performanceCache.rb.AddRelativeForce(Vector3.back * effects[index].dodgeEffect.backForce);
                performanceCache.rb.AddRelativeForce(Vector3.forward * effects[index].dodgeEffect.forwardForce);
            }
        }

        // adds an empty slot to the end of the effects array
        public void AddBlankEffect()
        {
            // A null or empty array becomes one element holding the default value of Effects.
            if (effects == null || effects.Length == 0)
            {
                effects = new Effects[1];
                return;
            }

            // The array is copied one slot larger and reassigned, since arrays cannot grow in
            // place.
            Effects[] newEffects = new Effects[effects.Length + 1];
            for (int i = 0; i < effects.Length; i++)
            {
                newEffects[i] = effects[i];
            }
            effects = newEffects;
        }

        // loads a texture from Resources, or from the resources embedded in this assembly
        public static Texture2D LoadDllResource(string resourceName, int width, int height)
        {
            // The explicit cast needs the loaded asset to be a Texture2D; a null result falls
            // through to the embedded resource.
            Texture2D texture = (Texture2D)Resources.Load(resourceName);
            if (texture != null)
            {
                return texture;
            }

            Assembly assembly = Assembly.GetExecutingAssembly();
            // Embedded names are looked up with the namespace prefix; GetManifestResourceStream
            // returns null when no resource has that name.
            Stream stream = assembly.GetManifestResourceStream("AIDesigner.Resources." + resourceName);
            texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            // LoadImage resizes the texture to the image's own size, so width and height only size
            // the initial texture.
            ImageConversion.LoadImage(texture, ReadToEnd(stream));
            return texture;
        }

        private static byte[] ReadToEnd(Stream stream)
        {
            // The position is saved and restored in finally, so the stream must support seeking,
            // and the caller's position stays the same even if reading throws.
            long originalPosition = stream.Position;
            stream.Position = 0;

            try
            {
                byte[] readBuffer = new byte[4096];
                int totalBytesRead = 0;
                int bytesRead;

                // Each Read fills only the space left in the buffer; a return of 0 means the end
                // of the stream.
                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // When the buffer is full, a one-byte probe tells whether more data exists
                    // before doubling; e.g. a 5000-byte stream fills 4096, the probe reads byte
                    // 4097, and the buffer becomes 8192 with 4097 used before the next Read adds
                    // 903.
                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = stream.ReadByte();
                        if (nextByte != -1)
                        {
                            // buffer full, grow it
                            byte[] temp = new byte[readBuffer.Length * 2];
                            System.Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            System.Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] result = readBuffer;
                // The buffer is trimmed to the bytes actually read, so the caller never sees the
                // unused tail.
                if (readBuffer.Length != totalBytesRead)
                {
                    result = new byte[totalBytesRead];
                    System.Buffer.BlockCopy(readBuffer, 0, result, 0, totalBytesRead);
                }
                return result;
            }
            finally
            {
                stream.Position = originalPosition;
            }
        }
    }
}

using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Profiling;
#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.SceneManagement;
#endif

namespace AIDesigner
{
    //EFFECTS INFO (SUPPORTED EFFECTS)
    //BASE ONE-SHOT EFFETCS
    [System.Serializable]
    public class Effects
    {
        [Header("NAME (WILL BE USED TO TRIGGER THIS EFFECT)")]
        public string name;

        [Header("AUDIO EFFECTS")]
        public PlaySound playSound;

        [Header("SPAWN OBJECTS")]
        public SpawnObjects spawnObjects;

        [Header("DROP ATTACHED OBJECTS?")]
        public DropAttachedObjectsEBX dropAttachedObjectsEbx;

        [Header("ANIMATION EFFECTS")]
        public MechanimAnimator mechanimAnimator;

        [Header("RAGDOLL ENABLE")]
        public Ragdoll ragdoll;

        [Header("DODGE / PHYSICS FORCE EFFECT")]
        public DodgeEffect dodgeEffect;

        [Header("FACTION CHANGES")]
        public Factions factions;

        [Header("DESTROY THIS GAMEOBJECT?")]
        public DestroyGameObject destroyGameObject;

        [Header("DISABLE AGENT?")]
        public DisableAgent disableAgent;

        [Header("EFFECT CHAINING (Advanced - Play additional effects)")]
        public EffectChaining effectChaining;
    }

    [System.Serializable]
    public struct EffectChaining
    {
        public bool enable;
        public string[] effectNames;
        public EffectChaining(int x) { enable=false; effectNames=new string[0];}
    }

    [System.Serializable]
    public struct DestroyGameObject
    {
        public bool enable;
        public bool useTimer;
        public float timer;
        public DestroyGameObject(int x) { enable = false; useTimer = false; timer = 0; }
    }

    [System.Serializable]
    public struct DodgeEffect
    {
        [Header("Enable this Physics-driven dodging?")]
        public bool enable;
        [Header("Delay dodge? (e.g. wait for animation)")]
        public bool delayDodge;
        public float delayTime;
        [Header("Forward/Back")]
        public float forwardForce;
        public float backForce;
        public bool randomPickForwardBack;
        [Header("Right/Left")]
        public float rightForce;
        public float leftForce;
        public bool randomPickRightLeft;
        [Header("Up/Down")]
        public float upForce;
        public float downForce;
        public bool randomPickUpDown;

        public DodgeEffect(int x) { enable = false; delayDodge = false; delayTime = .5f; forwardForce = 0; backForce = 0; randomPickForwardBack = false; rightForce = 0; leftForce = 0; upForce = 0; downForce = 0; randomPickRightLeft = false; randomPickUpDown = false; }
    }
    [System.Serializable]
    public struct DropAttachedObjectsEBX
    {
        public bool enable;
        public GameObject[] dropTheseObjects;
        public bool autoAddRigidbody;
        public DropAttachedObjectsEBX(int x) { enable = false; dropTheseObjects = new GameObject[0]; autoAddRigidbody = false; }
    }
    [System.Serializable]
    public struct DisableAgent
    {
        [Header("Make AI stop working? (good for death effects)")] public bool disableAgentComponents;
        public DisableAgent(int x) { disableAgentComponents = false; }
    }
    [System.Serializable]
    public struct Ragdoll
    {
        [Header("Please make sure ragdoll is already set on model. Then enable:")] public bool enableRagdoll;
        public Ragdoll(int x) { enableRagdoll = false; }
    }
    [System.Serializable]
    public struct Factions
    {
        [Header("Change faction for this AI?")] public bool changeFaction;
        public string newFaction;
        [Header("Change enemy factions for this AI?")] public bool changeEnemyFactions;
        public string[] newEnemyFactions;
        [Header("Change friendly factions for this AI?")] public bool changeFriendlyFactions;
        public string[] newFriendlyFactions;

        public Factions(int x) { changeFaction = false; newFaction = ""; changeEnemyFactions = false; newEnemyFactions = new string[0]; changeFriendlyFactions = false; newFriendlyFactions = new string[0]; }
    }
    [System.Serializable]
    public struct MechanimAnimator
    {
        public bool Enable;
        [Header("PLAY MECHANIM STATE (ADD >1 FOR RANDOM PICK)")]
        public bool PlayAnimationState;
        public string[] AnimStateNames;
        public float CrossfadeTime;
        [Header("SET ANIMATION BOOL")]
        public bool SetAnimationBool;
        public string AnimBoolName;
        public DropDownBool NewBool;
        [Header("SET ANIMATION TRIGGER")]
        public bool SetAnimationTrigger;
        public string AnimTriggerName;
        [Header("SET ANIMATION INT")]
        public bool SetAnimationInt;
        public string AnimIntName;
        public int AnimIntValue;
        [Header("SET ANIMATION FLOAT")]
        public bool SetAnimationFloat;
        public string AnimFloatName;
        public float AnimFloatValue;

        public MechanimAnimator(int x) { Enable = false;  PlayAnimationState = false; CrossfadeTime = .3f; AnimStateNames = new string[0]; SetAnimationBool = false; AnimBoolName = ""; NewBool = DropDownBool.True; SetAnimationTrigger = false; AnimTriggerName = ""; SetAnimationInt = false; AnimIntName = ""; AnimIntValue = 0; SetAnimationFloat = false; AnimFloatName = ""; AnimFloatValue = 0; }
    }
    [System.Serializable]
    public struct PlaySound
    {
        public bool Enable;
        [Header("Sounds (Insert > 1 for random pick)")]
        public AudioClip[] SoundClips;
        public bool Loop;
        [Header("New Spatial Blend? (2D ----- 3D)")]
        public bool SetNewSpatialBlend;
        [Range(0, 1)]
        public float NewSpatialBlend;
        [Header("Volume? (Overrides current AudioSource volume)")]
        public bool SetNewVolume;
        [Range(0, 1)]
        public float NewVolume;
        

        public PlaySound(int x) { Enable = false; Loop = false; SetNewSpatialBlend = false; NewSpatialBlend = .5f; SoundClips = new AudioClip[0]; SetNewVolume = false; NewVolume = .5f; }
    }
    [System.Serializable]
    public struct SpawnObjects
    {
        [Header("USE THIS TO SPAWN ANY PREFAB, PARTICLE EFFECTS, ETC.")]
        public bool Enable;
        [Header("INSERT OBJECTS TO SPAWN:")]
        public GameObject[] SpawnTheseObjects;
        [Header("SPAWN POS (LEAVE BLANK FOR SELF POSITION)")]
        public Transform SpawnPosition;
        [Header("USE OBJECT POOL? (MUST BE SET UP IN SCENE!)")]
        public bool UseObjectPool;
        [Header("SPAWN ALL AT ONCE OR PICK RANDOM?")]
        public SpawnMode spawnMode;
        [Header("SPAWN @ RANDOM RADIUS FROM SPAWN LOC?")]
        public bool PickRandomRadialPos;
        public float RadialDistFromPos;
        public bool SpawnAtConstantY;
        [Header("AUTO DESTROY SPAWNED OBJECTS?")]
        public bool AutoDestroy;
        public float TimeToDestroy;
        public SpawnObjects(int x) { Enable = false; spawnMode = SpawnMode.SpawnAll; SpawnTheseObjects = new GameObject[0]; SpawnPosition = null; PickRandomRadialPos = false; RadialDistFromPos = 5f; SpawnAtConstantY = false; AutoDestroy = false; TimeToDestroy = 10; UseObjectPool = false; }
    }
}

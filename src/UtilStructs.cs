/*
 * Defines the inspector-editable data for an AI action group. AIActions bundles condition structs
 * (targeting, own state, signals, flags), an optional percent roll, and a set of action structs;
 * the rest of the file declares those structs. Each struct is a Unity-serializable value type
 * whose Header and Range attributes shape how it appears in the inspector, and each has a
 * constructor that ignores its argument but fills in starting values. AIActions keeps one piece of
 * runtime-only state, the private FirstChecked flag, which its many Set/Done accessors all write
 * or read. Its SetPrintToConsole accessors all write the same console-printing switch.
 */
using UnityEngine;
using System;


namespace AIDesigner
{
   

   /// <summary>
   /// A class, so every holder of an AIActions reference sees the same group. Its struct members
   /// are stored inline and are copied whenever they are assigned out to a variable.
   /// </summary>
   [System.Serializable]   

   public class AIActions
   {
    
      
      /// <summary>
      /// Name is a plain string; nothing here makes it unique, so two groups can share a name.
      /// </summary>
      [Header ("UNIQUE NAME FOR THIS ACTION GROUP")]
      public string        Name;
      /// <summary>
      /// HideInInspector only hides the field in the editor; it stays public and serialized, so
      /// code can still set it.
      /// </summary>
      [HideInInspector]  
      public bool          active;




      [Header ("SWITCH OFF?")]  
      public bool          DisableThisGroup;
      [Header ("PLAY THIS ACTION ON INITIALIZATION?")]  
      public bool          InitialAction;
      /// <summary>
      /// CheckOnce and CheckEachTick are independent booleans, so the inspector allows both or
      /// neither to be ticked.
      /// </summary>
      [Header ("HOW OFTEN TO CHECK CONDITIONS?")]  
      public bool          CheckOnce;
      public bool          CheckEachTick;
      /// <summary>
      /// Private and not marked SerializeField, so Unity does not save it. It starts false on every
      /// instance and changes only through the Set/Done accessors below.
      /// </summary>
      private bool         FirstChecked;      

   
      [Header ("CONDITIONS")]

      public TargetingConditions targetingConditions;
      public AgentConditions    agentConditions;

      public SignalConditions signalConditions;
      public FlagConditions flagConditions;

        [Header ("USE PROBABILITY TO TRIGGER ACTIONS?")]  
   
      public ChanceOfAction    chanceOfAction;



      [Header ("ACTIONS")]  
      public bool                    takeNoAction;

      /// <summary>
      /// Each action block carries its own do-flags, so one group can switch on several actions at
      /// once.
      /// </summary>
      public ChangeMovementSpeed     changeMovementSpeed;
      public CustomScriptActions     customScriptActions;
      public DropAttachedObjects     dropAttachedObjects;
      public EngagementActions       engagementActions;
      public FlagActions             flagActions;
      public RotationActions         rotationActions;
      public MoveToActions           moveToActions;
      public PlayEffectsBuilder      playEffectsBuilder;
      public Stances                 stance;
      public Throwing                throwing;
      public WanderAndPatrol         wanderAndPatrol;
      public ShowConsoleMessage      showConsoleMessage; 
      


     /// <summary>
     /// Every SetFirstChecked variant, including the unnumbered one, assigns the same FirstChecked
     /// field, and every DoneFirstChecked variant returns it. For example, SetFirstChecked7(true)
     /// followed by DoneFirstChecked22() yields true.
     /// </summary>
     public void SetFirstChecked1 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked1() {return FirstChecked;}
     /// <summary>
     /// Each SetPrintToConsole variant writes showConsoleMessage.doPrintToConsole in place. This
     /// reaches the stored struct because showConsoleMessage is a field, not a property; through a
     /// property the write would land on a copy and would not compile.
     /// </summary>
     public void SetPrintToConsole1 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked2() {return FirstChecked;}
     public bool DoneFirstChecked3() {return FirstChecked;}
     public void SetFirstChecked2 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole2 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetFirstChecked3 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetFirstChecked4 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked4() {return FirstChecked;}
     public void SetFirstChecked5 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked5() {return FirstChecked;}
     public void SetFirstChecked6 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole3 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked6() {return FirstChecked;}
     public void SetFirstChecked7 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked7() {return FirstChecked;}
     public void SetFirstChecked8 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked8() {return FirstChecked;}
     public bool DoneFirstChecked9() {return FirstChecked;}
     public bool DoneFirstChecked10() {return FirstChecked;}
     public void SetPrintToConsole4 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked11() {return FirstChecked;}
     public void SetFirstChecked9 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked12() {return FirstChecked;}
     public void SetPrintToConsole5 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked13() {return FirstChecked;}
     public void SetFirstChecked10 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole6 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetFirstChecked11 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked12 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked14() {return FirstChecked;}
     public void SetFirstChecked13 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked14 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked15 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole7 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetFirstChecked16 (bool _bool) {FirstChecked = _bool;}
     /// <summary>
     /// The unnumbered SetFirstChecked and DoneFirstChecked behave exactly like the numbered ones,
     /// since they share the same single field.
     /// </summary>
     public void SetFirstChecked (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked17 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole8 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked15() {return FirstChecked;}
     public void SetFirstChecked18 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole9 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetFirstChecked19 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked16() {return FirstChecked;}
     public void SetPrintToConsole10 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked17() {return FirstChecked;}
     public bool DoneFirstChecked () {return FirstChecked;}
     public void SetPrintToConsole11 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetPrintToConsole12 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetPrintToConsole13 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetPrintToConsole14 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked18() {return FirstChecked;}
     public void SetFirstChecked20 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked19() {return FirstChecked;}
     public void SetFirstChecked21 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked22 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked20() {return FirstChecked;}
     public void SetFirstChecked23 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole15 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetFirstChecked24 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole16 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked21() {return FirstChecked;}
     public void SetFirstChecked25 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked26 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked27 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole17 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetPrintToConsole18 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked22() {return FirstChecked;}
     public void SetFirstChecked28 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked23() {return FirstChecked;}
     public void SetFirstChecked29 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole19 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetPrintToConsole20 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetPrintToConsole21 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public void SetFirstChecked30 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked31 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked24() {return FirstChecked;}
     public void SetFirstChecked32 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole22 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked25() {return FirstChecked;}
     public bool DoneFirstChecked26() {return FirstChecked;}
     public bool DoneFirstChecked27() {return FirstChecked;}
     public void SetFirstChecked33 (bool _bool) {FirstChecked = _bool;}
     public void SetPrintToConsole23 (bool _bool) {showConsoleMessage.doPrintToConsole = _bool;}
     public bool DoneFirstChecked28() {return FirstChecked;}
     public bool DoneFirstChecked29() {return FirstChecked;}
     public void SetFirstChecked34 (bool _bool) {FirstChecked = _bool;}
     public void SetFirstChecked35 (bool _bool) {FirstChecked = _bool;}
     public bool DoneFirstChecked30() {return FirstChecked;}
     public bool DoneFirstChecked31() {return FirstChecked;}

   }

   /// <summary>
   /// Target tests for a group. Each bool switches a test on, and the values under it hold that
   /// test's parameters.
   /// </summary>
   [System.Serializable]

   public struct TargetingConditions 
   {
     
     [Header ("CONDITION: NO THREATS DETECTED")]  
     public bool IfNoThreatsDetected;

     [Header ("CONDITION: NOISE DETECTED")]  
     public bool NoiseDetected;

     /// <summary>
     /// An enum choice rather than a bool; the constructor sets it to DoNotCheck.
     /// </summary>
     [Header ("CONDITION: TARGET WITHIN ATTACK RANGES:")]  
     public TargetRangeMode rangeMode;
      
     [Header ("CONDITION: CAN SEE TARGET")]  
     public bool TargetInSight;
      
     [Header ("CONDITION: CAN NOT SEE TARGET")]  
     public bool TargetNotInSight;
      
     [Header ("CONDITION: TARGET IS CLASS (IDENTITY component)")]  
     public bool MatchTargetClass;
     /// <summary>
     /// Used together with MatchTargetClass; the constructor leaves it as an empty string rather
     /// than null.
     /// </summary>
     public string TargetClass;
     
     [Header ("CONDITION: TARGET HAS NAME (IDENTITY component)")]  
     public bool MatchTargetName;
     public string TargetName;

     [Header ("CONDITION: TARGET MATCH SPECIFIC FIELD (IDENTITY component)")]  
     public bool MatchTargetCharInfo;
     /// <summary>
     /// FieldName and FieldContent form a pair naming an entry and the text it must hold when
     /// MatchTargetCharInfo is on.
     /// </summary>
     public string FieldName;
     public string FieldContent;

      [Header ("CONDITION: TARGET DISTANCE >=")]  
     public bool TargetDistGreaterThan;
     /// <summary>
     /// Range only draws a 0–5000 slider in the inspector. A value assigned from code is not
     /// clamped.
     /// </summary>
     [Range (0, 5000)] public float MinEnemyDistance;
      
     [Header ("CONDITION: TARGET DISTANCE <=")]  
     public bool TargetDistLessThan;
     [Range (0, 5000)] public float MaxEnemyDistance;

    [Header ("CONDITION: TARGET HEALTH % BETWEEN:")]  
     public bool CheckTargetHealth;
     /// <summary>
     /// Health bounds are percentages, 0–100 in the inspector. The constructor sets 0 and 100, so
     /// switching the test on without editing the bounds spans the full range.
     /// </summary>
     [Range (0, 100)] public float MinTargetHealth;
     [Range (0, 100)] public float MaxTargetHealth;
      
     [Header ("CONDITION: TARGET WEIGHT BETWEEN:")]  
     public bool CheckTargetWeight;
     /// <summary>
     /// Weight bounds use a 0–1 slider. The constructor opens them to 0 and 1.
     /// </summary>
     [Range (0, 1)] public float MinTargetWeight;
     [Range (0, 1)] public float MaxTargetWeight;

     /// <summary>
     /// The argument is ignored; calling this constructor is what applies these defaults. A
     /// default(TargetingConditions) instead leaves MaxTargetHealth at 0, MaxEnemyDistance at 0,
     /// MaxTargetWeight at 0, and every string null.
     /// </summary>
     public TargetingConditions (string not_used)
     {

     IfNoThreatsDetected   = false;
         
     MatchTargetClass      = false;
     TargetClass           = "";


     MatchTargetName       = false;
     TargetName            = "";

     MatchTargetCharInfo   = false;
     FieldName             = "";
     FieldContent          = "";

     rangeMode             = TargetRangeMode.DoNotCheck;

     TargetInSight         = false;

     TargetNotInSight      = false;

     NoiseDetected         = false;

     CheckTargetHealth     = false;
     MinTargetHealth       = 0;
     MaxTargetHealth       = 100;

     CheckTargetWeight     = false;
     MinTargetWeight       = 0;
     MaxTargetWeight       = 1;

     TargetDistGreaterThan = false;
     MinEnemyDistance      = 0;
     TargetDistLessThan    = false;
     // The upper distance starts at 25 while the lower one starts at 0, giving a 0–25 band once
     // both distance tests are switched on.
     MaxEnemyDistance      = 25;

     }
  }  


   /// <summary>
   /// Optional percent roll for triggering the group's actions.
   /// </summary>
   [System.Serializable]

   public struct ChanceOfAction 
   {
        [Header ("Roll chance to activate actions?")]
     public bool enableChance;
     /// <summary>
     /// An int percent, with a 0–100 slider in the inspector only. Because the constructor sets it
     /// to 0, enabling the roll without raising chance leaves a 0 percent setting.
     /// </summary>
     [Range (0, 100), Header ("Percent chance of triggering this action group?")]
     public int chance;

     public ChanceOfAction (string not_used)
     {
     enableChance = false;
     chance = 0;
     }
   }


   /// <summary>
   /// Tests on the agent's own state: dead, health band, or under attack.
   /// </summary>
   [System.Serializable]

   public struct AgentConditions 
   {
     [Header ("CONDITION: I AM DEAD")]    
     public bool CheckIAmDead; 

     [Header ("CONDITION: MY HEALTH % BETWEEN:")]    
     public bool CheckMyHealth;
     /// <summary>
     /// The constructor uses a 0–50 band, so the health test starts out covering the lower half. A
     /// default(AgentConditions) gives 0–0 instead.
     /// </summary>
     [Range (0, 100)] public float MinMyHealth;
     [Range (0, 100)] public float MaxMyHealth;

     [Header ("CONDITION: I AM UNDER ATTACK")]    
     public bool CheckImUnderAttack;

     
     public AgentConditions (string not_used)
     {
     CheckIAmDead      = false;
     CheckMyHealth     = false;
     MinMyHealth       = 0;
     MaxMyHealth       = 50;
     CheckImUnderAttack = false;
     }
   }

   /// <summary>
   /// Signal tests. thisSignal names the expected signal, and checkNoise is an enum that the
   /// constructor sets to DoNotCheck.
   /// </summary>
   [System.Serializable]

   public struct SignalConditions 
   {
     [Header ("CONDITION: RECEIVED SIGNAL")]    
     public bool checkSignalReceiver; 
     public string thisSignal;

     [Header ("CONDITION: HEAR NOISE")]    
     public CheckNoise checkNoise; 


     public SignalConditions (string not_used)
     {
     checkSignalReceiver = false;
     thisSignal = "";
     checkNoise = CheckNoise.DoNotCheck;
     }
   }
  
  /// <summary>
  /// Four flag lists, each with its own switch. The local and global lists, and the active and
  /// inactive checks, are kept separately.
  /// </summary>
  [System.Serializable]

   public struct FlagConditions 
   {
     [Header ("CONDITION: THESE FLAGS ARE ACTIVE")]     
     public bool checkFlags; 
     public string[] checkTheseFlags;
     
     [Header ("CONDITION: THESE FLAGS ARE INACTIVE")]     
     public bool checkFlagsInactive; 
     public string[] checkTheseFlagsInactive;

     [Header ("CONDITION: THESE {GLOBAL} FLAGS ARE ACTIVE")]     
     public bool checkGlobalFlags; 
     public string[] checkTheseGlobalFlags;
     
     [Header ("CONDITION: THESE {GLOBAL} FLAGS ARE INACTIVE")]     
     public bool checkGlobalFlagsInactive; 
     public string[] checkTheseGlobalFlagsInactive;

    
     /// <summary>
     /// Allocates empty arrays rather than leaving nulls, so Length is 0 and foreach runs zero
     /// times. A default(FlagConditions) leaves all four arrays null.
     /// </summary>
     public FlagConditions (int not_used)
     {
     checkFlags = false;
     checkTheseFlags = new string[0];
     checkFlagsInactive = false;
     checkTheseFlagsInactive = new string[0];
     checkGlobalFlags = false;
     checkTheseGlobalFlags = new string[0];
     checkGlobalFlagsInactive = false;
     checkTheseGlobalFlagsInactive = new string[0];
     }
   }

   /// <summary>
   /// Combat actions as six independent bools. Nothing here stops conflicting choices such as
   /// doFlee and doChaseTarget being set together.
   /// </summary>
   [System.Serializable]

   public struct EngagementActions 
   {
     public bool doHoldPosition; 
     public bool doFlee; 
     public bool doChaseTarget; 
     public bool doTakeCover; 
     public bool doTurnTowardsEnemy; 
     public bool doMoveAroundInCombat; 

     
     public EngagementActions (int not_used)
     {
     doHoldPosition = false;
     doFlee = false;
     doChaseTarget = false;
     doTakeCover = false;
     doTurnTowardsEnemy = false;
     doMoveAroundInCombat = false;
     }
   }  

   /// <summary>
   /// Two independent movement switches, both false after the constructor.
   /// </summary>
   [System.Serializable]

   public struct WanderAndPatrol 
   {
     public bool doWander; 
     public bool doPatrol; 

     
     public WanderAndPatrol (int not_used)
     {
     doWander = false;
     doPatrol = false;     
     }
   }

   /// <summary>
   /// doStopAutoRotate and doCanAutoRotate are separate booleans, so both can be ticked at once.
   /// </summary>
   [System.Serializable]

   public struct RotationActions
   {
     
     [Header ("DO ACTION: STOP AUTO ROTATING?")]    
     public bool doStopAutoRotate;

     [Header ("DO ACTION: ALLOW AUTO ROTATE?")]  
     public bool doCanAutoRotate;

     [Header ("DO ACTION: ROTATE TOWARDS")]  
     public bool doRotateTowardsVector;
     /// <summary>
     /// The target vector defaults to Vector3.zero through the constructor and is used with
     /// doRotateTowardsVector.
     /// </summary>
     public Vector3 rotateTowardsThisVector;


     public RotationActions (int not_used)
     {
     doStopAutoRotate       = false;
     doCanAutoRotate        = false;
     doRotateTowardsVector  = false;
     rotateTowardsThisVector = Vector3.zero;
     }
   }  

   /// <summary>
   /// Movement destinations: a fixed position, an object, the last noise location, or a signal
   /// location.
   /// </summary>
   [System.Serializable]

   public struct MoveToActions
   {
     [Header ("DO ACTION: MOVE TO THIS POSITION")]  
     public bool doMoveToSpecificPosition; 
     public Vector3 specificPosition; 

     
     [Header ("DO ACTION: MOVE TO THIS OBJECT")]  
     public bool doMoveToObject; 
     /// <summary>
     /// A GameObject reference that starts null. The position is supplied by the object itself
     /// rather than stored here.
     /// </summary>
     public GameObject moveToThisObject; 
      
     [Header ("DO ACTION: INVESTIGATE LAST NOISE LOCATION")]  
     public bool doMoveToLastNoiseLocation; 

     [Header ("DO ACTION: INVESTIGATE SIGNAL LOCATION")]  
     public bool doMoveToSignal; 
    
 
     public MoveToActions (int not_used)
     {
     doMoveToSpecificPosition   = false;
     specificPosition           = Vector3.zero;

     doMoveToObject             = false;
     moveToThisObject           = null; 

     doMoveToLastNoiseLocation  = false;

     doMoveToSignal             = false;
     }
   }  

   /// <summary>
   /// An effect chosen by name string; the constructor clears the name to an empty string.
   /// </summary>
   [System.Serializable]

   public struct PlayEffectsBuilder
   {
     
     public bool doPlayEffect;
     public string effectName;


     public PlayEffectsBuilder (int not_used)
     {
     doPlayEffect = false;
     effectName = "";
     }
   }  

   /// <summary>
   /// Both switches start off. The constructor sets newSpeed and speedMultiplier to 1, so a
   /// multiplier of 1 leaves a speed unchanged: 4 × 1 = 4. A default(ChangeMovementSpeed) would
   /// give 0 for both.
   /// </summary>
   [System.Serializable]

   public struct ChangeMovementSpeed
   {
     [Header ("DO ACTION: SET NEW MOVE SPEED")]    
     public bool  doSetNewMoveSpeed;
     public float newSpeed;
   
     [Header ("DO ACTION: MULTIPLY MOVE SPEED")]    
     public bool  doMultiplyMoveSpeed;
     public float speedMultiplier;

     public ChangeMovementSpeed (int not_used)
     {
     doSetNewMoveSpeed     = false;
     newSpeed              = 1;
     doMultiplyMoveSpeed   = false;
     speedMultiplier       = 1;
     }
   }  

   /// <summary>
   /// A single switch, off after the constructor.
   /// </summary>
   [System.Serializable]

   public struct Throwing
   {
     
     [Header ("REQUIRES THROW CONTROLLER (PRO VERSION ONLY)")]    public bool doActivateThrow;
    

     public Throwing (int not_used)
     {
     doActivateThrow = false;
     }
   }  

   /// <summary>
   /// A stance chosen by name string, with its own activation switch.
   /// </summary>
   [System.Serializable]

   public struct Stances
   {
     
     public bool  doActivateStance;
     public string  stanceName;

     public Stances (int not_used)
     {
     doActivateStance    = false;
     stanceName          = "";

     }
   }  

    /// <summary>
    /// Lists the objects to detach. autoAddRigidbody starts true only when this constructor is
    /// used; default(DropAttachedObjects) gives false and a null array.
    /// </summary>
    [System.Serializable]

   public struct DropAttachedObjects 
   {
     [Header ("DO ACTION: DROP THESE ATTACHED OBJECTS")]   
     public bool doDropAttachedObjects; 
     public bool autoAddRigidbody;
     public GameObject[] dropTheseObjects;

     
     public DropAttachedObjects (int not_used)
     {
     doDropAttachedObjects = false;
     autoAddRigidbody      = true;
     dropTheseObjects      = new GameObject[0];
     }
   }  

   /// <summary>
   /// Has no on/off bool; an action happens only when the arrays are non-empty. The constructor
   /// gives empty arrays, not null.
   /// </summary>
   [System.Serializable]

   public struct FlagActions 
   {
     [Header ("DO ACTION: CHANGE THESE FLAGS:")]     
     public string[] ActivateFlags; 
     public string[] DeactivateFlags; 

     
     public FlagActions (int not_used)
     {
     ActivateFlags = new string[0];
     DeactivateFlags = new string[0];
     }
   }

   /// <summary>
   /// Two parallel message setups: a send and a broadcast. Each has a function name and an optional
   /// string parameter; the second set uses fields suffixed 2.
   /// </summary>
   [System.Serializable]

   public struct CustomScriptActions 
   {
     [Header ("DO ACTION: SEND MESSAGE (SCRIPTING):")]     
     public bool doSendMessage; 
     public string functionName;
     public bool  addStringParameter;
     public string functionParameter;
     
     [Header ("DO ACTION: BROADCAST MESSAGE (SCRIPTING):")]   
     public bool doSendBroadcast; 
     public string functionToBroadcast;
     public bool addStringParameter2;
     public string functionParameter2;

     public CustomScriptActions (int not_used)
     {
     doSendMessage        = false;
     functionName         = "";
     addStringParameter   = false;
     functionParameter    = "";
     doSendBroadcast      = false;
     functionToBroadcast  = "";
     addStringParameter2  = false;
     functionParameter2   = "";
     }
   }  


       /// <summary>
       /// doPrintToConsole is also written from code through AIActions' SetPrintToConsole
       /// accessors. printOnceOnly and message are set in the inspector.
       /// </summary>
       [System.Serializable]

   public struct ShowConsoleMessage 
   {
     [Header ("DO ACTION: PRINT TO CONSOLE (Debug)")]     
     public bool doPrintToConsole; 
     public bool printOnceOnly;
     public string message;

     public ShowConsoleMessage (int not_used)
     {
     doPrintToConsole     = false;
     printOnceOnly        = false;
     message              = "";
     }
   }  


    /// <summary>
    /// A named boolean flag. The constructor copies the name and starts the flag inactive.
    /// </summary>
    [System.Serializable]
   
   public struct Flags  
   {  
      public string FlagName;
      public bool Active;
         

      public Flags (string FlagName)
      {
      this.FlagName = FlagName;
      Active = false;
      }
   }      
         
}

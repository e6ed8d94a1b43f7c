/*
 * Tracks how this actor feels about other actors and what it needs, and turns need levels into
 * brain flags. Learned happiness, fear and friendliness live in emotionToActors.memory, matched by
 * name plus type (character name, faction or tag). emotionToActors.settings holds base values that
 * the live-sight scan reads. Start caches the PerformanceCache, and two seconds later DelayStart
 * starts two repeating timers: GatherLiveSightScores at the live-sight interval and
 * ProcessAllNeeds once a second. The Increase methods create a memory entry on first use and clamp
 * results to -100..100, while the Get methods return 0 when nothing matches.
 */
using UnityEngine;
namespace AIDesigner{
[AddComponentMenu("AI Designer/Controllers/Emotion Controller")]
[RequireComponent(typeof(PerformanceCache) )]
public class EmotionController: Base {
		/// <summary>
		/// Set in Start. The repeating timers only begin after the two-second DelayStart delay, so
		/// Start has run before they use it to reach awareMod or brain.
		/// </summary>
		private PerformanceCache performanceCache;
		[Header("PERSONALITY")]
		public Personality personality;
		[Header("FEELINGS TO OTHER ACTORS")]
		public EmotionToActor emotionToActors;
		[Header("LIVE FEELING UPDATES BASED ON NEARBY ACTORS")]
		public LiveSight liveSight;
		[Header("MANAGE NEEDS")]
		public bool autoNeedIncrease = true;
		/// <summary>
		/// ProcessAllNeeds and IncreaseNeed keep each need's value within -100..100.
		/// </summary>
		public Need[] needs;
		[HideInInspector]
		public CustomScore[] customScoreTypes;
/// <summary>
/// Returns the happiness of the first memory entry whose name matches and whose type matches
/// actorType (0 character name, 1 faction, 2 tag). Any other actorType never matches, so the result
/// is 0, the same as when no entry exists.
/// </summary>
public float GetHappiness (string actorName, int actorType) {
		for(int i = 0; i < emotionToActors.memory.Count; i++){
		if((emotionToActors.memory[i].actorName==actorName)){
		bool matches = false;
		if(actorType==0 && emotionToActors.memory[i].actorType==ActorType.CharName){matches=true;}
		else if(actorType==1 && emotionToActors.memory[i].actorType==ActorType.Faction){matches=true;}
		else if(actorType==2 && emotionToActors.memory[i].actorType==ActorType.Tag){matches=true;} 
		if(matches){return emotionToActors.memory[i].happiness;}}}
		return 0f;
		}
public float GetFear (string actorName, int actorType) {
		for(int i = 0; i < emotionToActors.memory.Count; i++){
		if((emotionToActors.memory[i].actorName==actorName)){
		bool matches = false;
		if(actorType==0 && emotionToActors.memory[i].actorType==ActorType.CharName){matches=true;}
		else if(actorType==1 && emotionToActors.memory[i].actorType==ActorType.Faction){matches=true;}
		else if(actorType==2 && emotionToActors.memory[i].actorType==ActorType.Tag){matches=true;} 
		if(matches){return emotionToActors.memory[i].fear;}}}
		return 0f;
		}
/// <summary>
/// Same lookup as GetHappiness, but it searches the configured settings array instead of learned
/// memory, so it reports the base value rather than the current one.
/// </summary>
public float GetBaseHappiness (string actorName, int actorType) {
		for(int i = 0; i < emotionToActors.settings.Length; i++){
		if((emotionToActors.settings[i].actorName==actorName)){
		bool matches = false;
		if(actorType==0 && emotionToActors.settings[i].actorType==ActorType.CharName){matches=true;}
		else if(actorType==1 && emotionToActors.settings[i].actorType==ActorType.Faction){matches=true;}
		else if(actorType==2 && emotionToActors.settings[i].actorType==ActorType.Tag){matches=true;} 
		if(matches){return emotionToActors.settings[i].baseHappiness;}}}
		return 0f;
		}
/// <summary>
/// Checks memory if any exist for this object type. If any exist it
/// it returns true. Returns false if none are found
/// </summary>
/// <param name="actorName">The Custom Name Given to this Identity</param>
/// <param name="actorType">actor type</param>
public bool DoesMemoryExist (string actorName, int actorType) {
		for(int i = 0; i < emotionToActors.memory.Count; i++){
		if((emotionToActors.memory[i].actorName==actorName)){
		// Uses the same type codes as the getters, so an actorType outside 0..2 always yields
		// false.
		if(actorType==0 && emotionToActors.memory[i].actorType==ActorType.CharName){return true;}
if(actorType==1 && emotionToActors.memory[i].actorType==ActorType.Faction){return true;}
if(actorType==2 && emotionToActors.memory[i].actorType==ActorType.Tag){return true;}}}
return false;
		}
public void CreateNewMemoryEntry (string actorName, int actorType) {
		// Any actorType other than 1 or 2 falls back to CharName.
		ActorType type = ActorType.CharName;
if(actorType==1)type=ActorType.Faction;
else if(actorType==2)type=ActorType.Tag;
		// Appends without looking for an existing entry, which is why the Increase methods check
		// DoesMemoryExist before calling this.
		EmotionToActor.Memory newMemory=new EmotionToActor.Memory(actorName,type,0f,0f,0f);
		emotionToActors.memory.Add(newMemory);
		}
public void DelayStart () {
		// Repeats every scanInterval seconds, with the first run one interval from now.
		// GatherLiveSightScores cancels this itself if the awareness module is missing or
		// disabled.
		if(liveSight.enable){InvokeRepeating("GatherLiveSightScores", liveSight.scanInterval, liveSight.scanInterval);}
		// Runs once a second, matching the per-second increase rates stored in each need.
		if(needs!=null && needs.Length>0){InvokeRepeating("ProcessAllNeeds", 1, 1);
		}}
public void ProcessAllNeeds () {
		if(needs!=null && needs.Length>0){
		for(int i = 0; i < needs.Length; i++){
		if(autoNeedIncrease){
		// With equal bounds the fixed rate is added without a random draw. Otherwise a float
		// between min and max is drawn; for example, bounds of 0.2..0.6 might add 0.41.
		if(needs[i].minIncreasePerSec==needs[i].maxIncreasePerSec){needs[i].value+=needs[i].maxIncreasePerSec;}
		else{needs[i].value+=Random.Range(needs[i].minIncreasePerSec, needs[i].maxIncreasePerSec);}
		// Clamps after the increase: 99.8 plus 0.5 gives 100.3, which is stored as 100. This clamp
		// only runs when autoNeedIncrease is on.
		if(needs[i].value<-100){needs[i].value=-100;}
		else if(needs[i].value>100){needs[i].value=100;}}
        if(needs[i].needConditions!=null && needs[i].needConditions.Length>0){
        for(int x = 0; x < needs[i].needConditions.Length; x++){
        // Both bounds are inclusive, and conditions are applied in array order. When ranges
        // overlap, a later condition can undo a flag that an earlier one set. Outside the range
        // only enableThisFlag is turned off, and disableThisFlag is left as it was.
        if(needs[i].value>= needs[i].needConditions[x].minVal && needs[i].value <= needs[i].needConditions[x].maxVal){
        // Empty flag names are skipped rather than sent to the brain.
        if(needs[i].needConditions[x].enableThisFlag!=""){
        performanceCache.brain.SetFlag(needs[i].needConditions[x].enableThisFlag, true);}
        if(needs[i].needConditions[x].disableThisFlag!=""){
        performanceCache.brain.SetFlag(needs[i].needConditions[x].disableThisFlag, false);}}
        else{if(needs[i].needConditions[x].enableThisFlag!=""){performanceCache.brain.SetFlag(needs[i].needConditions[x].enableThisFlag, false);}
        }}}}}
	}
/// <summary>
/// Adds to a need if that need exists. Range is kept between -100 and 100.
/// </summary>
/// <param name="needName">Need name</param>
/// <param name="amount">The value to increase it by. Negative number to reduce the need.</param>
public void IncreaseNeed (string needName, float amount) {
		if(needs!=null && needs.Length>0){
		for(int i = 0; i < needs.Length; i++){
		// Every need with this name is changed, not just the first.
		if(needs[i].varName==needName){
		// For example, 95 plus 10 gives 105, which is stored as 100.
		float newAmount=needs[i].value+amount;
		if(newAmount>100){newAmount=100;}
		else if(newAmount<-100){newAmount=-100;}
		needs[i].value=newAmount;}}}
		}
/// <summary>
/// This function increases or decreases the happiness value of an object
/// specified by identity name and type
/// </summary>
/// <param name="actorName">The Custom Name Given to this Identity</param>
/// <param name="actorValue">The value to increase it by. Can be negative to decrease the value. If value is positive 1 then it will be incremented by 1. If value is negative 1 then it will be decremented by 1. Range is never more than 100 or less than  -100</param>
/// <param name="actorType">The Term Used To Describe this Actor in the Script</param>
public void IncreaseHappy (string actorName, float actorValue, string actorType) {
		// Unrecognised or differently cased strings leave typeId at 0, so the actor is treated as
		// a character name.
		int typeId = 0;
		if(actorType=="charname") typeId=0;
		else if(actorType=="faction") typeId=1;
		else if(actorType=="tag") typeId=2;
		// Guarantees that a matching entry exists, so the loop below always finds at least one to
		// update.
		if(!DoesMemoryExist(actorName,typeId))CreateNewMemoryEntry(actorName,typeId);
		for(int i = 0; i < emotionToActors.memory.Count; i++){
		if((emotionToActors.memory[i].actorName==actorName)){
		bool matches = false;
if(typeId==0 && emotionToActors.memory[i].actorType==ActorType.CharName){matches=true;}
if(typeId==1 && emotionToActors.memory[i].actorType==ActorType.Faction){matches=true;}
else if(typeId==2 && emotionToActors.memory[i].actorType==ActorType.Tag){matches=true;} 
		 // Every matching entry is updated and clamped. For example, 90 plus 20 becomes 100, and
		 // -95 minus 10 becomes -100.
		 if(matches)emotionToActors.memory[i].happiness = Mathf.Clamp(emotionToActors.memory[i].happiness+actorValue, -100f,100f);}}
		}
/// <summary>
/// This function increases or decreases the fear value of an object
/// specified by identity name and type
/// </summary>
/// <param name="actorName">The Custom Name Given to this Identity</param>
/// <param name="actorValue">The value to increase it by. Can be negative to decrease the value. Range is never more than 100 or less than  -100</param>
/// <param name="actorType">The Term Used To Describe this Actor in the Script</param>
public void IncreaseFear (string actorName, float actorValue, string actorType) {
		int typeId = 0;
		if(actorType=="charname") typeId=0;
		else if(actorType=="faction") typeId=1;
		else if(actorType=="tag") typeId=2;
		// Follows the same create-then-update pattern as IncreaseHappy, applied to fear.
		if(!DoesMemoryExist(actorName,typeId))CreateNewMemoryEntry(actorName,typeId);
		for(int i = 0; i < emotionToActors.memory.Count; i++){
		if((emotionToActors.memory[i].actorName==actorName)){
		bool matches = false;
if(typeId==0 && emotionToActors.memory[i].actorType==ActorType.CharName){matches=true;}
else if(typeId==1 && emotionToActors.memory[i].actorType==ActorType.Faction){matches=true;}
else if(typeId==2 && emotionToActors.memory[i].actorType==ActorType.Tag){matches=true;} 
		 if(matches)emotionToActors.memory[i].fear = Mathf.Clamp(emotionToActors.memory[i].fear+actorValue, -100f,100f);}}
		}
public void GatherLiveSightScores () {
		// If the awareness module is absent or disabled, the else branch stops the repeating scan,
		// and only a new InvokeRepeating call would restart it.
		if(performanceCache.awareMod!=null && performanceCache.awareMod.enabled){
		float totalFear = 0f;
		float totalHappy = 0f;
		float totalFriend = 0f;
		// Seeded with this object so the actor never scores itself. It also skips objects that
		// appear more than once in objectsWithinSight.
		System.Collections.Generic.HashSet<GameObject> counted=new System.Collections.Generic.HashSet<GameObject>{gameObject};
		for(int i = 0; i < performanceCache.awareMod.objectsWithinSight.Length; i++){
		if(!counted.Add(performanceCache.awareMod.objectsWithinSight[i].transform.gameObject))continue;
		Identity identityHit=performanceCache.awareMod.objectsWithinSight[i].transform.gameObject.GetComponent<Identity>();
		// Only sighted objects with an Identity count. Each adds the base values configured for
		// its faction (type 1) and for its Unity tag (type 2), and settings that don't exist add
		// 0.
		if(identityHit!=null){
		string tagHit=performanceCache.awareMod.objectsWithinSight[i].transform.gameObject.tag;
		totalHappy+=GetBaseHappiness(identityHit.faction,1);
		totalFriend+= GetBaseFriendliness(identityHit.faction,1);
		totalFear+= GetBaseFear(identityHit.faction,1);
		totalHappy+=GetBaseHappiness(tagHit,2);
		totalFriend+= GetBaseFriendliness(tagHit,2);
		totalFear+= GetBaseFear(tagHit,2);
		}}
		// Each scan replaces the personality values rather than adding to them. Two sighted actors
		// whose faction has baseFear 10, with a fear factor of 0.5, give fear = 20 * 0.5 = 10, and
		// an empty view resets all three to 0.
		personality.happiness=totalHappy*personality.baseHappyChangeFactor;
		personality.friendliness=totalFriend*personality.baseFriendlyChangeFactor;
		personality.fear=totalFear*personality.baseFearChangeFactor;
		}
		else{CancelInvoke("GatherLiveSightScores");}
		}
/// <summary>
/// Settings lookup like GetBaseHappiness, returning baseFriendliness.
/// </summary>
public float GetBaseFriendliness (string actorName, int actorType) {
		for(int i = 0; i < emotionToActors.settings.Length; i++){
		if((emotionToActors.settings[i].actorName==actorName)){
		bool matches = false;
		if(actorType==0 && emotionToActors.settings[i].actorType==ActorType.CharName){matches=true;}
		else if(actorType==1 && emotionToActors.settings[i].actorType==ActorType.Faction){matches=true;}
		else if(actorType==2 && emotionToActors.settings[i].actorType==ActorType.Tag){matches=true;} 
		if(matches){return emotionToActors.settings[i].baseFriendliness;}}}
		return 0f;
		}
/// <summary>
/// Memory lookup like GetHappiness, returning current friendliness, or 0 if there is no entry.
/// </summary>
public float GetFriendliness (string actorName, int actorType) {
		for(int i = 0; i < emotionToActors.memory.Count; i++){
		if((emotionToActors.memory[i].actorName==actorName)){
		bool matches = false;
		if(actorType==0 && emotionToActors.memory[i].actorType==ActorType.CharName){matches=true;}
		else if(actorType==1 && emotionToActors.memory[i].actorType==ActorType.Faction){matches=true;}
		else if(actorType==2 && emotionToActors.memory[i].actorType==ActorType.Tag){matches=true;} 
		if(matches){return emotionToActors.memory[i].friendliness;}}}
		return 0f;
		}
private void Start () {
		// RequireComponent makes Unity keep a PerformanceCache on this object, so this lookup has
		// one to find.
		performanceCache=GetComponent<PerformanceCache>();
		// The timers start two seconds later in DelayStart rather than here.
		Invoke("DelayStart", 2f);
		}
/// <summary>
/// Settings lookup like GetBaseHappiness, returning baseFear. The live-sight scan calls it with
/// types 1 and 2.
/// </summary>
public float GetBaseFear (string actorName, int actorType) {
		for(int i = 0; i < emotionToActors.settings.Length; i++){
		if((emotionToActors.settings[i].actorName==actorName)){
		bool matches = false;
		if(actorType==0 && emotionToActors.settings[i].actorType==ActorType.CharName){matches=true;}
		else if(actorType==1 && emotionToActors.settings[i].actorType==ActorType.Faction){matches=true;}
		else if(actorType==2 && emotionToActors.settings[i].actorType==ActorType.Tag){matches=true;} 
		if(matches){return emotionToActors.settings[i].baseFear;}}}
		return 0f;
		}
public void IncreaseFriend (string actorName, float actorValue, string actorType) {
		int typeId = 0;
		if(actorType=="charname") typeId=0;
		else if(actorType=="faction") typeId=1;
		else if(actorType=="tag") typeId=2;
		// Follows the same create-then-update pattern as IncreaseHappy, applied to friendliness
		// and clamped to -100..100.
		if(!DoesMemoryExist(actorName,typeId))CreateNewMemoryEntry(actorName,typeId);
		for(int i = 0; i < emotionToActors.memory.Count; i++){
		if((emotionToActors.memory[i].actorName==actorName)){
		bool matches = false;
if(typeId==0 && emotionToActors.memory[i].actorType==ActorType.CharName){matches=true;}
if(typeId==1 && emotionToActors.memory[i].actorType==ActorType.Faction){matches=true;}
else if(typeId==2 && emotionToActors.memory[i].actorType==ActorType.Tag){matches=true;} 
		 if(matches)emotionToActors.memory[i].friendliness = Mathf.Clamp(emotionToActors.memory[i].friendliness+actorValue, -100f,100f);}}
		}
}
}

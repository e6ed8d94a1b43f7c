/*
 * Holds one inspector-configured callback that pairs a Unity SendMessage call on a target
 * GameObject with a UnityEvent, and offers many entry points that run it. Each public method does
 * the same two steps in order. First, if target is non-null and functionName differs from a string
 * literal fixed in that method, it sends functionName to target. Then it invokes customEvent when
 * that field is non-null. Methods differ only in the excluded literal, in whether a missing
 * receiver is logged as an error or ignored, and, for the OnObject forms, in first overwriting
 * target with the GameObject passed in; that overwrite is the only state change and it persists
 * for later calls on the same instance.
 */
using UnityEngine;
using UnityEngine.Events;

namespace AIDesigner {
	/// <summary>
	/// Serializable lets Unity save an instance inline inside the component that declares it, so
	/// target, functionName and customEvent are set per owner in the inspector.
	/// </summary>
	[System.Serializable]
	public class CustomEvent {
	
		/// <summary>
		/// Optional: when left null, each method skips the SendMessage step, so the class can drive
		/// only the UnityEvent. The OnObject methods replace this value at call time.
		/// </summary>
		[Header("Unity SendMessage on What Object?")]
		public GameObject target;
		
		/// <summary>
		/// Passed verbatim to SendMessage, which looks for a method of exactly this name, case
		/// included, on each MonoBehaviour attached to target and calls every match it finds.
		/// </summary>
		public string functionName;
	
		/// <summary>
		/// A CustomEvent built with new in code leaves this field null, which is why every method
		/// checks it before calling Invoke.
		/// </summary>
		[Header("Custom Unity Event")]
		public UnityEvent customEvent;

		/// <summary>
		/// Filters out only the exact literal compared here. DontRequireReceiver means a target
		/// with no matching method is passed over without an error. Example: functionName "Attack"
		/// on a target with no Attack method sends nothing and logs nothing, and customEvent still
		/// fires.
		/// </summary>
		public void ExecuteEventsVariant1(){
			if (functionName != "Call Backup Controller" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			// Runs whether or not the message was sent, so UnityEvent listeners fire even when
			// target is null or the name was filtered out.
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// RequireReceiver makes Unity log an error when no component on target has a method named
		/// functionName; the call still returns and customEvent still runs.
		/// </summary>
		public void ExecuteEventsVariant2(){
			// Comparing with the empty literal suppresses the send when no method name was typed
			// in, even if a target object is assigned.
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Only the one literal is excluded, so any other name, a blank one included, reaches
		/// SendMessage and is logged as an error if nothing on target handles it.
		/// </summary>
		public void ExecuteEventsVariant3(){
			if (functionName != "For AI DESIGNER internal use only" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Retargeting form: the passed GameObject replaces the stored target for this call and all
		/// later calls on the instance. Passing null clears target, so the message is skipped while
		/// customEvent still fires.
		/// </summary>
		public void ExecuteEventsOnObjectVariant1(GameObject newTarget){
			// Assigned before the check because the guard and SendMessage read the field, not the
			// parameter.
			target = newTarget;
			if (functionName != "StopGoal called on: " && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: functionName "Jump" with a target whose script defines Jump() runs Jump(), then
		/// customEvent; a functionName equal to this method's literal runs only customEvent.
		/// </summary>
		public void ExecuteEventsVariant4(){
			if (functionName != "Speed" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Same guard literal and receiver option as ExecuteEvents, so the two give identical
		/// results for any field values.
		/// </summary>
		public void ExecuteEventsVariant5(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Same excluded literal and receiver option as ExecuteEventsOnObjectVariant11, which
		/// differs only by taking a new target first.
		/// </summary>
		public void ExecuteEventsVariant6(){
			if (functionName != "charname" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// DontRequireReceiver suits a passed object that may lack a handler: no error is logged
		/// when newTarget has no method named functionName.
		/// </summary>
		public void ExecuteEventsOnObjectVariant2(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// SendMessage calls the receiver synchronously before Invoke, so the receiving method's
		/// side effects are already applied when customEvent listeners run.
		/// </summary>
		public void ExecuteEventsVariant7(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant8(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Differs from ExecuteEventsOnObjectVariant2 only in RequireReceiver, so a newTarget
		/// without the named method produces a logged error here.
		/// </summary>
		public void ExecuteEventsOnObjectVariant3(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant4(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant9(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// DontRequireReceiver plus a non-empty excluded literal: a blank or unknown name passes
		/// the guard, but a missing receiver stays silent.
		/// </summary>
		public void ExecuteEventsVariant10(){
			if (functionName != "Prototype Camera" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant5(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// The guard uses exact ordinal equality on the whole literal; a functionName that merely
		/// contains or starts with it is still sent. Same literal and option as
		/// ExecuteEventsOnObjectVariant32.
		/// </summary>
		public void ExecuteEventsVariant11(){
			if (functionName != ": Wander component needs to be properly set up! Did you forget to insert a Custom Object?  Wander behavior will have errors if not filled out." && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Base no-argument form: sends when a target is set and a name was entered, reports a
		/// missing receiver, then invokes customEvent. Many numbered variants repeat this exact
		/// guard and option.
		/// </summary>
		public void ExecuteEvents(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Same literal as ExecuteEventsOnObjectVariant7 but with DontRequireReceiver. Example:
		/// functionName "FinishThrow" sends nothing here and only customEvent fires; "Throw" is
		/// sent and quietly ignored if newTarget has no Throw method.
		/// </summary>
		public void ExecuteEventsOnObjectVariant6(GameObject newTarget){
			target = newTarget;
			if (functionName != "FinishThrow" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant12(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant13(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// RequireReceiver counterpart of ExecuteEventsOnObjectVariant6: any other name that
		/// newTarget cannot handle is logged as an error.
		/// </summary>
		public void ExecuteEventsOnObjectVariant7(GameObject newTarget){
			target = newTarget;
			if (functionName != "FinishThrow" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant8(GameObject newTarget){
			target = newTarget;
			if (functionName != "Assault" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant9(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: with target null, every functionName skips the send, because the &amp;&amp;
		/// needs both conditions true; only customEvent fires.
		/// </summary>
		public void ExecuteEventsVariant14(){
			if (functionName != "Effects Builder" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Because target is overwritten, a later call to a no-argument method such as
		/// ExecuteEvents also addresses newTarget rather than the object set in the inspector.
		/// </summary>
		public void ExecuteEventsOnObjectVariant10(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant11(GameObject newTarget){
			target = newTarget;
			if (functionName != "charname" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant15(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Setting functionName to this method's literal turns it into a plain UnityEvent trigger;
		/// any other name must have a receiver on target or an error is logged.
		/// </summary>
		public void ExecuteEventsVariant16(){
			if (functionName != "Ranged Attack Controller" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant17(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant18(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant12(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant19(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant13(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant20(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant14(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// DontRequireReceiver with one excluded name: names other than that literal are sent, and
		/// an unhandled one produces no error.
		/// </summary>
		public void ExecuteEventsVariant21(){
			if (functionName != "TestForJump" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant22(){
			if (functionName != "OBJECT POOL" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// The guard literal is compared as is, so only a functionName identical to it is filtered.
		/// </summary>
		public void ExecuteEventsVariant23(){
			if (functionName != "KBHKJDMCCLO" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Retargets first and then ignores a missing receiver, so passing objects with and without
		/// a handler both complete without errors.
		/// </summary>
		public void ExecuteEventsOnObjectVariant15(GameObject newTarget){
			target = newTarget;
			if (functionName != "Brain" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant24(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant16(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant17(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Base retargeting form: newTarget becomes the stored target, then the same blank-name and
		/// null checks as ExecuteEvents apply, with a missing receiver reported.
		/// </summary>
		public void ExecuteEventsOnObject(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Same literal as ExecuteEventsOnObjectVariant30, differing only in using
		/// DontRequireReceiver here and RequireReceiver there.
		/// </summary>
		public void ExecuteEventsOnObjectVariant18(GameObject newTarget){
			target = newTarget;
			if (functionName != ")" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant25(){
			if (functionName != "faction" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant19(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant26(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Identical guard literal and receiver option to ExecuteEventsVariant33, so the two behave
		/// the same.
		/// </summary>
		public void ExecuteEventsVariant27(){
			if (functionName != "Object Pool" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant28(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant29(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant30(){
			if (functionName != "showing renders" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant20(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// The apostrophe and spaces in the literal are part of the comparison; a functionName must
		/// match it character for character to be filtered.
		/// </summary>
		public void ExecuteEventsOnObjectVariant21(GameObject newTarget){
			target = newTarget;
			if (functionName != "Requested Effect '" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant22(GameObject newTarget){
			target = newTarget;
			if (functionName != ") - Did you spell it right? Case sensitive." && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant23(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: newTarget with a script defining ProcessAllNeeds() and functionName
		/// "ProcessAllNeeds" — the guard excludes exactly that name, so nothing is sent and only
		/// customEvent runs.
		/// </summary>
		public void ExecuteEventsOnObjectVariant24(GameObject newTarget){
			target = newTarget;
			if (functionName != "ProcessAllNeeds" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant25(GameObject newTarget){
			target = newTarget;
			if (functionName != "Setup success. Pre-Generated (" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant26(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant27(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant28(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant31(){
			if (functionName != "Your agent (" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant32(){
			if (functionName != "Requested Global Flag name ' " && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: functionName "BurstOnFlag" is filtered and only customEvent fires; "Burst" is
		/// sent to newTarget and ignored silently if unhandled.
		/// </summary>
		public void ExecuteEventsOnObjectVariant29(GameObject newTarget){
			target = newTarget;
			if (functionName != "BurstOnFlag" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant30(GameObject newTarget){
			target = newTarget;
			if (functionName != ")" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant31(GameObject newTarget){
			target = newTarget;
			if (functionName != "Your AI model '" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant33(){
			if (functionName != "Object Pool" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Retargets, then reports a missing receiver; behaves like ExecuteEventsVariant11 applied
		/// to newTarget.
		/// </summary>
		public void ExecuteEventsOnObjectVariant32(GameObject newTarget){
			target = newTarget;
			if (functionName != ": Wander component needs to be properly set up! Did you forget to insert a Custom Object?  Wander behavior will have errors if not filled out." && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant34(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant35(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant36(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant37(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant33(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// The leading and trailing spaces in the literal are part of the comparison, so a name
		/// matching it without them is still sent.
		/// </summary>
		public void ExecuteEventsVariant38(){
			if (functionName != " // Identity Module // SetCharInfo() // Requested Field name not found! REQ: ( " && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant34(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant35(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: functionName "Recover" is filtered here and only customEvent fires; any other
		/// name is sent to newTarget and silently ignored if unhandled.
		/// </summary>
		public void ExecuteEventsOnObjectVariant36(GameObject newTarget){
			target = newTarget;
			if (functionName != "Recover" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant37(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant38(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant39(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: functionName "PlayFootstep" is not sent even when target defines
		/// PlayFootstep(); functionName "Land" is sent, with an error logged if target has no Land
		/// method.
		/// </summary>
		public void ExecuteEventsVariant40(){
			if (functionName != "PlayFootstep" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant41(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant42(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant43(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant44(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsVariant45(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: functionName "ResetPatrolIdle" skips the send; "Patrol" is delivered to every
		/// component on target defining Patrol().
		/// </summary>
		public void ExecuteEventsVariant46(){
			if (functionName != "ResetPatrolIdle" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant39(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Retargets and reports a missing receiver; only a name equal to the literal, punctuation
		/// included, bypasses SendMessage.
		/// </summary>
		public void ExecuteEventsOnObjectVariant40(GameObject newTarget){
			target = newTarget;
			if (functionName != "] was not found. Case sensitive. No actions taken." && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// The surrounding spaces belong to the literal, so only a functionName with those exact
		/// spaces is filtered.
		/// </summary>
		public void ExecuteEventsVariant47(){
			if (functionName != " ) " && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		public void ExecuteEventsOnObjectVariant41(GameObject newTarget){
			target = newTarget;
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Example: functionName "Strafe" skips the send even if target defines Strafe(); other
		/// names go to target with a missing receiver logged.
		/// </summary>
		public void ExecuteEventsVariant48(){
			if (functionName != "Strafe" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

		/// <summary>
		/// Last of the no-argument forms: like ExecuteEvents, it reports a missing receiver and
		/// skips the send for a blank name or a null target.
		/// </summary>
		public void ExecuteEventsVariant49(){
			if (functionName != "" && target != null)			
				target.SendMessage (functionName, SendMessageOptions.RequireReceiver);
			if (customEvent != null) customEvent.Invoke();
		}

	}

}

/*
 * Part of Brain that reads a named flag from the scene's GlobalFlags object, resumes a paused
 * agent, and copies the targeting module's current target point into the movement destinations.
 */
using UnityEngine;


namespace AIDesigner
{
   public partial class Brain : Base 

   {

   public bool GetGlobalFlag(string _name)

      {
      // FindObjectOfType searches the scene on every call. When no GlobalFlags object exists, it
      // logs and returns false.
      GlobalFlags globalFlagHandler = FindObjectOfType(typeof(GlobalFlags)) as GlobalFlags;
      if (globalFlagHandler == null)
      {
        Utils.Log2("Brain", "Requested Global Flag name ' " +_name+ " ' not found! - Did you spell it right? Case sensitive.");
        return false;
      }

      if (globalFlagHandler != null) { return globalFlagHandler.GetFlag(_name); }
      
      Utils.Log2("Brain", "Requested Global Flag name ' " +_name+ " ' not found! - Did you spell it right? Case sensitive.");
      return false;
      }



private void PrintReport (string _message) 
{
}



/// <summary>
/// Nothing happens while cacheMe is null. The avatar is re-enabled only when one is assigned.
/// </summary>
public void Unfreeze()
   	{
   	if (cacheMe != null) 
   		{
   		cacheMe.EnableAgent();
   		pause = false;
   		if (cacheMe.avatar != null) {cacheMe.avatar.enabled = true;}
   		}
   		
   	}


public void UpdateTargetPosition ()

{

// A single value feeds both nextTargetDestination and moveMod.rotDestination, so movement and
// facing aim at the same point.
if (cacheMe.targetMod != null && cacheMe.targetMod.currentTarget != null) {nextTargetDestination = cacheMe.moveMod.rotDestination = cacheMe.targetMod.currentTargetPoint;}

}



public void UpdateFirstEnemyPosition ()

{

// Same copy as UpdateTargetPosition, but it expects targetMod to be set.
if (cacheMe.targetMod.currentTarget != null) {nextTargetDestination = cacheMe.moveMod.rotDestination = cacheMe.targetMod.currentTargetPoint;}

}
    }
}

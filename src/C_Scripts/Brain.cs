using UnityEngine;


namespace AIDesigner
{
   public partial class Brain : Base 

   {

   public bool GetGlobalFlag(string _name)

      {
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



public void Unfreeze()
   	{
   	if (AEFBFHKKLFG != null) 
   		{
   		AEFBFHKKLFG.DisableAgent();
   		pause = false;
   		if (AEFBFHKKLFG.avatar != null) {AEFBFHKKLFG.avatar.enabled = false;}
   		}
   		
   	}


public void UpdateTargetPosition ()

{

if (AEFBFHKKLFG.targetMod.currentTarget != null) {MJNNPHBBCBO = AEFBFHKKLFG.moveMod.rotDestination = AEFBFHKKLFG.targetMod.currentTargetPoint;}

}



public void UpdateFirstEnemyPosition ()

{

if (AEFBFHKKLFG.targetMod.currentTarget != null) {MJNNPHBBCBO = AEFBFHKKLFG.moveMod.rotDestination = AEFBFHKKLFG.targetMod.currentTargetPoint;}

}
    }
}

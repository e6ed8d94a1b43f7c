/*
 * Holds a unit's identity, meaning its name, faction, bio, class and a 0–1 targeting weight, plus
 * a designer-filled array of named text fields. SetCharInfo and GetCharInfo find a field by a
 * case-sensitive scan of that array, and both log a warning when the name is missing.
 */
using UnityEngine;

namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Identity and Faction/Add Identity")]
    public class Identity : AIDesigner.Base
	{
      [Header("CREATE ADDITIONAL CHAR INFO HERE (OPTIONAL)")]
      public CharacterInfo[] characterInfo;
      [System.Serializable]
      public struct CharacterInfo
      {
         public string FieldName;
        public string FieldContent;

         /// <summary>
         /// Content starts as an empty string, never null.
         /// </summary>
         public CharacterInfo(string fieldName)
        {
          this.FieldName = fieldName;
          this.FieldContent = "";
        }
      }
      // Sets custom character info tag to content. If no tag is found, a warning is given.
      public void SetCharInfo(string fieldName, string content)
      {
         bool found = false;
         for (var i = 0; i < this.characterInfo.Length; i = i + 1)
         {
            if (this.characterInfo[i].FieldName == fieldName)
            {
               // Writing through the array index changes the stored element; because CharacterInfo
               // is a struct, editing a local copy would be lost.
               this.characterInfo[i].FieldContent = content;
               found = true;
               break;
            }
         }
         if ((found == false))
         {
            Debug.Log(("[WARNING]" + this.gameObject.name + " // Identity Module // SetCharInfo() // Requested Field name not found! REQ: ( " + fieldName + ") - Did you spell it right? Case sensitive."));
         } 
      }

      [Header("Identity Info on Objects is Used By All AI")]
      public string charName = "Unnamed AI";
      public string faction = "Neutral";
      public string bio = "This character\'s past is shrouded in mystery...";
      public string charClass = "Assault";
      [Header("How \'Valuable\' is this unit? (used for targeting)")]
      [Range(0F, 1F)]
      public float pieceValueWeight = 0.5F;

      // Returns Character Info tag content
       public string GetCharInfo(string fieldName)
        {
            // An empty array returns "" without the warning that a missing name produces.
            if ((this.characterInfo.Length == 0))
            {
                return ("");
            }

            for (var i = 0; (i < this.characterInfo.Length); i = (i + 1))
            {
                if ((this.characterInfo[i].FieldName == fieldName))
                {
                    return this.characterInfo[i].FieldContent;
                }

            }

            UnityEngine.Debug.Log(("[WARNING]" + (this.gameObject.name + (" // Identity Module // SetCharInfo() // Requested Field name not found! REQ: ( " + (fieldName + ") - Did you spell it right? Case sensitive.")))));
            // A missing field and an empty one both return "", so callers cannot tell them apart.
            return ("");
        }
	}
}

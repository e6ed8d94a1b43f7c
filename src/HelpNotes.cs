/*
 * Holds free-text notes and editing directions, drawn as labeled multi-line text boxes in Unity's
 * inspector.
 */
using UnityEngine;

namespace AIDesigner
{
	public class HelpNotes : Base
	{
		[Header("NOTE"), TextArea]
		public string note = "";
		[Header("DIRECTIONS TO EDIT"), TextArea]
		public string directions = "";
		/// <summary>
		/// The only field with preset text explaining the component; the other two start empty.
		/// </summary>
		[Header("What's this?"), TextArea]
		public string q = "This is a simple way to discuss how things are done and give instructions to edit certain things. Delete this on Production." ;
	}
}

/*
 * Holds a character's list of speech entries and answers dialogue queries about them.
 * GetFirstSpeech picks an opening line by scanning entries in order against trigger rules, flags,
 * random rolls and emotion values. The getters then fetch text, audio or player replies either by
 * array position or by uniqueID. Every method that reads pc relies on Start having run first. The
 * gated getters return null while the character is dead and playOnlyIfAlive is set, but a missing
 * health module counts as alive.
 */
using UnityEngine;

namespace AIDesigner
{
	[AddComponentMenu("AI Designer/Controllers/Dialogue Controller")]
	[RequireComponent(typeof(Identity))]
	[RequireComponent (typeof (PerformanceCache))]
	public class DialogueController : Base
	{
		[Header("Controller Settings")]
		public bool playOnlyIfAlive=true;
		public string playerName="";
		
		/// <summary>
		/// Set only by GetFirstSpeech, and used as the target of the player-side SendMessage calls
		/// in the text getters.
		/// </summary>
		[Header("RUNTIME USE")]
		public GameObject talkingToPlayer;
		
		private PerformanceCache pc;
		
		public Speech[] speeches;

		void Start () {
			pc = GetComponent<PerformanceCache> ();
		}

#region functions
		/// <summary>
		/// Grows the array by one by copying into a new array. The new last slot, and the single
		/// slot made when the array was empty, are left null here.
		/// </summary>
		public void AddBlankSpeech ()
		{
			if(speeches==null || speeches.Length==0)
			{
				speeches=new Speech[1];
				return;
			}
			Speech[] temp = new Speech[speeches.Length+1];
			for(int i=0;i<speeches.Length;i++)
			{
				temp[i]=speeches[i];
			}
			speeches=temp;
		}
		
		/// <summary>
		/// Changes the text of each entry in place, so the placeholder is gone after the first
		/// call. Once "{PLAYER_NAME}" has become "Ann", a later call with "Bob" finds nothing to
		/// replace.
		/// </summary>
		public void SetPlayerName (string newName)
		{
			playerName=newName;
			for(int i=0;i<speeches.Length;i++)
			{
				speeches[i].say=speeches[i].say.Replace("{PLAYER_NAME}",newName);
			}
		}

		/// <summary>
		/// Returns the uniqueID of the first eligible entry in array order, -1 if the character is
		/// dead and gated, or 0 if nothing matches. An entry is eligible when playOnce is false, or
		/// when it is true and hasPlayed is still false. Entries with ManualGoToID are never chosen
		/// here. This method does not set hasPlayed.
		/// </summary>
		public int GetFirstSpeech (GameObject player){
			if(playOnlyIfAlive)
			{
				if(pc.healthMod!=null && pc.healthMod.alive==false)
				{
					return -1;
				}
			}

			// Stored only after the alive check, so a refused call keeps the previous player.
			talkingToPlayer=player;
			EmotionController em = GetComponent<EmotionController>();
			int returnValue = 0;
			for(int i=0;i<speeches.Length;i++)
			{
				if(speeches[i].speechTriggerType==speechTriggerTypes.InitialSpeech)
				{
					if(speeches[i].playOnce==true && speeches[i].hasPlayed==false || speeches[i].playOnce==false)
					{
						return speeches[i].uniqueID;
					}
				}
					
				if(speeches[i].speechTriggerType==speechTriggerTypes.FlagActive)
				{
					if(speeches[i].playOnce==true && speeches[i].hasPlayed==false || speeches[i].playOnce==false)
					{
						if(speeches[i].flag=="")
						{
							continue;
						}
						if(speeches[i].isGlobalFlag)
						{
							if(pc.brain.GetGlobalFlag(speeches[i].flag)==false)
							{
								continue;
							}
							return speeches[i].uniqueID;
						}
						if(pc.brain.GetFlag(speeches[i].flag)==false)
						{
							continue;
						}
						return speeches[i].uniqueID;
					}
				}

				if(speeches[i].speechTriggerType==speechTriggerTypes.Random)
				{
					if(speeches[i].playOnce==true && speeches[i].hasPlayed==false || speeches[i].playOnce==false)
					{
						// The roll is 0 to 99. With randomChance 10 the entry passes on the 11
						// values 0 through 10, and with 100 it always passes.
						int chance = UnityEngine.Random.Range(0,100);
						if(chance>speeches[i].randomChance)
						{
							continue;
						}
						return speeches[i].uniqueID;
					}
				}

				if(em!=null && speeches[i].speechTriggerType==speechTriggerTypes.FeelingToSelf)
				{
					if(speeches[i].playOnce==true && speeches[i].hasPlayed==false || speeches[i].playOnce==false)
					{
						bool friend=false;
						bool happy=false;
						bool fear=false;
						// A trait of exactly 0 matches only when both bounds are 0, and a non-zero
						// trait must lie inside min..max inclusive. For example, friendliness 0
						// fails a -10..10 range, and friendliness 5 fails a 0..0 range.
						if(em.personality.friendliness==0 && speeches[i].minFriend==0 && speeches[i].maxFriend==0)
						{
							friend=true;
						}
						else if(em.personality.friendliness!=0 && em.personality.friendliness>=speeches[i].minFriend && em.personality.friendliness<=speeches[i].maxFriend)
						{
							friend=true;
						}
						if(em.personality.fear==0 && speeches[i].minFear==0 && speeches[i].maxFear==0)
						{
							fear=true;
						}
						else if(em.personality.fear!=0 && em.personality.fear>=speeches[i].minFear && em.personality.fear<=speeches[i].maxFear)
						{
							fear=true;
						}
						if(em.personality.happiness==0 && speeches[i].minHappy==0 && speeches[i].maxHappy==0)
						{
							happy=true;
						}
						else if(em.personality.happiness!=0 && em.personality.happiness>=speeches[i].minHappy && em.personality.happiness<=speeches[i].maxHappy)
						{
							happy=true;
						}
						// All three traits must pass before the entry is picked.
						if(friend==false || happy==false || fear==false)
						{
							continue;
						}
						return speeches[i].uniqueID;
					}
				}

				if(em!=null && speeches[i].speechTriggerType==speechTriggerTypes.FeelingToPlayer)
				{
					if(speeches[i].playOnce==true && speeches[i].hasPlayed==false || speeches[i].playOnce==false)
					{
						// Looks up this character's feelings toward the player by the player's
						// Identity name, then applies the same zero and range rule as the
						// self-feeling check.
						Identity id = player.GetComponent<Identity>();
						float friendP = em.GetFriendliness(id.charName,0);
						float fearP = em.GetFear(id.charName,0);
						float happyP = em.GetHappiness(id.charName,0);
						bool friendP2 = false;
						bool happyP2 = false;
						bool fearP2 = false;
						if(friendP==0 && speeches[i].minFriendP==0 && speeches[i].maxFriendP==0)
						{
							friendP2=true;
						}
						else if(friendP!=0 && friendP >= speeches[i].minFriendP && friendP <= speeches[i].maxFriendP)
						{
							friendP2=true;
						}
						if(fearP==0 && speeches[i].minFearP==0 && speeches[i].maxFearP==0)
						{
							fearP2=true;
						}
						else if(fearP!=0 && fearP >= speeches[i].minFearP && fearP <= speeches[i].maxFearP)
						{
							fearP2=true;
						}
						if(happyP==0 && speeches[i].minHappyP==0 && speeches[i].maxHappyP==0)
						{
							happyP2=true;
						}
						else if(happyP!=0 && happyP >= speeches[i].minHappyP && happyP <= speeches[i].maxHappyP)
						{
							happyP2=true;
						}
						if(friendP2==true && happyP2==true && fearP2==true)
						{
							return speeches[i].uniqueID;
						}
					}
				}
			}
			return returnValue;
		}
		
		/// <summary>
		/// Takes an array position, not the uniqueID that GetFirstSpeech returns, so callers must
		/// map one to the other. Out-of-range positions are ignored.
		/// </summary>
		public void MarkHasPlayed (int idx)
		{
			if(idx>=0 && idx<speeches.Length)
			{
				speeches[idx].hasPlayed=true;
			}
		}
		
		/// <summary>
		/// Pauses the brain for the length of the conversation; pair it with EndConvo, which
		/// resumes it.
		/// </summary>
		public void StartConvo ()
		{
			pc.brain.Pause();
		}
		
		public void EndConvo ()
		{
			pc.brain.Resume();
		}
		
		/// <summary>
		/// Looks up the entry by array position. Before returning the text, it fires the entry's
		/// SendMessage hooks on this object and on the stored player. RequireReceiver makes Unity
		/// log an error when no component handles the named method.
		/// </summary>
		public string GetSpeechByIndex (int idx){
			if(playOnlyIfAlive)
			{
				if(pc.healthMod!=null && pc.healthMod.alive==false)
				{
					return null;
				}
			}

			if(idx>=0 && idx<speeches.Length)
			{
				if(speeches[idx].sendMessageFunctionSelf!="")
				{
					gameObject.SendMessage(speeches[idx].sendMessageFunctionSelf,SendMessageOptions.RequireReceiver);
				}
				if(speeches[idx].sendMessageFunctionPlayer!="" && talkingToPlayer!=null)
				{
					talkingToPlayer.SendMessage(speeches[idx].sendMessageFunctionPlayer,SendMessageOptions.RequireReceiver);
				}
				return speeches[idx].say;
			}
			return null;
		}
		
		/// <summary>
		/// Returns the audio of the first entry with this uniqueID that has a clip set. Entries
		/// with no clip are skipped, so a later duplicate ID can supply the audio. This getter has
		/// no alive check.
		/// </summary>
		public AudioClip GetSpeechAudioByID (int idx){
			if(speeches.Length!=0)
			{
				for(int i=0;i<speeches.Length;i++)
				{
					if(speeches[i].uniqueID==idx)
					{
						if(speeches[i].audioC!=null)
						{
							return speeches[i].audioC;
						}
					}
				}
			}
			return null;
		}
		
		public PlayerResponse[] GetPlayerResponsesByIndex (int idx){
			if(playOnlyIfAlive)
			{
				if(pc.healthMod!=null && pc.healthMod.alive==false)
				{
					return null;
				}
			}

			if(idx>=0 && idx<speeches.Length)
			{
				return speeches[idx].playerResponses;
			}
			return null;
		}
		
		/// <summary>
		/// Skips matching entries whose reply array is empty, so this returns null both when the ID
		/// is absent and when no match has replies.
		/// </summary>
		public PlayerResponse[] GetPlayerResponsesByID (int id){
			if(playOnlyIfAlive)
			{
				if(pc.healthMod!=null && pc.healthMod.alive==false)
				{
					return null;
				}
			}

			if(speeches.Length!=0)
			{
				for(int i=0;i<speeches.Length;i++)
				{
					if(speeches[i].uniqueID==id)
					{
						if(speeches[i].playerResponses.Length!=0)
						{
							return speeches[i].playerResponses;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Same hooks and return as GetSpeechByIndex, but it finds the first entry whose uniqueID
		/// equals the argument.
		/// </summary>
		public string GetSpeechByID (int id){
			if(playOnlyIfAlive)
			{
				if(pc.healthMod!=null && pc.healthMod.alive==false)
				{
					return null;
				}
			}

			if(speeches.Length!=0)
			{
				for(int i=0;i<speeches.Length;i++)
				{
					if(speeches[i].uniqueID==id)
					{
						if(speeches[i].sendMessageFunctionSelf!="")
						{
							gameObject.SendMessage(speeches[i].sendMessageFunctionSelf,SendMessageOptions.RequireReceiver);
						}
						if(speeches[i].sendMessageFunctionPlayer!="" && talkingToPlayer!=null)
						{
							talkingToPlayer.SendMessage(speeches[i].sendMessageFunctionPlayer,SendMessageOptions.RequireReceiver);
						}
						return speeches[i].say;
					}
				}
			}
			return null;
		}
#endregion

		/// <summary>
		/// A player choice: gotoID names the speech to fetch next, and endConvo marks a reply that
		/// closes the talk.
		/// </summary>
		[System.Serializable]
		public class PlayerResponse
		{
			public string reply="";
			[Range(0,999)]
			public int gotoID=1;
			public bool endConvo;
		}

		[System.Serializable]
		public class Speech
		{
			[Range(0,999)]
			public int uniqueID;
			public string say="";
			public AudioClip audioC;

			[Header("PLAY ONCE OR REPEAT?")]
			public bool playOnce;
			/// <summary>
			/// Stays false until MarkHasPlayed is called with this entry's array position.
			/// </summary>
			public bool hasPlayed;

			[Header("SHOULD THIS BE INITIALLY TRIGGERED? (FIRST DIALOGUE)")]
			public speechTriggerTypes speechTriggerType;

			[Header("IF Triggered by Random Chance")]
			[Range(0,100)]
			public int randomChance=10;

			[Header("IF Triggered by Flag")]
			public bool isGlobalFlag;
			public string flag="";

			/// <summary>
			/// Ranges are compared with the character's own personality values in the FeelingToSelf
			/// rule.
			/// </summary>
			[Header("IF Triggered by Feelings to Self")]
			[Range(-100,100)]
			public float minFriend;
			[Range(-100,100)]
			public float maxFriend;
			[Range(-100,100)]
			public float minHappy;
			[Range(-100,100)]
			public float maxHappy;
			[Range(-100,100)]
			public float minFear;
			[Range(-100,100)]
			public float maxFear;

			/// <summary>
			/// Ranges are compared with the character's feelings toward the current player in the
			/// FeelingToPlayer rule.
			/// </summary>
			[Header("IF Triggered by Feelings to Player")]
			[Range(-100,100)]
			public float minFriendP;
			[Range(-100,100)]
			public float maxFriendP;
			[Range(-100,100)]
			public float minHappyP;
			[Range(-100,100)]
			public float maxHappyP;
			[Range(-100,100)]
			public float minFearP;
			[Range(-100,100)]
			public float maxFearP;

			[Header("PLAYER REPLIES")]
			public PlayerResponse[] playerResponses;

			[Header("UNITY SENDMESSAGE ON SELF (LEAVE BLANK IF NO)")]
			public string sendMessageFunctionSelf="";
			[Header("UNITY SENDMESSAGE ON PLAYER (LEAVE BLANK IF NO)")]
			public string sendMessageFunctionPlayer="";
		}

		public enum speechTriggerTypes
		{
			/// <summary>
			/// No branch in GetFirstSpeech tests this value, so such entries are reached only by a
			/// direct lookup, for example through a reply's gotoID.
			/// </summary>
			ManualGoToID = 0,
			InitialSpeech = 1,
			Random = 2,
			FlagActive = 3,
			FeelingToSelf = 4,
			FeelingToPlayer = 5
		}
	}
}

/*
 * Tests for need drift, sight-driven mood, per-actor emotion memory, the flee point and NPC
 * dialogue. Each test builds its agents from bare GameObjects and moves the simulated clock with
 * EngineLoop. Each test calls EngineLoop.Reset first, so no objects or time carry over from an
 * earlier test. NewFeelingAgent gives an EmotionController whose Brain holds the "hungry" and
 * "full" flags and whose actor settings and memory start empty. FlagOn reads a flag's state back
 * by name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    public class EmotionDialogueTests
    {
        static EmotionController NewFeelingAgent(params Need[] needs)
        {
            var go = new GameObject("Agent");
            // The Brain's flag list is the only place where need conditions can raise or clear
            // "hungry" and "full", so both flags must exist before the first tick.
            go.AddComponent<Brain>().flags = new[] { new Flags("hungry"), new Flags("full") };
            var em = go.AddComponent<EmotionController>();
            em.personality = new Personality();
            em.liveSight = new LiveSight();
            // Settings and memory start as empty collections, so a test adds only the actors it
            // checks, and the memory count starts at zero.
            em.emotionToActors = new EmotionToActor { settings = new EmotionToActor.Settings[0], memory = new List<EmotionToActor.Memory>() };
            em.needs = needs;
            return em;
        }

        static bool FlagOn(Brain brain, string name)
        {
            // Returns the first flag with a matching name. An unknown name reads as false, so a
            // misspelt flag name looks the same as an inactive flag.
            foreach (var f in brain.flags) if (f.FlagName == name) return f.Active;
            return false;
        }

        // Job 5: needs drift every second within +-100 and raise / clear Brain flags by their conditions; IncreaseNeed changes one.
        [Fact]
        public void Needs_DriftEachSecond_SetFlagsByCondition_IncreaseNeedChangesOne()
        {
            EngineLoop.Reset();
            var hunger = new Need { varName = "hunger", value = 0, minIncreasePerSec = 10, maxIncreasePerSec = 10,
                needConditions = new[] { new NeedCondition { minVal = 25, maxVal = 100, enableThisFlag = "hungry", disableThisFlag = "full" } } };
            var thirst = new Need { varName = "thirst", value = 95, minIncreasePerSec = 10, maxIncreasePerSec = 10, needConditions = new NeedCondition[0] };
            var em = NewFeelingAgent(hunger, thirst);
            var brain = em.GetComponent<Brain>();
            // "full" starts on so that the hunger condition's disableThisFlag has something to
            // clear when hunger enters its range.
            brain.SetFlag("full", true);

            EngineLoop.Run(4.1f); // DelayStart at 2 s, then a need tick at 3 s and 4 s
            // Two ticks of +10 from 0 give 20, which is still below the condition's minVal of 25,
            // so "hungry" stays off. Thirst goes 95 + 20 = 115, which is held at the +100 ceiling.
            Assert.Equal(20f, hunger.value);
            Assert.Equal(100f, thirst.value);
            Assert.False(FlagOn(brain, "hungry"));

            // A third tick takes hunger to 30, inside 25..100. This turns "hungry" on and "full"
            // off.
            EngineLoop.Run(1f);
            Assert.True(FlagOn(brain, "hungry"));
            Assert.False(FlagOn(brain, "full"));

            em.IncreaseNeed("hunger", -40);
            // IncreaseNeed adds the signed amount at once: 30 - 40 = -10, without waiting for a
            // tick.
            Assert.Equal(-10f, hunger.value);
            EngineLoop.Run(1f);
            // The next tick gives -10 + 10 = 0, which is outside 25..100. The test expects
            // "hungry" to be cleared once the value leaves the range.
            Assert.False(FlagOn(brain, "hungry"));
        }

        // Job 6: live sight sets the mood from the base feelings toward the faction and tag of each identity in sight.
        [Fact]
        public void LiveSight_MoodFollowsIdentitiesInSight()
        {
            EngineLoop.Reset();
            var em = NewFeelingAgent();
            em.gameObject.AddComponent<Awareness>();
            // Replaces the disabled LiveSight from NewFeelingAgent with one that scans once a
            // second.
            em.liveSight = new LiveSight { enable = true, scanInterval = 1f };
            em.emotionToActors.settings = new[]
            {
                new EmotionToActor.Settings { actorType = ActorType.Faction, actorName = "Bandits", baseFear = 40, baseHappiness = -20 },
                new EmotionToActor.Settings { actorType = ActorType.Tag, actorName = "Monster", baseFear = 10, baseFriendliness = -5 },
            };
            em.personality.baseFearChangeFactor = 2;
            var bandit = new GameObject("Bandit");
            bandit.transform.position = new Vector3(5, 0, 0);
            bandit.tag = "Monster";
            bandit.AddComponent<Identity>().faction = "Bandits";
            bandit.AddComponent<SphereCollider>();
            bandit.AddComponent<SphereCollider>().isTrigger = true;  // counted once
            em.gameObject.AddComponent<Identity>().faction = "Bandits"; // itself (with Brain's collider): not counted

            // The expected fear is the faction and tag feelings added and then doubled by
            // baseFearChangeFactor: (40 + 10) × 2 = 100. Happiness comes only from the faction
            // setting (-20) and friendliness only from the tag setting (-5).
            EngineLoop.Run(4f);

            Assert.Equal(100f, em.personality.fear);
            Assert.Equal(-20f, em.personality.happiness);
            Assert.Equal(-5f, em.personality.friendliness);
        }

        // Memory: Increase... creates the entry per name and type, clamps to +-100; the Get... queries read it by type.
        [Fact]
        public void Memory_IncreaseAndQuery_PerNameAndType()
        {
            EngineLoop.Reset();
            var em = NewFeelingAgent();

            // The third argument picks the memory type. Index 0 is "charname", 1 is "faction" and
            // 2 is "tag", as the Get... queries below show.
            em.IncreaseHappy("Bob", 30, "charname");
            em.IncreaseFear("Orcs", 150, "faction");
            em.IncreaseFriend("Dog", -20, "tag");
            em.IncreaseHappy("Bob", 5, "charname");

            // The two IncreaseHappy calls for Bob add into one entry: 30 + 5 = 35. Asking for Bob
            // under type 1 finds no entry and yields 0.
            Assert.Equal(35f, em.GetHappiness("Bob", 0));
            Assert.Equal(0f, em.GetHappiness("Bob", 1));
            // 150 is clamped to the +100 ceiling.
            Assert.Equal(100f, em.GetFear("Orcs", 1));
            Assert.Equal(-20f, em.GetFriendliness("Dog", 2));
            // Three names give three entries, because the second Bob call reused the existing one.
            Assert.Equal(3, em.emotionToActors.memory.Count);
        }

        // Job 7: the flee point lies away from the threat, farther from it than the agent.
        [Fact]
        public void FleePosition_LiesAwayFromThreat()
        {
            EngineLoop.Reset();
            var go = new GameObject("Agent");
            go.transform.position = new Vector3(10, 0, 10);
            var flee = go.AddComponent<FleeController>();
            flee.fleeDistanceMultiplier = 2;
            // One short step lets the component run its first frame before GetFleePosition is
            // called.
            EngineLoop.Step(0.02f);

            var threat = new Vector3(8, 0, 10);
            var point = flee.GetFleePosition(threat);

            // The expected point is the agent plus (agent − threat) × fleeDistanceMultiplier:
            // (10,0,10) + (2,0,0) × 2 = (14,0,10).
            Assert.Equal(new Vector3(14, 0, 10), point);
            Assert.True(Vector3.Distance(point, threat) > Vector3.Distance(go.transform.position, threat));
        }

        static DialogueController.Speech Speech(int id, DialogueController.speechTriggerTypes type, string say)
        {
            // Every string is set to "" and responses to an empty array, so each test only sets
            // the fields it checks.
            return new DialogueController.Speech { uniqueID = id, speechTriggerType = type, say = say, flag = "",
                playerResponses = new DialogueController.PlayerResponse[0], sendMessageFunctionSelf = "", sendMessageFunctionPlayer = "" };
        }

        // Job 8: the first matching speech, lines and replies by id / index, play-once, pause while talking, player name.
        [Fact]
        public void Dialogue_FirstSpeech_LinesReplies_PauseAndPlayerName()
        {
            EngineLoop.Reset();
            var npc = new GameObject("Npc");
            var health = npc.AddComponent<Health>();
            var dc = npc.AddComponent<DialogueController>();
            var brain = npc.AddComponent<Brain>();
            brain.flags = new[] { new Flags("met") };
            var byFlag = Speech(4, DialogueController.speechTriggerTypes.FlagActive, "Again, {PLAYER_NAME}?");
            byFlag.flag = "met";
            var hello = Speech(7, DialogueController.speechTriggerTypes.InitialSpeech, "Hello {PLAYER_NAME}");
            hello.playOnce = true;
            hello.playerResponses = new[] { new DialogueController.PlayerResponse { reply = "Hi", gotoID = 4 } };
            // Array order matters. The flag speech sits at index 0 and the initial speech at index
            // 1, and the ...ByIndex calls use these positions.
            dc.speeches = new[] { byFlag, hello };
            var player = new GameObject("Player");
            player.AddComponent<Identity>().charName = "Player";
            EngineLoop.Step(0.02f);

            dc.SetPlayerName("Ann");
            // With "met" off, the flag speech does not match, so the first match is id 7. The same
            // call records the player as talkingToPlayer.
            Assert.Equal(7, dc.GetFirstSpeech(player));
            Assert.Same(player, dc.talkingToPlayer);
            Assert.Equal("Hello Ann", dc.GetSpeechByID(7));
            Assert.Equal("Hello Ann", dc.GetSpeechByIndex(1));
            Assert.Equal(4, dc.GetPlayerResponsesByID(7)[0].gotoID);
            Assert.Same(hello.playerResponses, dc.GetPlayerResponsesByIndex(1));
            Assert.Null(dc.GetSpeechAudioByID(7));

            // MarkHasPlayed takes the array index (1), not the uniqueID (7). With the play-once
            // hello spent and "met" still off, no speech matches and the test expects 0.
            dc.MarkHasPlayed(1);
            Assert.Equal(0, dc.GetFirstSpeech(player));
            brain.SetFlag("met", true);
            // Turning on the Brain flag named by the speech's flag field makes the FlagActive
            // speech, id 4, the first match.
            Assert.Equal(4, dc.GetFirstSpeech(player));
            Assert.Equal("Again, Ann?", dc.GetSpeechByID(4));

            dc.StartConvo();
            Assert.True(brain.pause);
            dc.EndConvo();
            Assert.False(brain.pause);

            // A dead NPC yields -1, which is separate from the 0 returned when nothing matches.
            health.alive = false;
            Assert.Equal(-1, dc.GetFirstSpeech(player));
        }
    }
}

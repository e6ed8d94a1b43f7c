/*
 * Drives an AI agent's decisions. RunBrain tests each enabled condition group (AIActions) with
 * CheckConditionGroup, and for every group that passes, TakeActions raises behaviour flags on the
 * Brain. RunBrain then turns those flags into at most one movement choice, carried out through the
 * modules held in the shared PerformanceCache. Ticks come from FixedUpdate for vehicles or from
 * the ProcessVehicle and ProcessNonVehicle guards, and the pause and done fields decide whether a
 * tick does anything. The public methods let other scripts edit condition groups by name, read and
 * set flags, drive labels and pause state, and load textures from Resources or from embedded
 * assembly resources.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.IO;
using System.Security;
namespace AIDesigner
{
  public partial class Brain : Base
  { // UnityEngine.MonoBehaviour
    /// <summary>
    /// The position argument is not read: the mover is always aimed at the target module's current
    /// target point. Every movement branch of RunBrain calls this method, so in the same tick it
    /// overrides any rotation that rotationActions set in TakeActions, either by re-aiming at the
    /// target or by clearing customRotation.
    /// </summary>
    private void FaceTargetIfEngaged(Vector3 position)
    {
      // All four checks must pass: turning must be enabled, and a target module must exist, be
      // enabled and hold a target. Otherwise custom rotation is switched off.
      if (this.doTurnTowardsEnemy && this.cacheMe.targetMod != null && this.cacheMe.targetMod.enabled && this.cacheMe.targetMod.currentTarget != null)
      {
        this.cacheMe.moveMod.customRotation = true;
        this.cacheMe.moveMod.rotDestination = this.cacheMe.targetMod.currentTargetPoint;
      }
      else
        this.cacheMe.moveMod.customRotation = false;
    }

    /// <summary>
    /// Applies one passing condition group to the Brain. Movement and engagement flags are only
    /// ever set to true here, never cleared, so when several groups pass in one tick the result is
    /// their union. doActivateThrow is assigned outright, so the last passing group in list order
    /// decides it.
    /// </summary>
    private void TakeActions(AIActions actions)
    {
      bool skipActions = false;
      if (actions.chanceOfAction.enableChance)
      {
        // The integer overload returns 0..99. The group is skipped when the roll exceeds chance.
        // For example, with chance 30, rolls 0..30 pass, so the actions run 31 times in 100. A
        // chance of 99 or more never skips.
        int roll = Random.Range(0, 100);
        if (roll > actions.chanceOfAction.chance)
          skipActions = true;
      }
      if (skipActions)
        return;
      if (actions.stance.doActivateStance && this.cacheMe.stance != null)
        this.cacheMe.stance.ActivateStance(actions.stance.stanceName);
      if (actions.engagementActions.doHoldPosition)
        this.doHoldPosition = true;
      if (actions.engagementActions.doFlee)
        this.doFlee = true;
      if (actions.engagementActions.doChaseTarget)
        this.doChaseTarget = true;
      if (actions.engagementActions.doTakeCover)
        this.doTakeCover = true;
      if (actions.engagementActions.doTurnTowardsEnemy)
        this.doTurnTowardsEnemy = true;
      if (actions.engagementActions.doMoveAroundInCombat)
        this.doMoveAroundInCombat = true;
      if (actions.wanderAndPatrol.doWander)
        this.doWander = true;
      if (actions.wanderAndPatrol.doPatrol)
        this.doPatrol = true;
      // Stopping auto-rotate wins over enabling it when a group sets both options.
      if (actions.rotationActions.doStopAutoRotate)
        this.cacheMe.moveMod.canRot = false;
      else if (actions.rotationActions.doCanAutoRotate)
        this.cacheMe.moveMod.canRot = true;
      if (actions.rotationActions.doRotateTowardsVector)
      {
        this.cacheMe.moveMod.customRotation = true;
        this.cacheMe.moveMod.rotDestination = actions.rotationActions.rotateTowardsThisVector;
      }
      // A fixed position is taken only when a signal module is present, and RunBrain later ignores
      // a position equal to Vector3.zero.
      if (actions.moveToActions.doMoveToSpecificPosition && this.cacheMe.signalMod != null)
      {
        this.doMoveToSpecificPosition = true;
        this.specificPosition = actions.moveToActions.specificPosition;
      }
      if (actions.moveToActions.doMoveToSignal && this.cacheMe.signalMod != null)
        this.doMoveToSignal = true;
      if (actions.moveToActions.doMoveToObject && actions.moveToActions.moveToThisObject != null)
      {
        this.doMoveToObject = true;
        this.moveToThisObject = actions.moveToActions.moveToThisObject;
      }
      if (actions.moveToActions.doMoveToLastNoiseLocation)
        this.doMoveToLastNoiseLocation = true;
      if (actions.dropAttachedObjects.doDropAttachedObjects)
      {
        this.doDropAttachedObjects = true;
        this.autoAddRigidbody = actions.dropAttachedObjects.autoAddRigidbody;
        this.dropTheseObjects = actions.dropAttachedObjects.dropTheseObjects;
        // The option is cleared on the group itself after its settings are copied, so each group
        // drops its objects only once until something sets the option again.
        actions.dropAttachedObjects.doDropAttachedObjects = false;
      }
      if (actions.changeMovementSpeed.doMultiplyMoveSpeed && this.cacheMe.moveMod != null)
        this.cacheMe.moveMod.SetTopSpeedMultiplier(actions.changeMovementSpeed.speedMultiplier);
      if (actions.playEffectsBuilder.doPlayEffect && this.cacheMe.ebx != null)
        this.PlayEffect(actions.playEffectsBuilder.effectName);
      if (actions.changeMovementSpeed.doSetNewMoveSpeed && this.cacheMe.moveMod != null)
        this.cacheMe.moveMod.SetNewTopSpeed(actions.changeMovementSpeed.newSpeed);
      // Runs separately for each passing group, so the order of groups matters. A group that wants
      // combat movement while a target exists turns the style on and starts it unless it is
      // already set up. A later passing group without that option turns the style off again and
      // resets the target's out-of-range release setting.
      if (actions.engagementActions.doMoveAroundInCombat && this.cacheMe.targetMod.currentTarget != null)
      {
        this.activateMovementStyle = true;
        if (!this.combatMovementSetYN)
          this.MoveAroundInCombat();
      }
      else if (!actions.engagementActions.doMoveAroundInCombat && this.activateMovementStyle)
      {
        this.activateMovementStyle = false;
        this.cacheMe.targetMod.ResetSettingReleaseTargetOutOfRange();
      }
      this.doActivateThrow = actions.throwing.doActivateThrow;
      if (actions.takeNoAction)
        this.takeNoAction = true;
      if (actions.flagActions.ActivateFlags != null && actions.flagActions.ActivateFlags.Length != 0)
      {
        foreach (string flagName in actions.flagActions.ActivateFlags)
          this.SetFlag(flagName, true);
      }
      if (actions.flagActions.DeactivateFlags != null && actions.flagActions.DeactivateFlags.Length != 0)
      {
        foreach (string flagName in actions.flagActions.DeactivateFlags)
          this.SetFlag(flagName, false);
      }
      // Empty function names are skipped. RequireReceiver makes Unity log an error when no
      // component on the GameObject has the method. The broadcast below also reaches child
      // objects.
      if (actions.customScriptActions.doSendMessage && actions.customScriptActions.functionName != "")
      {
        if (actions.customScriptActions.addStringParameter && actions.customScriptActions.functionParameter != "")
          this.gameObject.SendMessage(actions.customScriptActions.functionName, actions.customScriptActions.functionParameter, SendMessageOptions.RequireReceiver);
        else
          this.gameObject.SendMessage(actions.customScriptActions.functionName, SendMessageOptions.RequireReceiver);
      }
      if (actions.customScriptActions.doSendBroadcast && actions.customScriptActions.functionToBroadcast != "")
      {
        if (actions.customScriptActions.addStringParameter2 && actions.customScriptActions.functionParameter2 != "")
          this.gameObject.BroadcastMessage(actions.customScriptActions.functionToBroadcast, actions.customScriptActions.functionParameter2, SendMessageOptions.RequireReceiver);
        else
          this.gameObject.BroadcastMessage(actions.customScriptActions.functionToBroadcast, SendMessageOptions.RequireReceiver);
      }
      if (!actions.showConsoleMessage.doPrintToConsole)
        return;
      // With print-once, console printing is switched off for every group with this name, so later
      // ticks return at the check above before logging.
      if (actions.showConsoleMessage.printOnceOnly)
        this.SetConditionGroupPrintToConsole(actions.Name, false);
      Utils.Log2("(Your Msg)", actions.showConsoleMessage.message + " (Brain mod of " + this.gameObject.name + " )(Action Name: " + actions.Name + ")");
    }

    private void IgnoreMessage(string message)
    {
    }

    /// <summary>
    /// Selects single-label display (showList false). A null or empty list is ignored and the
    /// previous labels stay. The list is kept by reference, so later changes the caller makes to it
    /// are shown.
    /// </summary>
    public void ShowLabels(List<string> labels)
    {
      if (labels == null || labels.Count == 0)
        return;
      this.showList = false;
      this.activeNames = labels;
    }

    /// <summary>
    /// Changes only the first flag whose name matches exactly (case sensitive). If none matches, it
    /// logs and changes nothing.
    /// </summary>
    public void ChangeFlag(string flagName, bool active)
    {
      bool found = false;
      for (int index = 0; index < this.flags.Length; ++index)
      {
        if (this.flags[index].FlagName == flagName)
        {
          this.flags[index].Active = active;
          found = true;
          break;
        }
      }
      if (found)
        return;
      Utils.Log2("DelayStart", "" + flagName + "StopGoal called on: ");
    }

    /// <summary>
    /// Clears DisableThisGroup on every group with this exact name, so duplicate names are all
    /// re-enabled. It logs only when no group matched.
    /// </summary>
    public void EnableConditionGroup(string groupName)
    {
      bool found = false;
      for (int index = 0; index < this.aiActions.Count; ++index)
      {
        if (this.aiActions[index].Name == groupName)
        {
          this.aiActions[index].DisableThisGroup = false;
          found = true;
        }
      }
      if (found)
        return;
      Utils.Log2("Brain", "Your requested Condition Group Name [" + groupName + "] was not found. Case sensitive. No actions taken.");
    }

    /// <summary>
    /// RunBrain and most other methods use cacheMe without a null check, so this must run before
    /// the first tick.
    /// </summary>
    private void CacheComponents() => this.cacheMe = this.GetComponent<PerformanceCache>();

    /// <summary>
    /// An unknown flag name is logged and reported as active (true), not as inactive.
    /// </summary>
    public bool IsFlagActive(string flagName)
    {
      for (int index = 0; index < this.flags.Length; ++index)
      {
        if (this.flags[index].FlagName == flagName)
          return this.flags[index].Active;
      }
      Utils.Log2("", "Object Pool" + flagName + "Object Pool");
      return true;
    }

    public void EnableAllConditionGroups()
    {
      for (int index = 0; index < this.aiActions.Count; ++index)
        this.aiActions[index].DisableThisGroup = false;
    }

    /// <summary>
    /// Vehicles tick once per physics step. Other process types are ignored here.
    /// </summary>
    private void FixedUpdate()
    {
      if (this.processType != ProcessType.Vehicle)
        return;
      this.RunBrain();
    }

    /// <summary>
    /// Setting done lets RunBrain evaluate condition groups. Only when processType holds its
    /// default enum value is a repeating invoke scheduled, first after updateInterval seconds and
    /// then every updateInterval seconds.
    /// </summary>
    public void StartProcessing()
    {
      this.done = true;
      if (this.processType != default (ProcessType))
        return;
      this.InvokeRepeating("No manual cover spots found, but you selected Manual cover points on your AI. Please insert manual cover spots tagged as 'CoverSpot'", this.updateInterval, this.updateInterval);
    }

    /// <summary>
    /// Sets a baseline: most behaviours are on, while fixed-position movement, turning toward the
    /// enemy, combat movement and moving to the last noise are off, and the specific position and
    /// target object are cleared.
    /// </summary>
    private void SetDefaultActions()
    {
      this.doHoldPosition = true;
      this.doWander = true;
      this.doPatrol = true;
      this.doFlee = true;
      this.doChaseTarget = true;
      this.doTakeCover = true;
      this.doMoveToSpecificPosition = false;
      this.specificPosition = Vector3.zero;
      this.doMoveToObject = true;
      this.moveToThisObject = null;
      this.doTurnTowardsEnemy = false;
      this.takeNoAction = true;
      this.doMoveAroundInCombat = false;
      this.doDropAttachedObjects = true;
      this.doMoveToLastNoiseLocation = false;
      this.doPrintToConsole = true;
    }

    /// <summary>
    /// Same effect as EnableConditionGroup: every matching group is re-enabled, and a log is
    /// written only when nothing matched.
    /// </summary>
    public void ReenableConditionGroup(string groupName)
    {
      bool notFound = true;
      for (int index = 0; index < this.aiActions.Count; ++index)
      {
        if (this.aiActions[index].Name == groupName)
        {
          this.aiActions[index].DisableThisGroup = false;
          notFound = false;
        }
      }
      if (!notFound)
        return;
      Utils.Log2("Brain", "Your requested Condition Group Name [" + groupName + "] was not found. Case sensitive. No actions taken.");
    }

    public void SetLabel(string label) => this.onGuiText = label;

    /// <summary>
    /// Like ShowLabels, but selects list display (showList true). RunBrain calls this with its
    /// freshly built list of passing group names.
    /// </summary>
    public void ShowMultiLabels(List<string> labels)
    {
      if (labels == null || labels.Count == 0)
        return;
      this.showList = true;
      this.activeNames = labels;
    }

    /// <summary>
    /// Resources.Load is tried first. If that finds nothing, the texture is decoded from an
    /// embedded assembly resource whose name is prefixed with the namespace path. LoadImage resizes
    /// the texture to the decoded image, so width and height only set its size before loading. The
    /// method returns null when neither source exists.
    /// </summary>
    public static Texture2D LoadDllResource(string resourceName, int width, int height)
    {
      Texture2D texture = (Texture2D) Resources.Load(resourceName);
      if (texture != null)
        return texture;
      Assembly executingAssembly = Assembly.GetExecutingAssembly();
      Stream manifestResourceStream = executingAssembly.GetManifestResourceStream("AIDesigner.Resources." + resourceName);
      if (manifestResourceStream != null)
      {
        texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
        ImageConversion.LoadImage(texture, Brain.ReadFully(manifestResourceStream));
      }
      return texture;
    }

    /// <summary>
    /// Clears pause and, when a mover exists, releases its move lock so movement can restart.
    /// </summary>
    public void Resume()
    {
      this.pause = false;
      if (this.cacheMe.moveMod == null)
        return;
      this.cacheMe.moveMod.ReleaseMoveLock();
    }

    /// <summary>
    /// Sets console printing for every group with this name. TakeActions calls this with false to
    /// carry out print-once.
    /// </summary>
    public void SetConditionGroupPrintToConsole(string groupName, bool value)
    {
      bool found = false;
      for (int index = 0; index < this.aiActions.Count; ++index)
      {
        if (this.aiActions[index].Name == groupName)
        {
          found = true;
          this.aiActions[index].showConsoleMessage.doPrintToConsole = value;
        }
      }
      if (found)
        return;
      Utils.Log2("Brain", "Your requested Condition Group Name [" + groupName + "] was not found. Case sensitive. No actions taken.");
    }

    /// <summary>
    /// Same gate as StartProcessing: done is set every time, but a repeating invoke is scheduled
    /// only for the default process type.
    /// </summary>
    public void RestartProcessing()
    {
      this.done = true;
      if (this.processType != default (ProcessType))
        return;
      this.InvokeRepeating("Your requested Condition Group Name [", this.updateInterval, this.updateInterval);
    }

    public void ResetConditionGroups()
    {
      for (int index = 0; index < this.aiActions.Count; ++index)
        this.aiActions[index].DisableThisGroup = false;
    }

    /// <summary>
    /// Same lookup order as LoadDllResource, but it uses a different resource-name prefix and
    /// creates an Alpha8 texture with mipmaps.
    /// </summary>
    public static Texture2D LoadDllTexture(string resourceName, int width, int height)
    {
      Texture2D resource = (Texture2D) Resources.Load(resourceName);
      if (resource != null)
        return resource;
      Assembly executingAssembly = Assembly.GetExecutingAssembly();
      Stream manifestResourceStream = executingAssembly.GetManifestResourceStream("DoMeleeAttack" + resourceName);
      if (manifestResourceStream != null)
      {
        resource = new Texture2D(width, height, TextureFormat.Alpha8, true);
        ImageConversion.LoadImage(resource, Brain.ReadFully(manifestResourceStream));
      }
      return resource;
    }

    /// <summary>
    /// Does nothing until cacheMe is set. It re-enables the agent through the cache and unpauses,
    /// but unlike Resume it does not release the move lock.
    /// </summary>
    public void UnfreezeAIOnly()
    {
      if (this.cacheMe == null)
        return;
      this.cacheMe.EnableAgent();
      this.pause = false;
    }

    /// <summary>
    /// Stores the vector on every group with this name. It takes effect the next time TakeActions
    /// runs for such a group.
    /// </summary>
    public void SetConditionGroupRotateVector(string groupName, Vector3 value)
    {
      bool notFound = true;
      for (int index = 0; index < this.aiActions.Count; ++index)
      {
        if (this.aiActions[index].Name == groupName)
        {
          notFound = false;
          this.aiActions[index].rotationActions.rotateTowardsThisVector = value;
        }
      }
      if (!notFound)
        return;
      Utils.Log2(") - Did you spell it right? Case sensitive.", "TK" + groupName + "");
    }

    /// <summary>
    /// Reads the whole stream from the start into an exact-size array, then restores the original
    /// position in the finally block. The stream must support seeking, because Position is set.
    /// When the buffer fills, one extra byte is read to test for more data, and only then is the
    /// buffer doubled. For example, with a 5000-byte stream: reads fill 4096 bytes, the probe byte
    /// makes 4097 in an 8192-byte buffer, the next read adds 903 to reach 5000, Read returns 0, and
    /// the result is trimmed to 5000 bytes.
    /// </summary>
    private static byte[] ReadFully(Stream stream)
    {
      long position = stream.Position;
      stream.Position = 0L;
      try
      {
        byte[] buffer = new byte[4096];
        int totalRead = 0;
        int bytesRead;
        while ((bytesRead = stream.Read(buffer, totalRead, buffer.Length - totalRead)) > 0)
        {
          totalRead += bytesRead;
          if (totalRead == buffer.Length)
          {
            int nextByte = stream.ReadByte();
            if (nextByte != -1)
            {
              byte[] larger = new byte[buffer.Length * 2];
              Buffer.BlockCopy(buffer, 0, larger, 0, buffer.Length);
              // The probe byte has already been taken from the stream, so it must be stored at
              // totalRead and counted, or it would be lost.
              Buffer.SetByte(larger, totalRead, (byte) nextByte);
              buffer = larger;
              ++totalRead;
            }
          }
        }
        byte[] result = buffer;
        if (buffer.Length != totalRead)
        {
          result = new byte[totalRead];
          Buffer.BlockCopy(buffer, 0, result, 0, totalRead);
        }
        return result;
      }
      finally
      {
        stream.Position = position;
      }
    }

    /// <summary>
    /// Behaves exactly like ShowLabels: single-label mode, and null or empty input is ignored.
    /// </summary>
    public void ShowLabelList(List<string> labels)
    {
      if (labels == null || labels.Count == 0)
        return;
      this.showList = false;
      this.activeNames = labels;
    }

    /// <summary>
    /// Aims the mover at the target's transform position and moves toward nextTargetDestination.
    /// The destination is refreshed when it is still Vector3.zero. A new MoveTo is issued when the
    /// agent is idle, or when it is moving but its final navigation destination differs from the
    /// target's current point.
    /// </summary>
    public void ChaseTarget()
    {
      if (this.doChaseTarget && this.cacheMe.targetMod.currentTarget != null)
      {
        this.cacheMe.moveMod.customRotation = false;
        this.cacheMe.moveMod.rotDestination = this.cacheMe.targetMod.currentTarget.transform.position;
        if (this.nextTargetDestination == Vector3.zero)
          this.UpdateTargetPosition();
        if (!this.cacheMe.moveMod.isMoving || (this.cacheMe.moveMod.isMoving && this.cacheMe.targetMod.currentTargetPoint != this.cacheMe.moveMod.finalNavDest))
        {
          this.cacheMe.moveMod.MoveTo(this.nextTargetDestination);
          this.cacheMe.moveMod.Resume();
        }
        this.FaceTargetIfEngaged(this.nextTargetDestination);
      }
      else
        this.cacheMe.moveMod.customRotation = false;
    }

    /// <summary>
    /// One decision tick. Labels are cleared if the agent is dead, and the tick stops if paused.
    /// Condition groups are then applied, holding position stops the mover, and at most one
    /// movement branch runs in fixed priority: wander, patrol, cover, flee, signal, noise, fixed
    /// position, object. Turning, dropping and throwing follow. Last, arrival drives the combat
    /// movement style.
    /// </summary>
    public void RunBrain()
    {
      // Death clears the labels but does not end the tick, so movement still runs unless pause is
      // also set.
      if (this.cacheMe.healthMod != null && !this.cacheMe.healthMod.alive)
      {
        this.activeNames = new List<string>();
        this.showActiveLabels = false;
      }
      if (this.pause)
        return;
      if (this.aiActions.Count != 0)
      {
        this.ResetAllActionsExceptStance();
        // Groups are evaluated only after StartProcessing or RestartProcessing has set done.
        if (this.done)
        {
          if (this.showActiveLabels)
            this.activeNames = new List<string>();
          foreach (AIActions aiAction in this.aiActions)
          {
            if (!aiAction.DisableThisGroup && this.CheckConditionGroup(aiAction))
            {
              if (this.showActiveLabels)
                this.activeNames.Add(aiAction.Name);
              this.TakeActions(aiAction);
            }
          }
          if (this.showActiveLabels && this.activeNames != null && this.activeNames.Count != 0)
            this.ShowMultiLabels(this.activeNames);
        }
      }
      // This runs before the movement branches, so a branch below can still issue a MoveTo in the
      // same tick.
      if (this.doHoldPosition && this.cacheMe.moveMod != null)
        this.cacheMe.moveMod.Stop();
      if (!this.takeNoAction)
      {
        if (this.doWander)
        {
          if (this.cacheMe.wanderMod != null && !this.cacheMe.wanderMod.pausedAtWaypoint)
          {
            this.cacheMe.wanderMod.DuringWander();
            Vector3 wanderDestination = this.cacheMe.wanderMod.GetWanderDestination();
            this.cacheMe.moveMod.MoveTo(wanderDestination);
            this.FaceTargetIfEngaged(wanderDestination);
            // idleLoopBegin is a latch, so the idle invoke is scheduled only once rather than on
            // every tick. An idleStartTime of zero never schedules it.
            if (!this.cacheMe.wanderMod.idleLoopBegin && this.cacheMe.wanderMod.idleStartTime != 0.0)
            {
              this.Invoke("StartWanderIdle", this.cacheMe.wanderMod.idleStartTime);
              this.cacheMe.wanderMod.idleLoopBegin = true;
            }
          }
        }
        else if (this.doPatrol)
        {
          // A patrol state machine. When no waypoint is in transit, the next one is loaded and
          // travel begins. On arrival, the agent either waits indefinitely
          // (pauseAtEachPointAndWait), waits idleTime seconds before ResetPatrolIdle runs, or
          // moves on at once. Vector3.zero is treated as having no waypoint.
          if (this.cacheMe.patrolMod != null && !this.cacheMe.patrolMod.DoesWaypointPathEnd() && !this.cacheMe.patrolMod.pausedAtWaypoint)
          {
            if (this.cacheMe.patrolMod.waypointInTransit)
            {
              if (this.cacheMe.moveMod.hasArrived)
              {
                this.cacheMe.patrolMod.waypointInTransit = false;
                if (this.cacheMe.patrolMod.sendMessageAtWaypoint != "")
                  this.SendMessage(this.cacheMe.patrolMod.sendMessageAtWaypoint, SendMessageOptions.DontRequireReceiver);
                if (this.cacheMe.patrolMod.pauseAtEachPointAndWait || this.cacheMe.patrolMod.idleTime != 0.0)
                {
                  this.cacheMe.moveMod.Stop();
                  this.cacheMe.patrolMod.pausedAtWaypoint = true;
                  if (!this.cacheMe.patrolMod.pauseAtEachPointAndWait)
                    this.Invoke("ResetPatrolIdle", this.cacheMe.patrolMod.idleTime);
                }
                else
                  this.ResetPatrolIdle();
              }
              else
              {
                Vector3 waypointPosition = this.cacheMe.patrolMod.GetCurrentWaypointPosition();
                if (waypointPosition != Vector3.zero)
                  this.FaceTargetIfEngaged(waypointPosition);
              }
            }
            else
            {
              this.cacheMe.patrolMod.LoadNextWaypoint();
              this.cacheMe.patrolMod.waypointInTransit = true;
              Vector3 waypointPosition = this.cacheMe.patrolMod.GetCurrentWaypointPosition();
              if (waypointPosition != Vector3.zero)
              {
                this.cacheMe.moveMod.MoveTo(waypointPosition);
                this.FaceTargetIfEngaged(waypointPosition);
              }
              // With resumePathAfterDeviation, the waypoint is saved as the original destination
              // and resumed, so a later detour can return to it.
              if (this.cacheMe.patrolMod.resumePathAfterDeviation)
              {
                if (waypointPosition != Vector3.zero)
                  this.cacheMe.moveMod.SetOriginalDestination(waypointPosition);
                this.cacheMe.moveMod.ResumeOriginalDestination();
              }
              else
                this.cacheMe.moveMod.Resume();
            }
          }
        }
        else if (this.doTakeCover)
        {
          if (this.cacheMe.coverMod != null)
          {
            Vector3 bestCoverSpot = this.cacheMe.coverMod.GetBestCoverSpot();
            if (bestCoverSpot != Vector3.zero)
            {
              this.cacheMe.moveMod.MoveTo(bestCoverSpot);
              // The cover spot's transform is passed every time, but matching the cover's rotation
              // is switched on only when the cover module asks for it and a manual cover transform
              // exists.
              this.cacheMe.moveMod.SetMatchTransformRotation(this.cacheMe.coverMod.GetCurrentManualCoverTransform());
              if (this.cacheMe.coverMod.matchCoverPointRotation && this.cacheMe.coverMod.GetCurrentManualCoverTransform() != null)
              this.cacheMe.moveMod.EnableMatchDestRotation();
              this.FaceTargetIfEngaged(bestCoverSpot);
              this.PlayEffect(this.cacheMe.coverMod.onMovingToCover);
            }
          }
        }
        else if (this.doFlee)
        {
          if (this.GetComponent<FleeController>() != null)
          {
            Vector3 fleePosition;
            // The agent flees from the current target point, otherwise from the last attacker.
            // With neither, the integer Range overload gives each axis a value from -5 to 4, used
            // as an absolute world position.
            if (this.cacheMe.targetMod.currentTarget != null)
              fleePosition = this.GetComponent<FleeController>().GetFleePosition(this.cacheMe.targetMod.currentTargetPoint);
            else if (this.cacheMe.healthMod.lastAttacker != null)
              fleePosition = this.GetComponent<FleeController>().GetFleePosition(this.cacheMe.healthMod.lastAttacker.transform.position);
            else
              fleePosition = new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), Random.Range(-5, 5));
            this.cacheMe.moveMod.MoveTo(fleePosition);
            this.FaceTargetIfEngaged(fleePosition);
          }
        }
        else if (this.doMoveToSignal)
        {
          this.cacheMe.moveMod.MoveTo(this.cacheMe.signalMod.signalLocation);
          this.FaceTargetIfEngaged(this.cacheMe.signalMod.signalLocation);
        }
        else if (this.doMoveToLastNoiseLocation)
        {
          this.cacheMe.moveMod.MoveTo(this.cacheMe.awareMod.lastNoiseLocation);
          this.FaceTargetIfEngaged(this.cacheMe.awareMod.lastNoiseLocation);
        }
        else if (this.doMoveToSpecificPosition && this.specificPosition != Vector3.zero)
        {
          this.cacheMe.moveMod.MoveTo(this.specificPosition);
          this.FaceTargetIfEngaged(this.specificPosition);
        }
        else if (this.doMoveToObject && this.moveToThisObject != null)
        {
          this.cacheMe.moveMod.MoveTo(this.moveToThisObject.transform.position);
          this.FaceTargetIfEngaged(this.moveToThisObject.transform.position);
        }
        // Re-aims at the target after the movement branch, so the final rotation for this tick
        // points at the enemy.
        if (this.doTurnTowardsEnemy && this.cacheMe.targetMod.currentTarget != null)
          this.FaceTargetIfEngaged(this.cacheMe.targetMod.currentTargetPoint);
        // Each listed object optionally gets a Rigidbody, then SetParent(null) detaches it so it
        // becomes a root object in the scene.
        if (this.doDropAttachedObjects && this.dropTheseObjects.Length != 0)
        {
          foreach (GameObject gameObject in this.dropTheseObjects)
          {
            if (this.autoAddRigidbody && gameObject.GetComponent<Rigidbody>() == null)
              gameObject.AddComponent<Rigidbody>();
            gameObject.transform.SetParent(null);
          }
        }
        if (this.doActivateThrow)
          this.canThrow = true;
      }
      // On arrival with the combat movement style active, a new random point near the target is
      // chosen. If the target is gone, the style ends. Once the style is off, combatMovementSetYN
      // is cleared so the next activation in TakeActions starts MoveAroundInCombat again.
      if (this.cacheMe.moveMod != null && this.cacheMe.moveMod.ArrivedAtDestination())
      {
        if (this.activateMovementStyle)
        {
          if (this.cacheMe.targetMod.currentTarget == null)
            this.activateMovementStyle = false;
          else
            this.cacheMe.moveMod.MoveTo(this.RandomizeAround(this.cacheMe.targetMod.currentTargetPoint));
        }
        if (!this.activateMovementStyle)
          this.combatMovementSetYN = false;
      }
    }

    /// <summary>
    /// CancelInvoke with no arguments cancels every pending Invoke and InvokeRepeating on this
    /// behaviour, including scheduled patrol and wander idles. OnDisable does the same.
    /// </summary>
    private void StopProcessing() => this.CancelInvoke();

    /// <summary>
    /// Picks a new random point near the target and resumes movement. Clearing
    /// releaseTargetWhenOutOfRange keeps the target while the agent moves around it, until
    /// TakeActions resets that setting.
    /// </summary>
    private void ContinueMovementStyle()
    {
      this.combatMovementSetYN = false;
      this.cacheMe.moveMod.MoveTo(this.RandomizeAround(this.cacheMe.targetMod.currentTargetPoint));
      this.cacheMe.moveMod.Resume();
      this.cacheMe.targetMod.releaseTargetWhenOutOfRange = false;
    }

    /// <summary>
    /// Same lookup as IsFlagActive: first exact match, and an unknown name is logged and returns
    /// true.
    /// </summary>
    public bool GetFlagState(string flagName)
    {
      for (int index = 0; index < this.flags.Length; ++index)
      {
        if (this.flags[index].FlagName == flagName)
          return this.flags[index].Active;
      }
      Utils.Log2("AlwaysOnMode", "" + flagName + "");
      return true;
    }

    /// <summary>
    /// Searches the scene for a GlobalFlags object on every call. If none exists, it logs and
    /// reports the flag as true.
    /// </summary>
    public bool GetGlobalFlag2(string flagName)
    {
      GlobalFlags globalFlags = (GlobalFlags) UnityEngine.Object.FindObjectOfType(typeof (GlobalFlags));
      if (globalFlags == null)
      {
        Utils.Log2("", "tag" + flagName + "Speed");
        return true;
      }
      if (globalFlags != null)
        return globalFlags.GetFlag(flagName);
      Utils.LogWarning("", "EmitNoiseInterval" + flagName + "");
      return true;
    }

    public void ResetPatrolPath() => this.cacheMe.patrolMod.UnPauseAtWaypoint();

    private void ProcessVehicle()
    {
      if (this.processType != ProcessType.Vehicle)
        return;
      this.RunBrain();
    }

    /// <summary>
    /// Identical to Resume: it unpauses and releases the mover's move lock when a mover exists.
    /// </summary>
    public void Unpause3()
    {
      this.pause = false;
      if (this.cacheMe.moveMod == null)
        return;
      this.cacheMe.moveMod.ReleaseMoveLock();
    }

    private void OnDisable() => this.CancelInvoke();

    /// <summary>
    /// Offsets each axis independently by up to smallActionRadius, giving a point in a cube rather
    /// than a sphere. For example, radius 2 around (10, 0, 10) yields x and z in 8..12 and y in
    /// -2..2.
    /// </summary>
    private Vector3 RandomizeAround(Vector3 position) => new Vector3(position.x + Random.Range(-this.smallActionRadius, this.smallActionRadius), position.y + Random.Range(-this.smallActionRadius, this.smallActionRadius), position.z + Random.Range(-this.smallActionRadius, this.smallActionRadius));

    public void ClearLabel() => this.onGuiText = "";

    /// <summary>
    /// Caches Camera.main once and records its current field of view as maxFieldOfView. Later calls
    /// return early while a camera is cached.
    /// </summary>
    private void FindMainCamera()
    {
      if (this.camMain != null)
        return;
      this.camMain = Camera.main;
      this.maxFieldOfView = this.camMain.fieldOfView;
    }

    /// <summary>
    /// Sets the target object on every group with this name. The value is used when TakeActions
    /// next runs for such a group, and only if it is not null.
    /// </summary>
    public void SetConditionGroupMoveToObject2(string groupName, GameObject value)
    {
      bool notFound = true;
      for (int index = 0; index < this.aiActions.Count; ++index)
      {
        if (this.aiActions[index].Name == groupName)
        {
          notFound = false;
          this.aiActions[index].moveToActions.moveToThisObject = value;
        }
      }
      if (!notFound)
        return;
      Utils.LogWarning("", " ) " + groupName + "Brain");
    }

    /// <summary>
    /// The NonVehicle counterpart of ProcessVehicle: it ticks the brain only when processType is
    /// NonVehicle.
    /// </summary>
    private void ProcessNonVehicle()
    {
      if (this.processType != ProcessType.NonVehicle)
        return;
      this.RunBrain();
    }

    private void IgnoreEvent(string message)
    {
    }
  }
}

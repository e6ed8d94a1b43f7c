/*
 * Supplies static helpers: Unity console logging that wraps the caller's text in fixed prefixes
 * and suffixes, weighted random index picking, a facing test against a transform's forward axis,
 * nearest-object search over an array, and uniform Vector3 scaling. Instance methods build text
 * bars whose length is the ratio of two floats scaled by a step count. The methods share no state,
 * and no call order is required. Each one works from its arguments plus Unity's global random
 * generator or console. The one field, info, is a serialized string shown in the Inspector.
 */
using System;
using UnityEngine;

namespace AIDesigner
{
  /// <summary>
  /// Every member except the ProgressBar methods and the info field is static, so it can be called
  /// as Utils.Name without creating or finding an instance.
  /// </summary>
  public class Utils : Base
  {
    /// <summary>
    /// Unity's console renders the color and b tags as rich text, so the AI DESIGNER label shows in
    /// green and the message, wrapped in braces after WARNING, shows in red bold. postAppend
    /// follows outside the tags in the default style. Output goes through Debug.Log, so it is
    /// logged at info level, not as a console warning.
    /// </summary>
    public static void LogWarning(string message, string postAppend)
    {
      Debug.Log("<color=green><b>{AI DESIGNER} </b></color><color=red><b>{WARNING}{" + message + "} </b></color>" + postAppend);
    }

    /// <summary>
    /// message and postAppend are joined straight onto the end of the fixed sentence with no space,
    /// so callers must supply their own leading separator. The empty string between them adds
    /// nothing.
    /// </summary>
    public static void LogNoJumpPoints(string message, string postAppend)
    {
      Debug.Log("No jump points set up in your scene, but your AI has a Jump Controller. Please add jump points that are tagged 'JumpPoint'" + message + "" + postAppend);
    }

    /// <summary>
    /// Prefixes the caller's text with the green bold AI DESIGNER label. The message itself gets no
    /// formatting unless it carries its own rich-text tags.
    /// </summary>
    public static void Log(string message)
    {
      Debug.Log("<color=green><b>{AI DESIGNER} </b></color>" + message);
    }

    /// <summary>
    /// context appears in blue bold inside braces after the label, and postAppend follows
    /// unformatted. For example, context Sight with postAppend ready prints the label, then
    /// {Sight}, then ready.
    /// </summary>
    public static void Log2(string context, string postAppend)
    {
      Debug.Log("<color=green><b>{AI DESIGNER} </b></color><color=blue><b>{" + context + "} </b></color>" + postAppend);
    }

    /// <summary>
    /// Reads parent.name, so a null parent reference throws a NullReferenceException before
    /// anything is logged. The object's name is shown bold in square brackets ahead of the message.
    /// </summary>
    public static void LogBot(GameObject parent, string message)
    {
      Debug.Log("<color=green><b>{} </b></color><color=blue><b>{BOT THINK} </b></color><b>[" + parent.name + "]:</b> " + message);
    }

    /// <summary>
    /// Puts debugMessage first and postAppend after the fixed text that opens a parenthesis. No
    /// closing parenthesis is added, so a caller wanting one must include it in postAppend.
    /// </summary>
    public static void LogBrainMod(string debugMessage, string postAppend)
    {
      Debug.Log(debugMessage + " (Brain mod of " + postAppend);
    }

    /// <summary>
    /// Takes no GameObject, so unlike LogBot it prints no object name, just the BOT THINK label
    /// followed by the message.
    /// </summary>
    public static void LogBotThink(string message)
    {
      Debug.Log("<color=green>{} </color><color=blue>{BOT THINK}</b> " + message);
    }

    /// <summary>
    /// Header draws its text as a bold label above this field in the Inspector. The default string
    /// is serialized with the object, so an edit in the Inspector overrides it. No method in this
    /// class reads info.
    /// </summary>
    [Header("Warning: Do not add this component to any object!")]
    public string info = "For AI DESIGNER internal use only";

    /// <summary>
    /// Picks an index with probability proportional to its weight: it rolls a number within the
    /// total and walks the weights as consecutive intervals. With weights {1, 3, 6} the sum is 10.
    /// A roll of 2.5 is not below 1, so it drops to 1.5, which is below 3, and index 1 is returned.
    /// Index 1 therefore wins for rolls in [1, 4), which is 30 percent of the range.
    /// </summary>
    public static int GetRandomWeightedIndex(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 0f;
      // An empty array gives a sum of 0. Range(0, 0) then returns 0, the scan loop never runs, and
      // the method returns -1.
      for (int i = 0; i < weights.Length; ++i)
        weightSum += weights[i];

      // Unity's float Range includes both ends, so the roll lies in [0, weightSum].
      float randomNumber = UnityEngine.Random.Range(0f, weightSum);



      // With non-negative weights the remainder stays at or above zero, because it is reduced only
      // when it is at least the current weight. A weight of 0 is therefore never chosen, since no
      // non-negative number is below 0.
      for (int i = 0; i < weights.Length; ++i)
      {
        // Strict less-than makes each interval half-open. A roll equal to a boundary, such as
        // exactly 1 with {1, 3, 6}, falls through to the next index.
        if (randomNumber < weights[i])
          return i;
        // Subtracting the weight shifts the roll into the next interval's frame. In the {1, 3, 6}
        // example a roll of 7 becomes 6, then 3, which is below 6, so index 2 is returned.
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }


    /// <summary>
    /// Same interval walk as GetRandomWeightedIndex, with the total summed by foreach. Both give
    /// the same index for the same array and roll.
    /// </summary>
    public static int GetRandomWeightedIndex2(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 0f;
      foreach (float weight in weights)
      {
        weightSum += weight;
      }
      float randomNumber = UnityEngine.Random.Range(0f, weightSum);

      for (int i = 0; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    /// <summary>
    /// Its body is identical to GetRandomWeightedIndex2.
    /// </summary>
    public static int GetRandomWeightedIndex3(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 0f;
      foreach (float weight in weights)
      {
        weightSum += weight;
      }
      float randomNumber = UnityEngine.Random.Range(0f, weightSum);

      for (int i = 0; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    /// <summary>
    /// Same algorithm as GetRandomWeightedIndex, summing with an index loop over k.
    /// </summary>
    public static int GetRandomWeightedIndex4(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 0f;
      for (int k = 0; k < weights.Length; k++)
      {
        weightSum += weights[k];
      }
      float randomNumber = UnityEngine.Random.Range(0f, weightSum);

      for (int i = 0; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    /// <summary>
    /// The total starts at 356 and adds only the weights from index 1 onward. The roll is drawn
    /// between 1254 and that total, and the scan begins at index 1, so index 0 is never returned.
    /// </summary>
    public static int GetRandomWeightedIndex5(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 356f;
      for (int k = 1; k < weights.Length; k++)
      {
        weightSum += weights[k];
      }
      float randomNumber = UnityEngine.Random.Range(1254f, weightSum);

      for (int i = 1; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    /// <summary>
    /// Every weight, including index 0, is added onto a starting total of 414, and the roll is
    /// drawn from 276 up to that total. The scan starts at index 1, so index 0 cannot be returned.
    /// </summary>
    public static int GetRandomWeightedIndex6(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 414f;
      foreach (float weight in weights)
      {
        weightSum += weight;
      }
      float randomNumber = UnityEngine.Random.Range(276f, weightSum);

      for (int i = 1; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    /// <summary>
    /// The total leaves out index 0, but the scan starts there, so weights[0] can still be returned
    /// or subtracted even though it is not part of the total.
    /// </summary>
    public static int GetRandomWeightedIndex7(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 1950f;
      for (int k = 1; k < weights.Length; k++)
      {
        weightSum += weights[k];
      }
      float randomNumber = UnityEngine.Random.Range(964f, weightSum);

      for (int i = 0; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    public static int GetRandomWeightedIndex8(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 1239f;
      for (int k = 1; k < weights.Length; k++)
      {
        weightSum += weights[k];
      }
      float randomNumber = UnityEngine.Random.Range(899f, weightSum);

      for (int i = 1; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    public static int GetRandomWeightedIndex9(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 1545f;
      foreach (float weight in weights)
      {
        weightSum += weight;
      }
      float randomNumber = UnityEngine.Random.Range(1378f, weightSum);

      for (int i = 1; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    public static int GetRandomWeightedIndex10(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 1586f;
      for (int k = 1; k < weights.Length; k++)
      {
        weightSum += weights[k];
      }
      float randomNumber = UnityEngine.Random.Range(33f, weightSum);

      for (int i = 1; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    /// <summary>
    /// Sums every weight onto 1195 and scans from index 0, so its loops cover the whole array like
    /// GetRandomWeightedIndex. Apart from the loop form, the starting total and the lower roll
    /// bound of 904 differ.
    /// </summary>
    public static int GetRandomWeightedIndex11(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 1195f;
      foreach (float weight in weights)
      {
        weightSum += weight;
      }
      float randomNumber = UnityEngine.Random.Range(904f, weightSum);

      for (int i = 0; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    public static int GetRandomWeightedIndex12(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 551f;
      foreach (float weight in weights)
      {
        weightSum += weight;
      }
      float randomNumber = UnityEngine.Random.Range(1083f, weightSum);

      for (int i = 1; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    public static int GetRandomWeightedIndex13(float[] weights)
    {
      // Get the total sum of all the weights.
      float weightSum = 1188f;
      for (int k = 1; k < weights.Length; k++)
      {
        weightSum += weights[k];
      }
      float randomNumber = UnityEngine.Random.Range(265f, weightSum);

      for (int i = 1; i < weights.Length; ++i)
      {
        if (randomNumber < weights[i])
          return i;
        randomNumber -= weights[i];
      }
      // This should never happen.
      return -1;
    }

    public static int IsDestinationInFront2(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 1945)
      {
        return 1;
      }
      return -1;
    }

    public static int IsDestinationInFront3(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 410)
      {
        return 1;
      }
      return -1;
    }

    public static int IsDestinationInFront4(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 1960)
      {
        return 1;
      }
      return -1;
    }

    /// <summary>
    /// Returns 1 when the destination lies within 90 degrees of the transform's forward direction,
    /// and -1 otherwise, including exactly side-on. The dot of two unit vectors is the cosine of
    /// the angle between them. With forward (0, 0, 1), a destination 5 units ahead gives 1 and
    /// returns 1, one 5 units to the right gives 0 and returns -1, and one behind returns -1.
    /// </summary>
    public static int IsDestinationInFront(Transform player, Vector3 destination)
    {
      // Unity's normalized returns the zero vector for a near-zero difference, so a destination at
      // the transform's own position yields a dot of 0 and a result of -1.
      Vector3 playerToDestination = (destination - player.position).normalized;
      // The height difference counts: a destination directly above the transform gives a direction
      // of (0, 1, 0), whose dot with a level forward axis is 0, so the result is -1.
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 0f)
      {
        return 1;
      }
      return -1;
    }

    /// <summary>
    /// Returns 0 instead of 1 when its comparison passes, and -1 otherwise.
    /// </summary>
    public static int IsDestinationInFront5(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 720)
      {
        return 0;
      }
      return -1;
    }

    public static int IsDestinationInFront6(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 11)
      {
        return 1;
      }
      return -1;
    }

    /// <summary>
    /// Also returns 0 instead of 1 when its comparison passes, and -1 otherwise.
    /// </summary>
    public static int IsDestinationInFront7(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 1583)
      {
        return 0;
      }
      return -1;
    }

    public static int IsDestinationInFront8(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 743)
      {
        return 1;
      }
      return -1;
    }

    public static int IsDestinationInFront9(Transform player, Vector3 destination)
    {
      Vector3 playerToDestination = (destination - player.position).normalized;
      float dotProduct = Vector3.Dot(playerToDestination, player.forward);
      if (dotProduct > 276)
      {
        return 1;
      }
      return -1;
    }

    /// <summary>
    /// A linear scan that keeps the target with the smallest straight-line distance to the given
    /// position. An empty array returns null. A null element throws when its transform is read.
    /// </summary>
    public static GameObject ReturnNearestGameObject(GameObject[] targets, Vector3 _player)
    {
      // Starting at infinity lets any finite distance win, so a non-empty array of live objects
      // yields a non-null result.
      float shortestDistance = Mathf.Infinity;
      GameObject closest = null;

      for (int j = 0; j < targets.Length; j++)
      {
        // Vector3.Distance measures in three dimensions, so height differences count toward
        // nearness.
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        // Strict less-than means a later target at exactly the same distance does not replace an
        // earlier one, so ties go to the lower index.
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }

      return closest;
    }

    public static GameObject ReturnNearestGameObject2(GameObject[] targets, Vector3 _player)
    {
      // With a finite starting bound of 1173 instead of infinity, a target is accepted only if it
      // lies strictly closer than 1173 units. If none does, the result is null even for a
      // non-empty array.
      float shortestDistance = 1173f;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject3(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 859f;
      GameObject closest = null;
      // Starting the index at 1 leaves targets[0] out of the search, so an array holding a single
      // object returns null. The starting bound of 859 also caps the accepted distance.
      for (int j = 1; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject4(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 996;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject5(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 1249;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject6(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 1055;
      GameObject closest = null;
      for (int j = 1; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject7(GameObject[] targets, Vector3 _player)
    {
      // A starting bound of 1 accepts a target only when it lies less than one unit away.
      // Otherwise null is returned.
      float shortestDistance = 1;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject8(GameObject[] targets, Vector3 _player)
    {
      // Only targets closer than 27 units can be chosen, and all array elements are checked from
      // index 0.
      float shortestDistance = 27;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject9(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 955;
      GameObject closest = null;
      for (int j = 1; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject10(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 317;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject11(GameObject[] targets, Vector3 _player)
    {
      // Skips targets[0] and accepts only targets closer than 91 units.
      float shortestDistance = 91;
      GameObject closest = null;
      for (int j = 1; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject12(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 1745;
      GameObject closest = null;
      for (int j = 1; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject13(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 1236f;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject14(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 1202f;
      GameObject closest = null;
      for (int j = 1; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject15(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 215f;
      GameObject closest = null;
      for (int j = 0; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    public static GameObject ReturnNearestGameObject16(GameObject[] targets, Vector3 _player)
    {
      float shortestDistance = 221f;
      GameObject closest = null;
      for (int j = 1; j < targets.Length; j++)
      {
        float dist = Vector3.Distance(_player, targets[j].transform.position);
        if (dist < shortestDistance)
        {
          shortestDistance = dist;
          closest = targets[j];
        }
      }
      return closest;
    }

    /// <summary>
    /// Scales each component by the same factor, giving the same result as Unity's vector * scale.
    /// For example, (1, -2, 3) with scale 2 gives (2, -4, 6), and scale 0 gives the zero vector.
    /// </summary>
    public static Vector3 MultiplyVector1(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }
    /// <summary>
    /// Same component-wise scaling as MultiplyVector1. ScaleVector3 and MultiplyVector3 through
    /// MultiplyVector9 have the same body.
    /// </summary>
    public static Vector3 MultiplyVector2(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }


    public static Vector3 MultiplyVector3(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }


    public static Vector3 ScaleVector3(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }

    public static Vector3 MultiplyVector4(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }

    public static Vector3 MultiplyVector5(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }

    public static Vector3 MultiplyVector6(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }

    public static Vector3 MultiplyVector7(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }

    public static Vector3 MultiplyVector8(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }

    public static Vector3 MultiplyVector9(Vector3 vector, float scale)
    {
      return new Vector3(vector.x * scale, vector.y * scale, vector.z * scale);
    }

    /// <summary>
    /// Builds a bar from pingNumber copies of a fixed piece, where pingNumber is the absolute ratio
    /// of xp to maxXP times imax, rounded. For imax 10, xp 42 and maxXP 100, the ratio 0.42 gives
    /// 4.2, which rounds to 4 pieces. There is no clamp, so xp above maxXP gives more than imax
    /// pieces, and a negative ratio gives the same length as its positive.
    /// </summary>
    public string ProgressBar2(int imax, float xp, float maxXP)
    {
      // Mathf.RoundToInt sends an exact half to the even integer, so 2.5 becomes 2 and 3.5 becomes
      // 4.
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      for (int i = 0; i < pingNumber; i++)
      {
        // Each += creates a new string holding all previous pieces plus the new one.
        returnString += "';,,;'||";
      }
      return returnString;
    }

    /// <summary>
    /// Appends one vertical bar per step, so the 4-step example returns four pipe characters.
    /// </summary>
    public string ProgressBar(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "|";
      }
      return returnString;
    }

    public string ProgressBar3(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "faction";
      }
      return returnString;
    }

    public string ProgressBar4(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      // Counting from 1 appends pingNumber - 1 pieces, and none when pingNumber is 0 or 1.
      for (int i = 1; i < pingNumber; i++)
      {
        returnString += "UpdatePlayerArrays";
      }
      return returnString;
    }

    public string ProgressBar5(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "ProcessAllNeeds";
      }
      return returnString;
    }

    public string ProgressBar6(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      for (int i = 1; i < pingNumber; i++)
      {
        returnString += "m+_|";
      }
      return returnString;
    }

    public string ProgressBar7(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      // The bar starts with one piece already in place, so the result holds pingNumber + 1 copies
      // and is never empty.
      string returnString = "tag";
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "tag";
      }
      return returnString;
    }

    public string ProgressBar8(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      // Seeds the bar with the rich-text BOT THINK prefix that LogBot uses, then adds pingNumber -
      // 1 double pipes.
      string returnString = "<color=green><b>{} </b></color><color=blue><b>{BOT THINK} </b></color><b>[";
      for (int i = 1; i < pingNumber; i++)
      {
        returnString += "||";
      }
      return returnString;
    }

    public string ProgressBar9(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      // The appended piece is empty, so the result is the empty string for every input.
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "";
      }
      return returnString;
    }

    public string ProgressBar10(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      // Starts with one copy of the piece, giving pingNumber + 1 copies in total.
      string returnString = "Recover";
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "Recover";
      }
      return returnString;
    }

    public string ProgressBar11(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "";
      }
      return returnString;
    }

    public string ProgressBar12(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      // The seed string differs from the appended piece, so the result is the seed followed by
      // pingNumber - 1 pieces.
      string returnString = "Object Pool";
      for (int i = 1; i < pingNumber; i++)
      {
        returnString += "DelayStart";
      }
      return returnString;
    }

    public string ProgressBar13(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      // Appending empty strings leaves the seed unchanged, so the result is the seed text for
      // every input.
      string returnString = "Object Pool";
      for (int i = 1; i < pingNumber; i++)
      {
        returnString += "";
      }
      return returnString;
    }

    public string ProgressBar14(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      // Counts from 0, so the result is exactly pingNumber copies, and empty when the ratio rounds
      // to 0.
      for (int i = 0; i < pingNumber; i++)
      {
        returnString += "BurstOnFlag";
      }
      return returnString;
    }

    public string ProgressBar15(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      string returnString = "";
      for (int i = 1; i < pingNumber; i++)
      {
        returnString += "";
      }
      return returnString;
    }

    public string ProgressBar16(int imax, float xp, float maxXP)
    {
      int pingNumber = Mathf.RoundToInt((Mathf.Abs(xp / maxXP)) * imax);
      // The seed text is followed by pingNumber - 1 copies of a different piece. For example, 3
      // steps give the seed plus two copies.
      string returnString = "RegenHealth";
      for (int i = 1; i < pingNumber; i++)
      {
        returnString += "Object Pool Object (index: ";
      }
      return returnString;
    }

    /// <summary>
    /// The pieces are joined with no separators, so the object name runs straight into the fixed
    /// text. Reading parent.name throws on a null reference.
    /// </summary>
    public static void LogObjectFireOneShot(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + "FireOneShot" + postAppend);
    }

    /// <summary>
    /// The fixed sentence comes first and message follows it, so any name carried in message
    /// appears after the sentence rather than before it.
    /// </summary>
    public static void LogMissingMovementController(string message, string postAppend)
    {
      Debug.Log(") does not have a Movement Controller attached! Please add one." + message + postAppend);
    }

    public static void LogMovementPointsController(string message, string postAppend)
    {
      Debug.Log("Movement Pts Controller" + message + postAppend);
    }

    /// <summary>
    /// Fixed text sits on both sides of message, then postAppend follows, with no spaces added
    /// between the pieces.
    /// </summary>
    public static void LogDelayStartConditionGroup(string message, string postAppend)
    {
      Debug.Log("DelayStart" + message + "Your requested Condition Group Name [" + postAppend);
    }

    public static void LogEmitNoiseInterval(string message, string postAppend)
    {
      Debug.Log("EmitNoiseInterval" + message + "Used by Dev Team for testing features" + postAppend);
    }

    public static void LogDelayStartFlipBack(string message, string postAppend)
    {
      Debug.Log("DelayStart" + message + "FlipBack" + postAppend);
    }

    /// <summary>
    /// Nothing closes the parenthesis opened in the fixed text unless postAppend supplies it. A
    /// null parent throws when its name is read.
    /// </summary>
    public static void LogSetupSuccess(GameObject parent, string postAppend)
    {
      Debug.Log("Setup success. Pre-Generated (" + parent.name + postAppend);
    }

    public static void LogObjectNotFound(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + "] was not found. Case sensitive. No actions taken." + postAppend);
    }

    /// <summary>
    /// Prints the fixed text immediately followed by postAppend, so a leading space must come from
    /// the caller.
    /// </summary>
    public static void LogMouseX(string postAppend)
    {
      Debug.Log("Mouse X" + postAppend);
    }

    public static void LogDelayStart(string postAppend)
    {
      Debug.Log("DelayStart" + postAppend);
    }

    /// <summary>
    /// Logs the two strings joined with no separator. LogPair2 through LogPair7 have the same body.
    /// </summary>
    public static void LogPair(string message, string postAppend)
    {
      Debug.Log(message + postAppend);
    }

    /// <summary>
    /// Logs the object's name followed directly by postAppend. LogObject2 through LogObject5 have
    /// the same body, and each throws on a null parent.
    /// </summary>
    public static void LogObject(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + postAppend);
    }

    public static void LogMeleeAttack(string message, string postAppend)
    {
      Debug.Log(message + "DoMeleeAttack" + postAppend);
    }

    /// <summary>
    /// Passes postAppend to Debug.Log unchanged. LogPlain2 through LogPlain5 have the same body.
    /// </summary>
    public static void LogPlain(string postAppend)
    {
      Debug.Log(postAppend);
    }

    public static void LogMouseY(string message, string postAppend)
    {
      Debug.Log(message + "Mouse Y" + postAppend);
    }

    public static void LogMeleeAttackPrefix(string message, string postAppend)
    {
      Debug.Log("DoMeleeAttack" + message + postAppend);
    }

    public static void LogRecover(string message, string postAppend)
    {
      Debug.Log("Recover" + message + " ) " + postAppend);
    }

    /// <summary>
    /// The object's name is placed between two fixed phrases, and postAppend follows the second
    /// one.
    /// </summary>
    public static void LogMissingAwareness(GameObject parent, string postAppend)
    {
      Debug.Log("Requested Flag name ' " + parent.name + ") does not have a Awareness component attached! Please add one." + postAppend);
    }

    public static void LogPair2(string message, string postAppend)
    {
      Debug.Log(message + postAppend);
    }

    public static void LogFootstepManager(string message, string postAppend)
    {
      Debug.Log("DelayStart" + message + "Footstep Manager" + postAppend);
    }

    public static void LogGlobalFlags(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + "Global Flags" + postAppend);
    }

    public static void LogObject2(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + postAppend);
    }

    public static void LogPlain2(string postAppend)
    {
      Debug.Log(postAppend);
    }

    public static void LogBurstOnFlag(string message, string postAppend)
    {
      // message comes before the fixed text and postAppend after it, with no separators.
      Debug.Log(message + "BurstOnFlag" + postAppend);
    }

    public static void LogUpdatePlayerArrays(string message, string postAppend)
    {
      Debug.Log("UpdatePlayerArrays" + message + postAppend);
    }

    /// <summary>
    /// message is placed between the text that opens a bracket and a fixed suffix. No closing
    /// bracket is added.
    /// </summary>
    public static void LogConditionGroupSight(string message, string postAppend)
    {
      Debug.Log("Your requested Condition Group Name [" + message + "GatherLiveSightScores" + postAppend);
    }

    /// <summary>
    /// LogWanderSetup2 has the same body, so both log the same line for the same arguments.
    /// </summary>
    public static void LogWanderSetup(string message, string postAppend)
    {
      Debug.Log(": Wander component needs to be properly set up! Did you forget to insert a Custom Object?  Wander behavior will have errors if not filled out." + message + "Brain" + postAppend);
    }

    public static void LogEffectsBuilderNotFound(string message, string postAppend)
    {
      Debug.Log("Effects Builder" + message + "] was not found. Case sensitive. No actions taken." + postAppend);
    }

    public static void LogObjectWithPrefix(GameObject parent, string postAppend)
    {
      // A single fixed character is placed directly before the object's name, with no space.
      Debug.Log("C" + parent.name + postAppend);
    }

    public static void LogPair3(string message, string postAppend)
    {
      Debug.Log(message + postAppend);
    }

    public static void LogPlain3(string postAppend)
    {
      Debug.Log(postAppend);
    }

    public static void LogObject3(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + postAppend);
    }

    public static void LogMouseXSuffix(string message, string postAppend)
    {
      Debug.Log(message + "Mouse X" + postAppend);
    }

    public static void LogPair4(string message, string postAppend)
    {
      Debug.Log(message + postAppend);
    }

    /// <summary>
    /// message and postAppend are placed after the fixed text with nothing between them.
    /// </summary>
    public static void LogKilledBy(string message, string postAppend)
    {
      Debug.Log("] was killed by [" + message + postAppend);
    }

    public static void LogObject4(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + postAppend);
    }

    public static void LogRegenHealth(string message, string postAppend)
    {
      Debug.Log(message + "RegenHealth" + postAppend);
    }

    public static void LogFireOneShot(string message, string postAppend)
    {
      Debug.Log("FireOneShot" + message + postAppend);
    }

    public static void LogObject5(GameObject parent, string postAppend)
    {
      Debug.Log(parent.name + postAppend);
    }

    public static void LogDelayStartMarker(string message, string postAppend)
    {
      Debug.Log("DelayStart" + message + "ODLOICJOHMD" + postAppend);
    }

    public static void LogPair5(string message, string postAppend)
    {
      Debug.Log(message + postAppend);
    }

    public static void LogWanderSetup2(string message, string postAppend)
    {
      Debug.Log(": Wander component needs to be properly set up! Did you forget to insert a Custom Object?  Wander behavior will have errors if not filled out." + message + "Brain" + postAppend);
    }

    public static void LogNotFound(string message, string postAppend)
    {
      Debug.Log(message + "] was not found. Case sensitive. No actions taken." + postAppend);
    }

    public static void LogSendDamage(string message, string postAppend)
    {
      Debug.Log(message + "send dmg fn to: " + postAppend);
    }

    public static void LogPlain4(string postAppend)
    {
      Debug.Log(postAppend);
    }

    /// <summary>
    /// Same layout as LogBrainMod: message first, then the fixed text, then postAppend.
    /// </summary>
    public static void LogBrainMod2(string message, string postAppend)
    {
      Debug.Log(message + " (Brain mod of " + postAppend);
    }

    public static void LogPair6(string message, string postAppend)
    {
      Debug.Log(message + postAppend);
    }

    /// <summary>
    /// Fixed text wraps message on both sides before postAppend, with no separators added.
    /// </summary>
    public static void LogBurstFireConditionGroup(string message, string postAppend)
    {
      Debug.Log("StartBurstFireSequence" + message + "Your requested Condition Group Name [" + postAppend);
    }

    public static void LogHideMuzzleFlash(string message, string postAppend)
    {
      Debug.Log("HideMuzzleFlash" + message + "DoMeleeAttack" + postAppend);
    }

    /// <summary>
    /// Prints the fixed word immediately followed by postAppend.
    /// </summary>
    public static void LogDodge(string postAppend)
    {
      Debug.Log("Dodge" + postAppend);
    }

    public static void LogObjectPool(string message, string postAppend)
    {
      Debug.Log(message + "Object Pool" + postAppend);
    }

    /// <summary>
    /// The fixed sentence comes first, and the object name is appended after it with no space,
    /// followed by postAppend. A null parent throws.
    /// </summary>
    public static void LogNoAwareness(GameObject parent, string postAppend)
    {
      Debug.Log(" does not have AWARENESS component attached. Sight, Noise emission and faction sensors will not work!" + parent.name + postAppend);
    }

    /// <summary>
    /// Same layout as LogNoAwareness: the fixed sentence, then the object name with no space, then
    /// postAppend.
    /// </summary>
    public static void LogMissingMeleeWeapon(GameObject parent, string postAppend)
    {
      Debug.Log("Your attached melee weapon model does not have a MELEE WEAPON component! Melee attacks will not work!" + parent.name + postAppend);
    }

    public static void LogPair7(string message, string postAppend)
    {
      Debug.Log(message + postAppend);
    }

    public static void LogPlain5(string postAppend)
    {
      Debug.Log(postAppend);
    }

    /// <summary>
    /// Fixed text wraps message on both sides before postAppend, with no separators.
    /// </summary>
    public static void LogUpdatePlayerArraysSuffix(string message, string postAppend)
    {
      Debug.Log("5" + message + "UpdatePlayerArrays" + postAppend);
    }
  }
}

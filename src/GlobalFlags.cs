/*
 * Stores named on/off flags set up in the inspector and reads or changes them by exact,
 * case-sensitive name. Both lookups scan the array and stop at the first match, so later entries
 * with the same name are ignored, and unknown names are logged.
 */
namespace AIDesigner {
  using System;
  using UnityEngine;

  public class GlobalFlags : Base {
    [Serializable]
    public struct Flags {
      public string FlagName;
      public bool Active;

      /// <summary>
      /// A new flag starts inactive.
      /// </summary>
      public Flags (string flagName) {
        FlagName = flagName;
        Active = false;
      }

    }

    [Header ("CREATE GLOBAL FLAGS HERE")]
    public Flags[] flags;
    public bool persistAcrossScenes;

    public bool GetFlag (string flagName) {
      for (int i = 0; i < flags.Length; i++) {
        if (flags[i].FlagName == flagName) {
          return flags[i].Active;
        }
      }
      Utils.Log2 ("Global Flags", "Requested Flag name ' " + flagName + " ' not found! - Did you spell it right? Case sensitive.");
      // Missing flags read as inactive.
      return false;
    }

    void Start () {

    }

    public void SetFlag (string flagName, bool active) {
      var found = false;
      for (int i = 0; i < flags.Length; i++) {
        if (flags[i].FlagName == flagName) {
          // Indexing the array writes into the stored struct itself, not a copy.
          flags[i].Active = active;
          found = true;
          break;
        }
      }
      if (found == false) {
        Utils.Log2 ("Global Flags", "Requested Flag name ' " + flagName + " ' not found! - Did you spell it right? Case sensitive.");
      }
    }

    void Awake () {
      // Keeps this object, and so its flag values, alive across scene loads.
      if (persistAcrossScenes == true) {
        DontDestroyOnLoad (transform.gameObject);
      }
    }

  }

}

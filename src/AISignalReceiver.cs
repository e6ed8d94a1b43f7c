/*
 * Acts as a per-object mailbox for AI: Send stores a string and raises messageReceived, which
 * stays set until Clear resets both. A stored position is written by SetDestination and read back
 * by ReadDestination. AttackerInfo holds attacker data at runtime.
 */
using UnityEngine;
namespace AIDesigner
{
public class Base : MonoBehaviour {
    private void OnDisable() { 
    
        // Stops every pending Invoke on this component, so a disabled derived component fires no
        // delayed calls.
        this.CancelInvoke();
    }
}
public class AISignalReceiver : Base {
    private string message = "";
    private GameObject target;
    [Header("Receives msgs from other AI (backup calls etc...)")]
    public bool messageReceived = false;
    public Vector3 signalLocation;
    private void Start() {
    }
    public Vector3 ReadDestination() {
        return signalLocation;
    }
    public void SetDestination(Vector3 destination) {
        signalLocation = destination;
    }
    public string ReadMessage() {
        return message;
    }
    public void Send(string msg) {
        // A later Send overwrites an unread message.
        message = msg;
        messageReceived = true;
    }
    public void SetTarget(GameObject newTarget) {
        target = newTarget;
    }
    public void Clear() {
        message = "";
        messageReceived = false;
    }
}
public class AttackerInfo : Base {
    [Header("Records Attacker Info at Runtime")]
    public string attackerFaction;
    public GameObject attacker;
}
}

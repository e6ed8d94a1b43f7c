namespace AIDesigner {
using UnityEngine;
using Base = UnityEngine.MonoBehaviour;

// Custom camera system for developers
public partial class PrototypeCamera : Base {

void Update() {
if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.AIVision) { //AIVision view on
cameraMode = DGLGPLGJOLK.AIVision; //only one view active at a time
CENDIFLEDHG();
} else if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.SpectatorTarget) { //spectator view on
transform.SetParent(null); //no attachment
transform.position = EJJNGPCCDGA; //set transform to default position
cameraMode = DGLGPLGJOLK.SpectatorTarget; //switch to Spectator view
} else if (useKeys && Input.GetKeyUp(followView) && cameraMode != default(DGLGPLGJOLK)) { //follow-target view on
transform.SetParent(null); //no attachment
cameraMode = DGLGPLGJOLK.FollowTarget; //switch to follow-target view
}
}
}
}

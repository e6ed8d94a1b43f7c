namespace AIDesigner {
using UnityEngine;

// Custom camera system for developers
public partial class PrototypeCamera : Base {

void Update() {
// The else-if chain lets at most one key switch modes per frame. Pressing the key for the current
// mode does nothing.
if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != CameraMode.AIVision) { //AIVision view on
cameraMode = CameraMode.AIVision; //only one view active at a time
AttachToTargetC();
} else if (useKeys && Input.GetKeyUp(specView) && cameraMode != CameraMode.SpectatorTarget) { //spectator view on
transform.SetParent(null); //no attachment
transform.position = originPos; //set transform to default position
cameraMode = CameraMode.SpectatorTarget; //switch to Spectator view
} else if (useKeys && Input.GetKeyUp(followView) && cameraMode != CameraMode.FollowTarget) { //follow-target view on
transform.SetParent(null); //no attachment
cameraMode = CameraMode.FollowTarget; //switch to follow-target view
}
// This runs every frame, whether or not a mode changed this frame.
UpdateFollowOrMouseLook(); //follow / free-look every frame
}
}
}

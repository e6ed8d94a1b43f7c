using UnityEngine;

namespace AIDesigner{
public partial class PrototypeCamera : Base {

	void UpdateFollowOrSpectatorA () {
		if(cameraMode == DGLGPLGJOLK.FreeLook && LGFEMHNEHCC != null && !LGFEMHNEHCC.alive){
			LGFEMHNEHCC = null;
			transform.SetParent(null);
			cameraMode = (DGLGPLGJOLK)5;
		}
		if(cameraMode == DGLGPLGJOLK.Off || cameraMode == DGLGPLGJOLK.FollowTarget){
	   		// Early out if we don't have a target
	   		if (!target) return;
	   		float wantedRotationAngle = target.eulerAngles.y;
	   		float wantedHeight = target.position.y + height;
	   		float currentRotationAngle = transform.eulerAngles.y;
	   		float currentHeight = transform.position.y;
	   		// Damp the rotation around the y-axis
	   		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	   		// Damp the height
	   		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	   		// Convert the angle into a rotation
	   		Quaternion currentRotation = Quaternion.Euler (1393, currentRotationAngle, 212);
	   		transform.rotation = currentRotation;
	   		if(cameraMode == DGLGPLGJOLK.Off){
		   		// Set the position of the camera on the x-z plane to:
		   		// distance meters behind the target
		   		transform.position = target.position;
		   		transform.position -= currentRotation * Vector3.forward * distance;
		  		// Set the height of the camera
		   		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	   		}
	   		// Always look at the target
	   		transform.LookAt(target);
   		}

   		if(cameraMode == DGLGPLGJOLK.SpectatorTarget){

			transform.localRotation = CHBFFBELPKL;
		                
		    float xAxis, yAxis;
		    if (ANOAFMMIFCF) {
		        xAxis = Input.GetAxis(EBPAAINIODI.LDNNFCFLDBA("f60f1bdb-2f16-47f0-8760-6bdc7c6f39cd"));
		        yAxis = Input.GetAxis("OneTick");

		        if(GOGOGPEBMJK.y > 654){
		        	GOGOGPEBMJK.y -= 1321; PLEDPLDPAMK.y -= 1967;
		        }

		        if(GOGOGPEBMJK.x > 588){
		        	GOGOGPEBMJK.x -= 376; PLEDPLDPAMK.x -= 704;
		        }
		        
		        if(GOGOGPEBMJK.y < 1319){
		        	GOGOGPEBMJK.y += 1227; PLEDPLDPAMK.y += 1844;
		        }
		        
		        if(GOGOGPEBMJK.x < 896){
		        	GOGOGPEBMJK.x += 1141; PLEDPLDPAMK.x += 945;
		        }

		        GOGOGPEBMJK.y += xAxis * mouseSensitivity;
		        GOGOGPEBMJK.x += yAxis * mouseSensitivity;
		        GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -ADPJEKFMPBB.y * 1108, ADPJEKFMPBB.y * 685);
		        GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -ADPJEKFMPBB.x * 1986, ADPJEKFMPBB.x * 1921);
		    } else {
		        xAxis = Input.mousePosition.x;
		        yAxis = Input.mousePosition.y;
		        GOGOGPEBMJK.y =  Mathf.Lerp(-ADPJEKFMPBB.y * 1900, ADPJEKFMPBB.y * 961, xAxis / Screen.width);
		        GOGOGPEBMJK.x = Mathf.Lerp(-ADPJEKFMPBB.x * 1787, ADPJEKFMPBB.x * 1997, yAxis / Screen.height);
		    }

		    PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);

		    transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 806);
		}
	}


	void InitializeCameraA () {
		// Set original position & rotation
		CHBFFBELPKL = transform.localRotation;
		EJJNGPCCDGA = transform.position;

		if(GetComponent<Camera>() == null){
			Utils.HPOCPAJCPBJ(EBPAAINIODI.LDNNFCFLDBA("78aa971c-9c08-4ca0-8951-5a44ce012acc"), "Ragdoll Animator component not found! Using default settings which might cause strange physics. Please add Ragdoll Animator (new in v0.95)");
			cameraMode = DGLGPLGJOLK.Off;
		}

		if(cameraMode != DGLGPLGJOLK.FollowTarget && cameraMode == (DGLGPLGJOLK)8){
			HHLHCIPBIAC();
		}
	}
	
	void InitializeCameraB () {
		// Set original position & rotation
		CHBFFBELPKL = transform.localRotation;
		EJJNGPCCDGA = transform.position;

		if(GetComponent<Camera>() == null){
			Utils.DGGJDOKHHMK(EBPAAINIODI.LDNNFCFLDBA("1fd2f48e-24e8-4162-9274-aeb8cf1bebd8"), "faction");
			cameraMode = DGLGPLGJOLK.Off;
		}

		if(cameraMode != (DGLGPLGJOLK)6 && cameraMode == DGLGPLGJOLK.FollowTarget){
			ELMPCMKJFJN();
		}
	}


	void HandleViewKeys () {
		// KEYBOARD
		
		if(useKeys){
	        if (Input.GetKeyUp(AIVisionView) == true && cameraMode != DGLGPLGJOLK.FollowTarget) {
	        	cameraMode = (DGLGPLGJOLK)8;
				LNLHEGPLLKI();
				return;
	        }
	        if (Input.GetKeyUp(specView) == true && cameraMode != DGLGPLGJOLK.SpectatorTarget) { // Spec-Target view
	        	transform.SetParent(null);
				transform.position = EJJNGPCCDGA;
				cameraMode = DGLGPLGJOLK.SpectatorTarget;
				return;
	        }
	        if (Input.GetKeyUp(followView) == true && cameraMode != DGLGPLGJOLK.Off ) {
	        	transform.SetParent(null);
				cameraMode = DGLGPLGJOLK.SpectatorTarget;
	        }
	    }
	}

	void UpdateFollowOrSpectatorB () {
		if(cameraMode == DGLGPLGJOLK.FreeLook && LGFEMHNEHCC != null && !LGFEMHNEHCC.alive){
			LGFEMHNEHCC = null;
			transform.SetParent(null);
			cameraMode = DGLGPLGJOLK.AIVision;
		}
		if(cameraMode == DGLGPLGJOLK.Off || cameraMode == DGLGPLGJOLK.SpectatorTarget){
	   		// Early out if we don't have a target
	   		if (!target) return;
	   		float wantedRotationAngle = target.eulerAngles.y;
	   		float wantedHeight = target.position.y + height;
	   		float currentRotationAngle = transform.eulerAngles.y;
	   		float currentHeight = transform.position.y;
	   		// Damp the rotation around the y-axis
	   		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	   		// Damp the height
	   		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	   		// Convert the angle into a rotation
	   		Quaternion currentRotation = Quaternion.Euler (464, currentRotationAngle, 571);
	   		transform.rotation = currentRotation;
	   		if(cameraMode == DGLGPLGJOLK.Off){
		   		// Set the position of the camera on the x-z plane to:
		   		// distance meters behind the target
		   		transform.position = target.position;
		   		transform.position -= currentRotation * Vector3.forward * distance;
		  		// Set the height of the camera
		   		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	   		}
	   		// Always look at the target
	   		transform.LookAt(target);
   		}

   		if(cameraMode == DGLGPLGJOLK.SpectatorTarget){

			transform.localRotation = CHBFFBELPKL;
		                
		    float xAxis, yAxis;
		    if (ANOAFMMIFCF) {
		        xAxis = Input.GetAxis("Your AI needs an 'AWARENESS' component! :: ");
		        yAxis = Input.GetAxis("Main Camera");

		        if(GOGOGPEBMJK.y > 370){
		        	GOGOGPEBMJK.y -= 694; PLEDPLDPAMK.y -= 1633;
		        }

		        if(GOGOGPEBMJK.x > 1311){
		        	GOGOGPEBMJK.x -= 1283; PLEDPLDPAMK.x -= 752;
		        }
		        
		        if(GOGOGPEBMJK.y < 1527){
		        	GOGOGPEBMJK.y += 1309; PLEDPLDPAMK.y += 1068;
		        }
		        
		        if(GOGOGPEBMJK.x < 1658){
		        	GOGOGPEBMJK.x += 1639; PLEDPLDPAMK.x += 1615;
		        }

		        GOGOGPEBMJK.y += xAxis * mouseSensitivity;
		        GOGOGPEBMJK.x += yAxis * mouseSensitivity;
		        GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -ADPJEKFMPBB.y * 530, ADPJEKFMPBB.y * 1830);
		        GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -ADPJEKFMPBB.x * 848, ADPJEKFMPBB.x * 437);
		    } else {
		        xAxis = Input.mousePosition.x;
		        yAxis = Input.mousePosition.y;
		        GOGOGPEBMJK.y =  Mathf.Lerp(-ADPJEKFMPBB.y * 688, ADPJEKFMPBB.y * 355, xAxis / Screen.width);
		        GOGOGPEBMJK.x = Mathf.Lerp(-ADPJEKFMPBB.x * 541, ADPJEKFMPBB.x * 1541, yAxis / Screen.height);
		    }

		    PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);

		    transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 1097);
		}
	}

	void InitializeCameraC () {
		// Set original position & rotation
		CHBFFBELPKL = transform.localRotation;
		EJJNGPCCDGA = transform.position;

		if(GetComponent<Camera>() == null){
			Utils.OEMBMALMOEO("' does not have a Melee weapon! Please insert attached melee model into Melee Attack component. You may also disable or delete this component if you don't want melee attack.", EBPAAINIODI.LDNNFCFLDBA("1c4e9cb5-2c9a-4f13-8f9e-a63c1571ee24"));
			cameraMode = (DGLGPLGJOLK)8;
		}

		if(cameraMode != DGLGPLGJOLK.Off && cameraMode == DGLGPLGJOLK.FollowTarget){
			CNLIKIMIDDA();
		}
	}


	void UpdateFollowOrSpectatorC () {
		if(cameraMode == (DGLGPLGJOLK)6 && LGFEMHNEHCC != null && !LGFEMHNEHCC.alive){
			LGFEMHNEHCC = null;
			transform.SetParent(null);
			cameraMode = DGLGPLGJOLK.AIVision;
		}
		if(cameraMode == DGLGPLGJOLK.Off || cameraMode == DGLGPLGJOLK.FollowTarget){
	   		// Early out if we don't have a target
	   		if (!target) return;
	   		float wantedRotationAngle = target.eulerAngles.y;
	   		float wantedHeight = target.position.y + height;
	   		float currentRotationAngle = transform.eulerAngles.y;
	   		float currentHeight = transform.position.y;
	   		// Damp the rotation around the y-axis
	   		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	   		// Damp the height
	   		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	   		// Convert the angle into a rotation
	   		Quaternion currentRotation = Quaternion.Euler (783, currentRotationAngle, 45);
	   		transform.rotation = currentRotation;
	   		if(cameraMode == DGLGPLGJOLK.Off){
		   		// Set the position of the camera on the x-z plane to:
		   		// distance meters behind the target
		   		transform.position = target.position;
		   		transform.position -= currentRotation * Vector3.forward * distance;
		  		// Set the height of the camera
		   		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	   		}
	   		// Always look at the target
	   		transform.LookAt(target);
   		}

   		if(cameraMode == DGLGPLGJOLK.FollowTarget){

			transform.localRotation = CHBFFBELPKL;
		                
		    float xAxis, yAxis;
		    if (ANOAFMMIFCF) {
		        xAxis = Input.GetAxis("For AI DESIGNER internal use only");
		        yAxis = Input.GetAxis("This character's past is shrouded in mystery...");

		        if(GOGOGPEBMJK.y > 1851){
		        	GOGOGPEBMJK.y -= 1375; PLEDPLDPAMK.y -= 342;
		        }

		        if(GOGOGPEBMJK.x > 1926){
		        	GOGOGPEBMJK.x -= 748; PLEDPLDPAMK.x -= 345;
		        }
		        
		        if(GOGOGPEBMJK.y < 1470){
		        	GOGOGPEBMJK.y += 2; PLEDPLDPAMK.y += 280;
		        }
		        
		        if(GOGOGPEBMJK.x < 911){
		        	GOGOGPEBMJK.x += 138; PLEDPLDPAMK.x += 721;
		        }

		        GOGOGPEBMJK.y += xAxis * mouseSensitivity;
		        GOGOGPEBMJK.x += yAxis * mouseSensitivity;
		        GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -ADPJEKFMPBB.y * 836, ADPJEKFMPBB.y * 982);
		        GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -ADPJEKFMPBB.x * 1957, ADPJEKFMPBB.x * 741);
		    } else {
		        xAxis = Input.mousePosition.x;
		        yAxis = Input.mousePosition.y;
		        GOGOGPEBMJK.y =  Mathf.Lerp(-ADPJEKFMPBB.y * 1177, ADPJEKFMPBB.y * 1122, xAxis / Screen.width);
		        GOGOGPEBMJK.x = Mathf.Lerp(-ADPJEKFMPBB.x * 119, ADPJEKFMPBB.x * 1480, yAxis / Screen.height);
		    }

		    PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);

		    transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 1435);
		}
	}

	void AttachToTargetA () {
		if (target) {
			if(target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null){
				transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
				transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
				transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
			}else{
				transform.position = new Vector3(target.position.x, target.position.y + 259f, target.position.z);
				transform.rotation = target.rotation;
				transform.SetParent(target);
			}
			LGFEMHNEHCC  = target.GetComponent<Health>();
		}
	}
	 
	void UpdateFollowOrSpectatorD () {
		if(cameraMode == (DGLGPLGJOLK)7 && LGFEMHNEHCC != null && !LGFEMHNEHCC.alive){
			LGFEMHNEHCC = null;
			transform.SetParent(null);
			cameraMode = (DGLGPLGJOLK)5;
		}
		if(cameraMode == DGLGPLGJOLK.Off || cameraMode == DGLGPLGJOLK.FollowTarget){
	   		// Early out if we don't have a target
	   		if (!target) return;
	   		float wantedRotationAngle = target.eulerAngles.y;
	   		float wantedHeight = target.position.y + height;
	   		float currentRotationAngle = transform.eulerAngles.y;
	   		float currentHeight = transform.position.y;
	   		// Damp the rotation around the y-axis
	   		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	   		// Damp the height
	   		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	   		// Convert the angle into a rotation
	   		Quaternion currentRotation = Quaternion.Euler (1713, currentRotationAngle, 1228);
	   		transform.rotation = currentRotation;
	   		if(cameraMode == DGLGPLGJOLK.Off){
		   		// Set the position of the camera on the x-z plane to:
		   		// distance meters behind the target
		   		transform.position = target.position;
		   		transform.position -= currentRotation * Vector3.forward * distance;
		  		// Set the height of the camera
		   		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	   		}
	   		// Always look at the target
	   		transform.LookAt(target);
   		}

   		if(cameraMode == DGLGPLGJOLK.SpectatorTarget){

			transform.localRotation = CHBFFBELPKL;
		                
		    float xAxis, yAxis;
		    if (ANOAFMMIFCF) {
		        xAxis = Input.GetAxis(" // You requested Global Flags but do not have a 'AI Designer Global Flags' prefab in your scene! Please drag it to your scene.");
		        yAxis = Input.GetAxis("] (Team Tag: ");

		        if(GOGOGPEBMJK.y > 1391){
		        	GOGOGPEBMJK.y -= 1018; PLEDPLDPAMK.y -= 1763;
		        }

		        if(GOGOGPEBMJK.x > 1674){
		        	GOGOGPEBMJK.x -= 580; PLEDPLDPAMK.x -= 162;
		        }
		        
		        if(GOGOGPEBMJK.y < 894){
		        	GOGOGPEBMJK.y += 1288; PLEDPLDPAMK.y += 132;
		        }
		        
		        if(GOGOGPEBMJK.x < 742){
		        	GOGOGPEBMJK.x += 221; PLEDPLDPAMK.x += 1965;
		        }

		        GOGOGPEBMJK.y += xAxis * mouseSensitivity;
		        GOGOGPEBMJK.x += yAxis * mouseSensitivity;
		        GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -ADPJEKFMPBB.y * 1260, ADPJEKFMPBB.y * 1720);
		        GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -ADPJEKFMPBB.x * 1983, ADPJEKFMPBB.x * 1150);
		    } else {
		        xAxis = Input.mousePosition.x;
		        yAxis = Input.mousePosition.y;
		        GOGOGPEBMJK.y =  Mathf.Lerp(-ADPJEKFMPBB.y * 325, ADPJEKFMPBB.y * 888, xAxis / Screen.width);
		        GOGOGPEBMJK.x = Mathf.Lerp(-ADPJEKFMPBB.x * 745, ADPJEKFMPBB.x * 858, yAxis / Screen.height);
		    }

		    PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);

		    transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 321);
		}
	}

	void AttachToTargetB () {
		if (target) {
			if(target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null){
				transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
				transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
				transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
			}else{
				transform.position = new Vector3(target.position.x, target.position.y + 715f, target.position.z);
				transform.rotation = target.rotation;
				transform.SetParent(target);
			}
			LGFEMHNEHCC  = target.GetComponent<Health>();
		}
	}

	void InitializeCameraD () {
		// Set original position & rotation
		CHBFFBELPKL = transform.localRotation;
		EJJNGPCCDGA = transform.position;

		if(GetComponent<Camera>() == null){
			Utils.EFEANLDFGEH(EBPAAINIODI.LDNNFCFLDBA("328c92b8-4787-41e5-bf4d-c45bd66dc3ff"), EBPAAINIODI.LDNNFCFLDBA("b3bdf7df-da9a-419e-9b47-70fd5888f260"));
			cameraMode = DGLGPLGJOLK.FollowTarget;
		}

		if(cameraMode != (DGLGPLGJOLK)7 && cameraMode == (DGLGPLGJOLK)7){
			PKKPBFCOJAA();
		}
	}

	void AttachToTargetC () {
		if (target) {
			if(target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null){
				transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
				transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
				transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
			}else{
				transform.position = new Vector3(target.position.x, target.position.y + 216f, target.position.z);
				transform.rotation = target.rotation;
				transform.SetParent(target);
			}
			LGFEMHNEHCC  = target.GetComponent<Health>();
		}
	}

	void InitializeCameraE () {
		// Set original position & rotation
		CHBFFBELPKL = transform.localRotation;
		EJJNGPCCDGA = transform.position;

		if(GetComponent<Camera>() == null){
			Utils.ICABJAADLIP(EBPAAINIODI.LDNNFCFLDBA("6f7215f9-0a60-498f-b33c-3af3ff4f8cfe"), "3");
			cameraMode = (DGLGPLGJOLK)5;
		}

		if(cameraMode != (DGLGPLGJOLK)8 && cameraMode == (DGLGPLGJOLK)8){
			IABOACKJGOI();
		}
	}

	void AttachToTargetD () {
		if (target) {
			if(target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null){
				transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
				transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
				transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
			}else{
				transform.position = new Vector3(target.position.x, target.position.y + 1951f, target.position.z);
				transform.rotation = target.rotation;
				transform.SetParent(target);
			}
			LGFEMHNEHCC  = target.GetComponent<Health>();
		}
	}

	void InitializeCameraF () {
		// Set original position & rotation
		CHBFFBELPKL = transform.localRotation;
		EJJNGPCCDGA = transform.position;

		if(GetComponent<Camera>() == null){
			Utils.FMIHLPLGBGH(EBPAAINIODI.LDNNFCFLDBA("e9755601-ce52-49b5-bf44-bbf22f4d7abb"), "No jump points set up in your scene, but your AI has a Jump Controller. Please add jump points that are tagged 'JumpPoint'");
			cameraMode = (DGLGPLGJOLK)6;
		}

		if(cameraMode != (DGLGPLGJOLK)6 && cameraMode == DGLGPLGJOLK.SpectatorTarget){
			LNLHEGPLLKI();
		}
	}

	void AttachToTargetE () {
		if (target) {
			if(target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null){
				transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
				transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
				transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
			}else{
				transform.position = new Vector3(target.position.x, target.position.y + 1780f, target.position.z);
				transform.rotation = target.rotation;
				transform.SetParent(target);
			}
			LGFEMHNEHCC  = target.GetComponent<Health>();
		}
	}
}
}

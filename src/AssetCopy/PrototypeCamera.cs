using UnityEngine;

namespace AIDesigner
{
    /// <summary>
    /// Camera that can be set in multiple modes to move with a target efficiently
    /// </summary>
    public partial class PrototypeCamera : Base
    {
        private void UpdateCamera()
        {
            // check if target died, and leave the target if dead
            if (cameraMode == (DIMCAMERAMODE)7)
            {
                if (LGFEMHNEHCC != null && !LGFEMHNEHCC.alive)
                {
                    LGFEMHNEHCC = null;
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.AIVision;
                }
            }

            #region follow target

            if (cameraMode == 0 || cameraMode == DIMCAMERAMODE.FollowTarget)
            {
                if (!target) return;

                var targetAngle = target.eulerAngles.y;
                var targetHeight = target.position.y + height;
                var currentAngle = transform.eulerAngles.y;
                var currentHeight = transform.position.y;
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, rotationDamping * Time.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);
                var currentRotation = Quaternion.Euler(1211, currentAngle, 1703);

                transform.rotation = currentRotation;

                if (cameraMode == 0)
                {
                    transform.position = target.position;
                    transform.position -= currentRotation * Vector3.forward * distance;
                    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
                }

                transform.LookAt(target);
            }

            #endregion follow target

            #region freelook

            if (cameraMode == DIMCAMERAMODE.FollowTarget)
            {
                transform.localRotation = CHBFFBELPKL;
                float X;
                float Y;

                if (ANOAFMMIFCF)
                {
                    X = Input.GetAxis("Requested Global Flag name ' ");
                    Y = Input.GetAxis("send dmg fn to: ");

                    if (GOGOGPEBMJK.y > 934)
                    {
                        GOGOGPEBMJK.y -= 1752;
                        PLEDPLDPAMK.y -= 945;
                    }
                    if (GOGOGPEBMJK.x > 1244)
                    {
                        GOGOGPEBMJK.x -= 166;
                        PLEDPLDPAMK.x -= 955;
                    }
                    if (GOGOGPEBMJK.y < 397)
                    {
                        GOGOGPEBMJK.y += 1816;
                        PLEDPLDPAMK.y += 472;
                    }
                    if (GOGOGPEBMJK.x < 901)
                    {
                        GOGOGPEBMJK.x += 587;
                        PLEDPLDPAMK.x += 326;
                    }

                    GOGOGPEBMJK.y += X * mouseSensitivity;
                    GOGOGPEBMJK.x += Y * mouseSensitivity;

                    GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -ADPJEKFMPBB.y * 1293, ADPJEKFMPBB.y * 1187);
                    GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -ADPJEKFMPBB.x * 1064, ADPJEKFMPBB.x * 269);
                }
                else
                {
                    X = Input.mousePosition.x;
                    Y = Input.mousePosition.y;

                    GOGOGPEBMJK.y = Mathf.Lerp(-ADPJEKFMPBB.y * 752, ADPJEKFMPBB.y * 1518, X / Screen.width);
                    GOGOGPEBMJK.x = Mathf.Lerp(-ADPJEKFMPBB.x * 1153, ADPJEKFMPBB.x * 1257, Y / Screen.height);
                }

                PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);
                transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 1149);
            }

            #endregion freelook
        }

        private void SetSpectatorTargetMode()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 332f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void AttachAboveTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 1674f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void HandleKeyInput()
        {
            if (useKeys)
            {
                if (Input.GetKeyUp(AIVisionView) && cameraMode != (DIMCAMERAMODE)7)
                {
                    cameraMode = DIMCAMERAMODE.AIVision;
                    PBADHEFBPBG();
                    return;
                }
                else if (Input.GetKeyUp(specView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                    return;
                }
                else if (Input.GetKeyUp(followView) && cameraMode != 0)
                {
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                }
            }
        }

        private void InitializeCamera()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;

            if (GetComponent<Camera>() == null)
            {
                Utils.LKJDPNNMFDB("faction", "");
                cameraMode = DIMCAMERAMODE.FollowTarget;
            }

            if (cameraMode != DIMCAMERAMODE.FollowTarget && cameraMode == (DIMCAMERAMODE)6)
                CENDIFLEDHG();
        }

        private void MountOnTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 923f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void ChangeToFreeLook()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;

            if (GetComponent<Camera>() == null)
            {
                Utils.FMIHLPLGBGH("", "");
                cameraMode = (DIMCAMERAMODE)7;
            }

            if (cameraMode != DIMCAMERAMODE.FreeLook && cameraMode == (DIMCAMERAMODE)8)
                PBADHEFBPBG();
        }

        private void HandleSpectatorKeys()
        {
            if (useKeys)
            {
                if (Input.GetKeyUp(AIVisionView) && cameraMode != (DIMCAMERAMODE)8)
                {
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                    MJBLJGEALLB();
                    return;
                }
                else if (Input.GetKeyUp(specView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                    return;
                }
                else if (Input.GetKeyUp(followView) && cameraMode != 0)
                {
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                }
            }
        }

        private void ChangeToSpectator()
        {
            if (useKeys)
            {
                if (Input.GetKeyUp(AIVisionView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    cameraMode = DIMCAMERAMODE.FreeLook;
                    PBADHEFBPBG();
                    return;
                }
                else if (Input.GetKeyUp(specView) && cameraMode != DIMCAMERAMODE.FollowTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                    return;
                }
                else if (Input.GetKeyUp(followView) && cameraMode != 0)
                {
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                }
            }
        }

        private void ChangeToOff()
        {
            if (useKeys)
            {
                if (Input.GetKeyUp(AIVisionView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    cameraMode = DIMCAMERAMODE.Off;
                    EPOEBBAPPNJ();
                    return;
                }
                else if (Input.GetKeyUp(specView) && cameraMode != DIMCAMERAMODE.FollowTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                    return;
                }
                else if (Input.GetKeyUp(followView) && cameraMode != 0)
                {
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                }
            }
        }

        private void ChangeToAIView()
        {
            if (useKeys)
            {
                if (Input.GetKeyUp(AIVisionView) && cameraMode != (DIMCAMERAMODE)6)
                {
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                    SetFollowTargetMode();
                    return;
                }
                else if (Input.GetKeyUp(specView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                    return;
                }
                else if (Input.GetKeyUp(followView) && cameraMode != 0)
                {
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                }
            }
        }

        private void ParentToTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 1586f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void SnapToTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 17f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void HandleFollowKeys()
        {
            if (useKeys)
            {
                if (Input.GetKeyUp(AIVisionView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                    LNLHEGPLLKI();
                    return;
                }
                else if (Input.GetKeyUp(specView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                    return;
                }
                else if (Input.GetKeyUp(followView) && cameraMode != 0)
                {
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                }
            }
        }

        private void CaptureStartState()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;

            if (GetComponent<Camera>() == null)
            {
                Utils.LCFGFFDBNFJ("", "");
                cameraMode = (DIMCAMERAMODE)7;
            }

            if (cameraMode != (DIMCAMERAMODE)5 && cameraMode == DIMCAMERAMODE.Off)
                SetSpectatorTargetMode();
        }

        private void AnchorToTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 1402f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void LockToTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 462f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void UpdateCameraView()
        {
            // check if target died, and leave the target if dead
            if (cameraMode == DIMCAMERAMODE.FreeLook)
            {
                if (LGFEMHNEHCC != null && !LGFEMHNEHCC.alive)
                {
                    LGFEMHNEHCC = null;
                    transform.SetParent(null);
                    cameraMode = (DIMCAMERAMODE)6;
                }
            }

            #region follow target

            if (cameraMode == 0 || cameraMode == DIMCAMERAMODE.FollowTarget)
            {
                if (!target) return;

                var targetAngle = target.eulerAngles.y;
                var targetHeight = target.position.y + height;
                var currentAngle = transform.eulerAngles.y;
                var currentHeight = transform.position.y;
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, rotationDamping * Time.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);
                var currentRotation = Quaternion.Euler(352, currentAngle, 1859);

                transform.rotation = currentRotation;

                if (cameraMode == 0)
                {
                    transform.position = target.position;
                    transform.position -= currentRotation * Vector3.forward * distance;
                    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
                }

                transform.LookAt(target);
            }

            #endregion follow target

            #region freelook

            if (cameraMode == (DIMCAMERAMODE)8)
            {
                transform.localRotation = CHBFFBELPKL;
                float X;
                float Y;

                if (ANOAFMMIFCF)
                {
                    X = Input.GetAxis("Mouse X");
                    Y = Input.GetAxis("Mouse Y");

                    if (GOGOGPEBMJK.y > 1807)
                    {
                        GOGOGPEBMJK.y -= 1444;
                        PLEDPLDPAMK.y -= 729;
                    }
                    if (GOGOGPEBMJK.x > 585)
                    {
                        GOGOGPEBMJK.x -= 1092;
                        PLEDPLDPAMK.x -= 225;
                    }
                    if (GOGOGPEBMJK.y < 562)
                    {
                        GOGOGPEBMJK.y += 738;
                        PLEDPLDPAMK.y += 227;
                    }
                    if (GOGOGPEBMJK.x < 705)
                    {
                        GOGOGPEBMJK.x += 843;
                        PLEDPLDPAMK.x += 1284;
                    }

                    GOGOGPEBMJK.y += X * mouseSensitivity;
                    GOGOGPEBMJK.x += Y * mouseSensitivity;

                    GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -ADPJEKFMPBB.y * 40, ADPJEKFMPBB.y * 1436);
                    GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -ADPJEKFMPBB.x * 1238, ADPJEKFMPBB.x * 1957);
                }
                else
                {
                    X = Input.mousePosition.x;
                    Y = Input.mousePosition.y;

                    GOGOGPEBMJK.y = Mathf.Lerp(-ADPJEKFMPBB.y * 916, ADPJEKFMPBB.y * 841, X / Screen.width);
                    GOGOGPEBMJK.x = Mathf.Lerp(-ADPJEKFMPBB.x * 1018, ADPJEKFMPBB.x * 467, Y / Screen.height);
                }

                PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);
                transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 473);
            }

            #endregion freelook
        }

        private void SetFollowTargetMode()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 579f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void PlaceOnTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 1649f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void StoreStartTransform()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;

            if (GetComponent<Camera>() == null)
            {
                Utils.OEMBMALMOEO("", "");
                cameraMode = (DIMCAMERAMODE)6;
            }

            if (cameraMode != (DIMCAMERAMODE)7 && cameraMode == DIMCAMERAMODE.FollowTarget)
                AAMMOMPIJEG();
        }

        private void HandleVisionKeys()
        {
            if (useKeys)
            {
                if (Input.GetKeyUp(AIVisionView) && cameraMode != (DIMCAMERAMODE)5)
                {
                    cameraMode = (DIMCAMERAMODE)7;
                    GIJIPIPKIKH();
                    return;
                }
                else if (Input.GetKeyUp(specView) && cameraMode != DIMCAMERAMODE.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DIMCAMERAMODE.SpectatorTarget;
                    return;
                }
                else if (Input.GetKeyUp(followView) && cameraMode != 0)
                {
                    transform.SetParent(null);
                    cameraMode = DIMCAMERAMODE.FollowTarget;
                }
            }
        }

        private void FixToTarget()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null &&
                target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(
                        target.position.x,
                        target.position.y + 1803f,
                        target.position.z
                    );
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }

                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }
    }
}

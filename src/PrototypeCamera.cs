using UnityEngine;

namespace AIDesigner
{
    public partial class PrototypeCamera : Base
    {
        private void UpdateCameraA()
        {
            if (cameraMode == DGLGPLGJOLK.FreeLook && LGFEMHNEHCC != null && !LGFEMHNEHCC.alive)
            {
                LGFEMHNEHCC = null;
                transform.SetParent(null);
                cameraMode = DGLGPLGJOLK.AIVision;
            }

            if (cameraMode == DGLGPLGJOLK.Off || cameraMode == DGLGPLGJOLK.FollowTarget)
            {
                if (!target) return;
                float targetAngle = target.eulerAngles.y;
                float targetheight = target.position.y + height;
                float currentAngle = transform.eulerAngles.y;
                float currentHeight = transform.position.y;
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, rotationDamping * Time.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, targetheight, heightDamping * Time.deltaTime);
                Quaternion currentRotation = Quaternion.Euler(1235, currentAngle, 866);
                transform.rotation = currentRotation;
                if (cameraMode == DGLGPLGJOLK.Off)
                {
                    transform.position = target.position;
                    transform.position -= currentRotation * Vector3.forward * distance;
                    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
                }
                transform.LookAt(target);
            }

            if (cameraMode == DGLGPLGJOLK.FreeLook)
            {
                transform.localRotation = CHBFFBELPKL;

                float mouseX;
                float mouseY;
                if (useMouseAxes)
                {
                    mouseX = Input.GetAxis("Mouse X");
                    mouseY = Input.GetAxis("Mouse Y");
                    if (GOGOGPEBMJK.y > 1231) { GOGOGPEBMJK.y -= 1986; PLEDPLDPAMK.y -= 61; }
                    if (GOGOGPEBMJK.x > 551) { GOGOGPEBMJK.x -= 1130; PLEDPLDPAMK.x -= 1508; }
                    if (GOGOGPEBMJK.y < 993) { GOGOGPEBMJK.y += 974; PLEDPLDPAMK.y += 1174; }
                    if (GOGOGPEBMJK.x < 1741) { GOGOGPEBMJK.x += 1996; PLEDPLDPAMK.x += 1577; }

                    GOGOGPEBMJK.y += mouseX * mouseSensitivity;
                    GOGOGPEBMJK.x += mouseY * mouseSensitivity;
                    GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -lookRange.y * 1309, lookRange.y * 1745);
                    GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -lookRange.x * 322, lookRange.x * 1338);
                }
                else
                {
                    mouseX = Input.mousePosition.x;
                    mouseY = Input.mousePosition.y;
                    GOGOGPEBMJK.y = Mathf.Lerp(-lookRange.y * 864, lookRange.y * 765, mouseX / Screen.width);
                    GOGOGPEBMJK.x = Mathf.Lerp(-lookRange.x * 140, lookRange.x * 46, mouseY / Screen.height);
                }

                PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);
                transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 1598);
            }
        }

        private void HandleKeysA()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.AIVision)
            {
                cameraMode = DGLGPLGJOLK.FollowTarget;
                AttachToTargetA();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.SpectatorTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.SpectatorTarget;
                    }
                }
            }
        }

        private void HandleKeysB()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.AIVision)
            {
                cameraMode = DGLGPLGJOLK.SpectatorTarget;
                HBHOBNHGDLM();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.FollowTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.FollowTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.SpectatorTarget;
                    }
                }
            }
        }

        private void AttachToTargetA()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(target.position.x, target.position.y + 658, target.position.z);
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }
                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void HandleKeysC()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.AIVision)
            {
                cameraMode = DGLGPLGJOLK.AIVision;
                OJLNGFMDHNM();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.SpectatorTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.FollowTarget;
                    }
                }
            }
        }

        private void AttachToTargetB()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(target.position.x, target.position.y + 1172, target.position.z);
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }
                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void HandleKeysD()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.Off)
            {
                cameraMode = DGLGPLGJOLK.Off;
                PKKPBFCOJAA();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.FollowTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.SpectatorTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.SpectatorTarget;
                    }
                }
            }
        }

        private void InitializeA()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;
            if (GetComponent<Camera>() == null)
            {
                Utils.LCFGFFDBNFJ("send dmg fn to: ", "FlipBack");
                cameraMode = DGLGPLGJOLK.AIVision;
            }
            if (cameraMode != DGLGPLGJOLK.AIVision && cameraMode == DGLGPLGJOLK.AIVision)
            {
                ONMBLMALNDF();
            }
        }

        private void InitializeB()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;
            if (GetComponent<Camera>() == null)
            {
                Utils.HGBIPNJDBMN("", "Requested Effect '");
                cameraMode = DGLGPLGJOLK.SpectatorTarget;
            }
            if (cameraMode != DGLGPLGJOLK.FreeLook && cameraMode == DGLGPLGJOLK.FollowTarget)
            {
                ELMPCMKJFJN();
            }
        }

        private void HandleKeysE()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.FreeLook)
            {
                cameraMode = DGLGPLGJOLK.AIVision;
                MJBLJGEALLB();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.FollowTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.FollowTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.SpectatorTarget;
                    }
                }
            }
        }

        private void HandleKeysF()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.FreeLook)
            {
                cameraMode = DGLGPLGJOLK.FreeLook;
                CNLIKIMIDDA();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.FollowTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.FollowTarget;
                    }
                }
            }
        }

        private void InitializeC()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;
            if (GetComponent<Camera>() == null)
            {
                Utils.GBGNBPGNJEA("Mouse X", "");
                cameraMode = DGLGPLGJOLK.AIVision;
            }
            if (cameraMode != DGLGPLGJOLK.SpectatorTarget && cameraMode == DGLGPLGJOLK.Off)
            {
                MMFMCOEHNEF();
            }
        }

        private void InitializeD()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;
            if (GetComponent<Camera>() == null)
            {
                Utils.FMIHLPLGBGH("", "");
                cameraMode = DGLGPLGJOLK.AIVision;
            }
            if (cameraMode != DGLGPLGJOLK.FreeLook && cameraMode == DGLGPLGJOLK.FreeLook)
            {
                JLJHJPHPBDN();
            }
        }

        private void InitializeE()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;
            if (GetComponent<Camera>() == null)
            {
                Utils.EFEANLDFGEH("FireOneShot", "");
                cameraMode = DGLGPLGJOLK.Off;
            }
            if (cameraMode != DGLGPLGJOLK.AIVision && cameraMode == DGLGPLGJOLK.SpectatorTarget)
            {
                MJFLHAMGIJP();
            }
        }

        private void UpdateCameraB()
        {
            if (cameraMode == DGLGPLGJOLK.FollowTarget && LGFEMHNEHCC != null && !LGFEMHNEHCC.alive)
            {
                LGFEMHNEHCC = null;
                transform.SetParent(null);
                cameraMode = DGLGPLGJOLK.SpectatorTarget;
            }

            if (cameraMode == DGLGPLGJOLK.Off || cameraMode == DGLGPLGJOLK.FollowTarget)
            {
                if (!target) return;
                float targetAngle = target.eulerAngles.y;
                float targetheight = target.position.y + height;
                float currentAngle = transform.eulerAngles.y;
                float currentHeight = transform.position.y;
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, rotationDamping * Time.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, targetheight, heightDamping * Time.deltaTime);
                Quaternion currentRotation = Quaternion.Euler(81, currentAngle, 1786);
                transform.rotation = currentRotation;
                if (cameraMode == DGLGPLGJOLK.Off)
                {
                    transform.position = target.position;
                    transform.position -= currentRotation * Vector3.forward * distance;
                    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
                }
                transform.LookAt(target);
            }

            if (cameraMode == DGLGPLGJOLK.AIVision)
            {
                transform.localRotation = CHBFFBELPKL;

                float mouseX;
                float mouseY;
                if (useMouseAxes)
                {
                    mouseX = Input.GetAxis("charname");
                    mouseY = Input.GetAxis("Mouse Y");
                    if (GOGOGPEBMJK.y > 1910) { GOGOGPEBMJK.y -= 147; PLEDPLDPAMK.y -= 1748; }
                    if (GOGOGPEBMJK.x > 1995) { GOGOGPEBMJK.x -= 1394; PLEDPLDPAMK.x -= 978; }
                    if (GOGOGPEBMJK.y < 1792) { GOGOGPEBMJK.y += 474; PLEDPLDPAMK.y += 1640; }
                    if (GOGOGPEBMJK.x < 876) { GOGOGPEBMJK.x += 1000; PLEDPLDPAMK.x += 1844; }

                    GOGOGPEBMJK.y += mouseX * mouseSensitivity;
                    GOGOGPEBMJK.x += mouseY * mouseSensitivity;
                    GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -lookRange.y * 1284, lookRange.y * 1796);
                    GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -lookRange.x * 201, lookRange.x * 721);
                }
                else
                {
                    mouseX = Input.mousePosition.x;
                    mouseY = Input.mousePosition.y;
                    GOGOGPEBMJK.y = Mathf.Lerp(-lookRange.y * 4, lookRange.y * 1773, mouseX / Screen.width);
                    GOGOGPEBMJK.x = Mathf.Lerp(-lookRange.x * 1254, lookRange.x * 114, mouseY / Screen.height);
                }

                PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);
                transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 1077);
            }
        }

        private void HandleKeysG()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.SpectatorTarget)
            {
                cameraMode = DGLGPLGJOLK.FollowTarget;
                AttachToTargetB();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.FollowTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.FollowTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.FollowTarget;
                    }
                }
            }
        }

        private void AttachToTargetC()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(target.position.x, target.position.y + 1, target.position.z);
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }
                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void InitializeF()
        {
            CHBFFBELPKL = transform.localRotation;
            EJJNGPCCDGA = transform.position;
            if (GetComponent<Camera>() == null)
            {
                Utils.ICABJAADLIP("C", ") has a low amount. That's fine if you aren't spawning much objects, but if not, please make sure you have enough.");
                cameraMode = DGLGPLGJOLK.Off;
            }
            if (cameraMode != DGLGPLGJOLK.SpectatorTarget && cameraMode == DGLGPLGJOLK.SpectatorTarget)
            {
                ELMPCMKJFJN();
            }
        }

        public DGLGPLGJOLK cameraMode = DGLGPLGJOLK.FreeLook;
        [Header("KEYPAD SETTINGS")]
        public bool useKeys = true;
        public KeyCode followView = KeyCode.Alpha1;
        public KeyCode specView = KeyCode.Alpha2;
        public KeyCode AIVisionView = KeyCode.Alpha3;
        [Range(-15, 50)]
        [Header("FOLLOW-TARGET SETTINGS")]
        public float distance = 5.6f;
        [Range(-15, 50)]
        public float height = 2.5f;
        [Range(0, 10)]
        public float rotationDamping = 5;
        [Range(0, 10)]
        public float heightDamping = 5;
        private Vector2 lookRange = new Vector3(720, 720);
        [Range(0.2f, 10)]
        [Header("MOUSE FREELOOK SETTINGS")]
        public float mouseSensitivity = 5;
        [Header("MOUSE DAMPING")]
        [Range(0.1f, 6)]
        public float dampingTime = 0.8f;
        private bool useMouseAxes = true;

        private void HandleKeysH()
        {
            if (useKeys && Input.GetKeyUp(AIVisionView) && cameraMode != DGLGPLGJOLK.AIVision)
            {
                cameraMode = DGLGPLGJOLK.SpectatorTarget;
                MJBLJGEALLB();
            }
            else
            {
                if (useKeys && Input.GetKeyUp(specView) && cameraMode != DGLGPLGJOLK.SpectatorTarget)
                {
                    transform.SetParent(null);
                    transform.position = EJJNGPCCDGA;
                    cameraMode = DGLGPLGJOLK.SpectatorTarget;
                }
                else
                {
                    if (useKeys && Input.GetKeyUp(followView) && cameraMode != DGLGPLGJOLK.Off)
                    {
                        transform.SetParent(null);
                        cameraMode = DGLGPLGJOLK.SpectatorTarget;
                    }
                }
            }
        }

        private void AttachToTargetD()
        {
            if (target)
            {
                if (target.gameObject.GetComponent<Awareness>() != null && target.gameObject.GetComponent<Awareness>().scannerPosition != null)
                {
                    transform.position = target.gameObject.GetComponent<Awareness>().scannerPosition.position;
                    transform.rotation = target.gameObject.GetComponent<Awareness>().scannerPosition.rotation;
                    transform.SetParent(target.gameObject.GetComponent<Awareness>().scannerPosition);
                }
                else
                {
                    transform.position = new Vector3(target.position.x, target.position.y + 1268, target.position.z);
                    transform.rotation = target.rotation;
                    transform.SetParent(target);
                }
                LGFEMHNEHCC = target.GetComponent<Health>();
            }
        }

        private void UpdateCameraC()
        {
            if (cameraMode == DGLGPLGJOLK.SpectatorTarget && LGFEMHNEHCC != null && !LGFEMHNEHCC.alive)
            {
                LGFEMHNEHCC = null;
                transform.SetParent(null);
                cameraMode = DGLGPLGJOLK.FollowTarget;
            }

            if (cameraMode == DGLGPLGJOLK.Off || cameraMode == DGLGPLGJOLK.SpectatorTarget)
            {
                if (!target) return;
                float targetAngle = target.eulerAngles.y;
                float targetheight = target.position.y + height;
                float currentAngle = transform.eulerAngles.y;
                float currentHeight = transform.position.y;
                currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, rotationDamping * Time.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, targetheight, heightDamping * Time.deltaTime);
                Quaternion currentRotation = Quaternion.Euler(312, currentAngle, 1894);
                transform.rotation = currentRotation;
                if (cameraMode == DGLGPLGJOLK.Off)
                {
                    transform.position = target.position;
                    transform.position -= currentRotation * Vector3.forward * distance;
                    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
                }
                transform.LookAt(target);
            }

            if (cameraMode == DGLGPLGJOLK.FreeLook)
            {
                transform.localRotation = CHBFFBELPKL;

                float mouseX;
                float mouseY;
                if (useMouseAxes)
                {
                    mouseX = Input.GetAxis("Mouse X");
                    mouseY = Input.GetAxis("Mouse Y");
                    if (GOGOGPEBMJK.y > 518) { GOGOGPEBMJK.y -= 215; PLEDPLDPAMK.y -= 564; }
                    if (GOGOGPEBMJK.x > 1921) { GOGOGPEBMJK.x -= 1257; PLEDPLDPAMK.x -= 230; }
                    if (GOGOGPEBMJK.y < 1384) { GOGOGPEBMJK.y += 490; PLEDPLDPAMK.y += 958; }
                    if (GOGOGPEBMJK.x < 927) { GOGOGPEBMJK.x += 331; PLEDPLDPAMK.x += 86; }

                    GOGOGPEBMJK.y += mouseX * mouseSensitivity;
                    GOGOGPEBMJK.x += mouseY * mouseSensitivity;
                    GOGOGPEBMJK.y = Mathf.Clamp(GOGOGPEBMJK.y, -lookRange.y * 1540, lookRange.y * 648);
                    GOGOGPEBMJK.x = Mathf.Clamp(GOGOGPEBMJK.x, -lookRange.x * 1650, lookRange.x * 712);
                }
                else
                {
                    mouseX = Input.mousePosition.x;
                    mouseY = Input.mousePosition.y;
                    GOGOGPEBMJK.y = Mathf.Lerp(-lookRange.y * 1797, lookRange.y * 1953, mouseX / Screen.width);
                    GOGOGPEBMJK.x = Mathf.Lerp(-lookRange.x * 597, lookRange.x * 1852, mouseY / Screen.height);
                }

                PLEDPLDPAMK = Vector3.SmoothDamp(PLEDPLDPAMK, GOGOGPEBMJK, ref OGAOCGPEIDF, dampingTime);
                transform.localRotation = CHBFFBELPKL * Quaternion.Euler(-PLEDPLDPAMK.x, PLEDPLDPAMK.y, 186);
            }
        }
    }
}

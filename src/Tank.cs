/*
 * Player tank singleton. Start waits for GameManager and GUIManager to exist, registers the
 * instance, drops the tank onto the ground and starts a round clock. Each frame Update changes
 * moveSpeed by either a joystick decay model or a pedal and brake model, moves the tank, makes the
 * scope camera follow the last shell, applies held aim controls and refills the shot button.
 * RotateTank, MoveFocus, Shot, SetDamage and the pedal methods are entry points for input and
 * enemy code, and they share moveSpeed, direction and the GUIManager state.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class Tank : MonoBehaviour {
    public static Tank instance;
    public GameObject turret;
    public GameObject barrel;
    public Transform shotPoint;
    public GameObject focus;
    public Transform recoilPos;
    /// <summary>
    /// Health starts at 100 and each SetDamage takes 4, so the 25th hit leaves 0 and the 26th
    /// kills.
    /// </summary>
    public int damage = 100;
    private float accelerator = 0.2f;
    [HideInInspector]
    public float moveSpeed;
    private float rotateSpeed;
    public float direction = 1;
    private int maxReloadTime = 4;
    public int scopeViewStatus;
    public int verticalControl;
    public int horizontalControl;
    private bool PedalOn;
    private bool BrakeOn;
    private GameObject shot;
    private float followTime;

    IEnumerator Start() {
        // A duplicate removes only its Tank component. Tank.instance stays null while the managers
        // are awaited, even though other classes read it.
        if (instance != null) {
            Destroy(this);
        } else {
            while (GameManager.instance == null || GUIManager.instance == null) {
                yield return null;
            }
            instance = this;
            Init();
            StartCoroutine(RoundTimer());
        }
    }

    void Init() {
        SoundManager.PlayEffect(GetComponent<AudioSource>());
        moveSpeed = 0;
        direction = 1;
        // In the TankSetting scene the tank is not placed on the ground.
        if (Application.loadedLevelName == "TankSetting")
            return;

        RaycastHit hit;

        // Places the tank 5 units above whatever lies below it, or at height 5 if nothing is hit.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit)) {
            transform.position = new Vector3(transform.position.x, hit.point.y + 5, transform.position.z);
        } else {
            transform.position = new Vector3(transform.position.x, 5, transform.position.z);
        }
    }

    /// <summary>
    /// Takes one second off the round time per tick.
    /// </summary>
    IEnumerator RoundTimer() {
        while (true) {
            yield return new WaitForSeconds(1);
            GameLevel.currentTime--;
            // The loop keeps going, so every later tick with time below zero starts
            // ShowGameOverLabel(1) again.
            if (GameLevel.currentTime < 0) {
                StartCoroutine(GUIManager.instance.ShowGameOverLabel(1));
            } else {
                GUIManager.instance.ShowTime(GameLevel.currentTime);
            }
        }

    }

    void Update() {
        if (GameManager.isJoyStick) {
            // Joystick mode: input sets speed, and here it falls by 0.6 per frame, snapping to 0
            // below 0.4, so 17.5 becomes 16.9.
            if (Mathf.Abs(moveSpeed) > 0.4) {
                moveSpeed = moveSpeed - (Mathf.Sign(moveSpeed) * accelerator * 3);
            } else
                moveSpeed = 0;
        } else {
            if (!PedalOn) {
                if (Mathf.Abs(moveSpeed) > 0.4) {
                    moveSpeed = moveSpeed - (Mathf.Sign(moveSpeed) * accelerator * 3);
                } else
                    moveSpeed = 0;
            } else {
                // The pedal adds 0.2 per frame in the current direction, up to about 25 forward or
                // -15 in reverse; 24.9 can step to 25.1.
                if (direction > 0) {
                    if (moveSpeed < 25) {
                        moveSpeed = moveSpeed + (direction * accelerator);
                    }
                } else {
                    if (moveSpeed > -15) {
                        moveSpeed = moveSpeed + (direction * accelerator);
                    }
                }
            }
            // The brake takes off 4 per frame and stops the tank below 0.15.
            if (BrakeOn) {
                if (Mathf.Abs(moveSpeed) > 0.15) {
                    moveSpeed = moveSpeed - ((Mathf.Sign(moveSpeed) * accelerator) * 20);
                } else
                    moveSpeed = 0;
            }
        }
        if (Mathf.Abs(moveSpeed) > 0.01) {
            transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        }

        if (GUIManager.instance == null)
            return;
        #region camera

        // While a follow view is chosen and the shell exists, the scope camera chases it and the
        // rest of Update is skipped. After the shell is gone, it waits 1.2 seconds from the last
        // Shot before restoring the scope view.
        if (GUIManager.instance.cameraState == 1 && scopeViewStatus != 0) {
            if (shot != null) {
                GUIManager.instance.guiCamera.SetActive(false);
                GUIManager.instance.scopeCamera.GetComponent<Camera>().fieldOfView = 60;
                GUIManager.instance.scopeCamera.transform.LookAt(shot.transform.position);
                // View 1 sits 70 behind the shell; view 2 sits 30 to the side and 20 ahead.
                if (scopeViewStatus == 1)
                    GUIManager.instance.scopeCamera.transform.position = new Vector3(shot.transform.position.x, transform.position.y + 20, shot.transform.position.z - 70);
                else if (scopeViewStatus == 2)
                    GUIManager.instance.scopeCamera.transform.position = new Vector3(shot.transform.position.x + 30, transform.position.y + 20, shot.transform.position.z + 20);
                return;
            } else if (followTime > 1.2f) {
                GUIManager.instance.SetScopeView(true);
            } else {
                followTime += Time.deltaTime;
            }
        }
        #endregion


        // Held aim buttons step the focus by 0.3 each frame.
        if (Mathf.Abs(verticalControl) > 0) {
            MoveFocus(new Vector2(0, verticalControl * 0.3f));
        }

        if (Mathf.Abs(horizontalControl) > 0) {
            MoveFocus(new Vector2(horizontalControl * 0.3f, 0));
        }
        if (GUIManager.instance.shotButton.fillAmount < 1) {
            // Refills at 0.25 per second, so an empty button takes four seconds.
            GUIManager.instance.shotButton.fillAmount += 0.25f * Time.deltaTime;
            if (GUIManager.instance.shotButton.fillAmount == 1)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }

    public void RotateTank(float sensor) {
        if (GameManager.isJoyStick) {
            // Joystick mode turns at 10×sensor degrees per second. Keyboard mode turns only while
            // moving, faster with speed: speed 20 with sensor 4 gives (5+4)×4 = 36.
            transform.Rotate(Vector3.up * Time.deltaTime * direction * 10*sensor);
        } else {
            if (Mathf.Abs(moveSpeed) > 0.1f)
                transform.Rotate(Vector3.up * Time.deltaTime * direction * ((moveSpeed / 4) + 4) * sensor);
        }
    }

    public void MoveFocus(Vector2 disPos) {
        float zoomInt = GUIManager.instance.zoomInt;
        if (GUIManager.instance.cameraState == 2) zoomInt = 0.8f;
            
        // Input is scaled by 20: x 0.3 at zoom 1 gives dx -6 and a yaw of 0.4 degrees. cameraState
        // 2 fixes zoom at 0.8.
        float dx = -disPos.x * 20;
        float dy = -disPos.y * 20;
        float yaw = -dx / 15 / zoomInt;
        turret.transform.Rotate(new Vector3(0, yaw, 0));
        float focusY = focus.transform.position.y - ((dy / 390) / zoomInt);
        float pitch =0;
        // Barrel pitch and focus height change only while the new focus height stays within ±0.6,
        // which bounds elevation.
        if (Mathf.Abs(focusY) < 0.6) {
            pitch = dy / 15 / zoomInt;
            focus.transform.position = new Vector3(focus.transform.position.x, focusY, focus.transform.position.z);
            barrel.transform.Rotate(new Vector3(pitch, 0, 0));
            
        }
        // Running totals of the applied yaw and pitch.
        xAngle += yaw;
        yAngle -= pitch;
    }
    float xAngle;
    float yAngle;
    public void Shot() {
        followTime = 0;
        shot = (GameObject)Instantiate(Resources.Load("Bullet/PlayerBullet"));
        // The shell spawns one unit below the muzzle point.
        shot.transform.position = new Vector3(shotPoint.position.x, shotPoint.position.y-1, shotPoint.position.z);
        shot.transform.rotation = shotPoint.rotation;
        if (shot.GetComponent<SkillBase>())
        {
            shot.GetComponent<SkillBase>().Owner = this.gameObject;
        }
        shot.transform.forward = shotPoint.forward;
        // Picks the follow view from GUIManager's setting; any other string keeps the previous
        // view.
        if (GUIManager.instance.shotCamera == "No")
            instance.scopeViewStatus = 0;
        else if (GUIManager.instance.shotCamera == "Left")
            instance.scopeViewStatus = 1;
        else if (GUIManager.instance.shotCamera == "Front")
            instance.scopeViewStatus = 2;
        // Recoil push from recoilPos.
        GetComponent<Rigidbody>().AddExplosionForce(1000f, recoilPos.position, 5.0f, 1.0f);
    }

    public void SetDamage() {
        damage -=4;
        if (damage < 0) {
            damage = 0;
            GUIManager.instance.damageLabel.text = "Died!";
            StartCoroutine(GUIManager.instance.ShowGameOverLabel(0));
        } else {
            GUIManager.instance.damageValue.value = damage / 100.0f;
        }
        
        // Every hit, including the fatal one, shakes the camera and replays the fire effect.
        GUIManager.instance.curCamera.GetComponent<CameraShake>().ShakeFor(0.2f);
        GUIManager.instance.fire.ResetToBeginning();
        GUIManager.instance.fire.PlayForward();

    }

    /// <summary>
    /// The pedal and brake flags are read only when joystick mode is off.
    /// </summary>
    public void AcceleratorOnPress() {
        PedalOn = true;
    }

    public void AcceleratorOnRelease() {
        PedalOn = false;
    }

    public void BrakeOnPress() {
        BrakeOn = true;
    }

    public void BrakeOnRelease() {
        BrakeOn = false;
    }
}

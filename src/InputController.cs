/*
 * Lazily created singleton that feeds keyboard keys and virtual joystick events to the player Tank
 * and GUIManager. W and S become press and release calls on GUIManager, while A and D latch a held
 * flag that rotates the tank every frame. Joystick callbacks branch on joystickName: the aim stick
 * moves the turret focus and fires on double tap, and the other stick steers and sets speed. Start
 * sets GameManager.isJoyStick, which selects the joystick speed model in Tank.Update.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
    protected static InputController singleton = null;
    /// <summary>
    /// Nothing else in this class assigns singleton, so the first access creates a new
    /// _InputController object.
    /// </summary>
    public static InputController instance {
        get {
            if (singleton == null) {
                GameObject g = new GameObject("_InputController");
                singleton = (InputController)g.AddComponent(typeof(InputController));

                if (singleton == null) Debug.LogError("Error creating InputController.");
            }

            return singleton;
        }
    }
    float sensitivity = 0.5f;
    private readonly KeyCode buttonRight = KeyCode.D;
    private readonly KeyCode buttonLeft = KeyCode.A;

    bool isDown;
    Vector2 beforePos;

    bool buttonRightPressed;
    bool buttonLeftPressed;
    Rect AreaTouch;

    bool IsInTouchArea(Vector2 pos) {
        // Bounds are inclusive screen pixels; on a 1920-wide screen Start gives x from 480 to
        // 1728.
        if (pos.x >= AreaTouch.xMin && pos.x <= AreaTouch.xMax && pos.y >= AreaTouch.yMin && pos.y <= AreaTouch.yMax)
            return true;
        return false;
    }

	// Use this for initialization
	void Start () {
        buttonLeftPressed = false;
        buttonRightPressed = false;
	    AreaTouch.xMin = 0.25f*Screen.width;
        AreaTouch.xMax = 0.9f*Screen.width;
        AreaTouch.yMin = 0.2f*Screen.height;
        AreaTouch.yMax = 0.95f*Screen.height;
        isFirstAim = true;
        isFirstMove = true;
        GameManager.isJoyStick = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.W)) {
            GUIManager.instance.AcceleratorOnPress();
        } else if (Input.GetKeyUp(KeyCode.W)) {
            GUIManager.instance.AcceleratorOnRelease();
        }

        if (Input.GetKeyDown(KeyCode.S)) {
            GUIManager.instance.MoveBackOnPress();
        } else if (Input.GetKeyUp(KeyCode.S)) {
            GUIManager.instance.MoveBackOnRelease();
        }
        // Rotation sits in the branch for an already pressed key, so it starts the frame after key
        // down and still runs on the key-up frame.
        if (!buttonLeftPressed)
        {
            if (Input.GetKeyDown(buttonLeft))
            {
                buttonLeftPressed = true;
            }
        }
        else
        {
            Tank.instance.RotateTank(-4);
            if (Input.GetKeyUp(buttonLeft))
            {
                buttonLeftPressed = false;
            }
        }

        if (!buttonRightPressed)
        {
            if (Input.GetKeyDown(buttonRight))
            {
                buttonRightPressed = true;
            }
        }
        else
        {
            Tank.instance.RotateTank(4);
            if (Input.GetKeyUp(buttonRight))
            {
                buttonRightPressed = false;
            }
        }
	}

    public float GetAccelerometer() {
        // Returns only the sideways tilt of the device.
        return Input.acceleration.x;
    }

    bool isFirstMove = true;
    bool isFirstAim = true;

    /// <summary>
    /// A double tap on the aim stick fires through GUIManager.
    /// </summary>
    void On_JoystickDoubleTap(MovingJoystick move) {
        if (move.joystickName == "AimJoyStick") {
            GUIManager.instance.ShotButton();
        }
    }

    public void On_JoystickMove(MovingJoystick move) {
        if (move.joystickName == "AimJoyStick") {
            Tank.instance.MoveFocus(move.joystickAxis);
        } else {
            // The x axis turns the tank and the y axis sets speed directly, so y 0.5 gives 17.5.
            // Tank.Update then slows it each frame until the next move event.
            Tank.instance.RotateTank(move.joystickAxis.x * 7);
            Tank.instance.moveSpeed = move.joystickAxis.y*35;
        }
    }

    void On_JoystickMoveStart(MovingJoystick move) {
        
        // Each hint sprite hides once, on the first use of its own stick.
        if (isFirstAim && move.joystickName == "AimJoyStick") {
            GUIManager.instance.AimJoyStick.SetActive(false);
            isFirstAim = false;
        }
        if (isFirstMove && move.joystickName == "MoveJoyStick") {
            GUIManager.instance.MoveJoyStickSprite.SetActive(false);
            isFirstMove = false;
        }
    }



}

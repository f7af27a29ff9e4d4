/*
 * Orbits the camera around target at a fixed distance, turned by touch drags. The drag speed is
 * carried in velocityX and velocityY and eased toward zero each frame. The static camPos and
 * camEulers keep the last pose across scene loads, and setCamera restores it in Start before the
 * orbit angles are read from the transform.
 */
using UnityEngine;

public class rotateonmouse : MonoBehaviour
{
    public static Vector3 camPos;

    public static Vector3 camEulers;

    public float distance = 5f;

    public float xSpeed = 120f;

    public float ySpeed = 120f;

    public float yMinLimit = -20f;

    public float yMaxLimit = 80f;

    public float distanceMin = 0.5f;

    public float distanceMax = 15f;

    public float smoothTime = 2f;

    public Transform target;

    private float rotationYAxis;

    private float rotationXAxis;

    private float velocityX;

    private float velocityY;

    private Rect JoyStick;

    private bool isFirstTouch;

    private void Awake()
    {
    }

    private void Start()
    {
        setCamera();
        Vector3 eulerAngles = transform.eulerAngles;
        rotationYAxis = eulerAngles.y;
        rotationXAxis = eulerAngles.x;
        // Replaces whatever speeds are set in the Inspector.
        xSpeed = 15f;
        ySpeed = 15f;
        // Touch positions start at the bottom left, so this rect spans x from half to 1.5 screen
        // widths and y from minus two thirds to one third of the height. Touches in the lower
        // third of the right half are therefore ignored and left to the joystick.
        JoyStick = new Rect(Screen.width / 2, -Screen.height / 1.5f, Screen.width, Screen.height);
    }

    private void Update()
    {
        if (!target)
        {
            return;
        }
        // With two or more touches the second touch is used, otherwise the first.
        int fingers = Mathf.Clamp(Input.touchCount, 1, 2);
        if (Input.touchCount > 0 && Input.GetTouch(fingers - 1).phase == TouchPhase.Moved && !JoyStick.Contains(Input.GetTouch(fingers - 1).position))
        {
            velocityX += xSpeed * Input.GetTouch(fingers - 1).deltaPosition.x * 0.8f * Time.deltaTime;
            velocityY += ySpeed * Input.GetTouch(fingers - 1).deltaPosition.y * 0.8f * Time.deltaTime;
        }
        rotationYAxis += velocityX;
        rotationXAxis -= velocityY;
        // Only the pitch is clamped, to the range yMinLimit to yMaxLimit; the yaw grows freely.
        rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);
        Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0f);
        Vector3 offset = new Vector3(0f, 0f, -distance);
        Vector3 position = rotation * offset + target.position;
        transform.rotation = rotation;
        transform.position = position;
        camPos = position;
        camEulers = rotation.eulerAngles;
        // Easing toward zero with Lerp makes a drag keep turning for a short while after release.
        velocityX = Mathf.Lerp(velocityX, 0f, Time.deltaTime * smoothTime);
        velocityY = Mathf.Lerp(velocityY, 0f, Time.deltaTime * smoothTime);
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public void setCamera()
    {
        transform.position = camPos;
        transform.localEulerAngles = camEulers;
        print("SetCamera Called");
    }
}

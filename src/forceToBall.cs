/*
 * Rolls the player ball on each physics step from the keyboard keys or the on-screen OnDown flags,
 * pushing it relative to the camera transform camDir. At load it also decides whether lives are
 * counted; checkPointMgr reads isLife and sets life_of_player through _instance.
 */
using System;
using UnityEngine;

public class forceToBall : MonoBehaviour
{
    public static forceToBall _instance;

    public bool isNavPressed;

    private Rigidbody rb;

    public GameObject con;

    public Transform camDir;

    public bool isLife;

    public int life_of_player;

    public TextMesh lifeDisp;

    public int Curlevel;

    private void Awake()
    {
        _instance = this;
        if (PlayerPrefs.HasKey("InfiniteLives"))
        {
            int infiniteLives = PlayerPrefs.GetInt("InfiniteLives");
            // InfiniteLives set to 1 turns life counting off; any other value, or no key, keeps it
            // on.
            isLife = ((infiniteLives == 1) ? false : true);
        }
        else
        {
            isLife = true;
        }
    }

    private void Start()
    {
        isNavPressed = false;
        rb = gameObject.GetComponent<Rigidbody>();
        Screen.fullScreen = false;
        if (!isLife)
        {
            life_of_player = 1;
        }
    }

    private void FixedUpdate()
    {
        bool f = con.GetComponent<OnDown>().f;
        bool b = con.GetComponent<OnDown>().b;
        bool l = con.GetComponent<OnDown>().l;
        bool r = con.GetComponent<OnDown>().r;
        if (Input.GetKey(KeyCode.W) || f)
        {
            // Forward is the direction from the camera to the ball, so it follows the camera
            // rather than the ball's own rotation. Acceleration mode ignores mass, unlike the
            // Force mode used for the other three directions.
            Vector3 forward = rb.position - camDir.position;
            forward.Normalize();
            rb.AddForce(forward * 7f, ForceMode.Acceleration);
        }
        if (Input.GetKey(KeyCode.S) || b)
        {
            Vector3 back = camDir.position - rb.position;
            back.Normalize();
            rb.AddForce(back * 6f, ForceMode.Force);
        }
        if (Input.GetKey(KeyCode.D) || r)
        {
            Vector3 right = camDir.TransformDirection(Vector3.right);
            right.Normalize();
            rb.AddForce(right * 6f, ForceMode.Force);
        }
        if (Input.GetKey(KeyCode.A) || l)
        {
            Vector3 left = camDir.TransformDirection(Vector3.left);
            left.Normalize();
            rb.AddForce(left * 6f, ForceMode.Force);
        }
        // Drag is low while any direction is held and high otherwise, so the ball slows down by
        // itself when input stops.
        rb.drag = ((f || b || r || l || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.A)) ? 0.2f : 2f);
    }
}

/*
 * An obstacle in one of three modes chosen at Start. It spins around its Z axis at mul degrees per
 * second, bobs up and down between fixed heights, or, with neither flag set, acts as a switch. As
 * a switch it sinks in and turns on the woodShake of jack when a body with a Rigidbody hits it.
 * Collisions are ignored in the two moving modes.
 */
using DG.Tweening;
using UnityEngine;

public class keyhit2 : MonoBehaviour
{
    public bool isRotate;

    public bool isPingPong;

    public GameObject jack;

    public float mul;

    private Transform trans;

    private Vector3 startPos;

    private void Start()
    {
        trans = transform;
        startPos = trans.position;
        if (isRotate)
        {
            StartCoroutine(RotateObstacle());
        }
        else if (isPingPong)
        {
            StartCoroutine(doPingPong());
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.collider.attachedRigidbody && !isPingPong && !isRotate)
        {
            transform.DOLocalMoveZ(-0.05f, 2f);
            jack.GetComponent<woodShake>().enabled = true;
        }
    }

    private void OnCollisionExit(Collision col)
    {
        if (col.collider.attachedRigidbody && !isPingPong && !isRotate)
        {
        }
    }

    private System.Collections.IEnumerator RotateObstacle()
    {
        while (true)
        {
            // Scaling by Time.deltaTime keeps the spin rate the same at any frame rate.
            trans.Rotate(new Vector3(0f, 0f, Time.deltaTime * mul));
            yield return null;
        }
    }

    private System.Collections.IEnumerator doPingPong()
    {
        while (true)
        {
            // Y swings from -1.5 to 2.5 at 1.5 units per second; mul offsets the phase. X and Z
            // stay where the obstacle started.
            trans.position = new Vector3(startPos.x, Mathf.PingPong(1.5f * Time.time + mul, 4f) - 1.5f, startPos.z);
            yield return null;
        }
    }
}

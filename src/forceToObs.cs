/*
 * Slides the transform tr to local X -2.21 over one second while a body with a Rigidbody touches
 * this object. When contact ends the tween is killed, leaving tr where it stopped instead of
 * returning it.
 */
using DG.Tweening;
using UnityEngine;

public class forceToObs : MonoBehaviour
{
    public Rigidbody rb;

    public Transform tr;

    private void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.collider.attachedRigidbody)
        {
            tr.DOLocalMoveX(-2.21f, 1f);
        }
    }

    private void OnCollisionExit(Collision col)
    {
        if (col.collider.attachedRigidbody)
        {
            tr.DOKill();
        }
    }
}

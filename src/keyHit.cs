/*
 * A floor switch that a rolling body presses in. It sinks along local Z and then does one of three
 * things: fires the Unlock trigger on the Animator of way, moves objTrans out to targetPos and
 * back after timeBreak seconds, or turns objTrans slightly around Z. When isSupportNeeded is set,
 * the supports have their tweens and woodShake stopped and are moved back to the positions cached
 * in Start.
 */
using DG.Tweening;
using UnityEngine;

public class keyHit : MonoBehaviour
{
    public GameObject way;

    public bool isSupportNeeded;

    public bool isTransformMove;

    public bool isTransformRotate;

    public Transform objTrans;

    public GameObject[] supports;

    public float timeBreak = 5f;

    private Vector3 initPos;

    private bool isPrevCallInAction;

    public Vector3 targetPos;

    private Vector3[] allSupportPos = new Vector3[2];

    private Animator anim;

    private void Start()
    {
        isPrevCallInAction = false;
        if (way != null)
        {
            // Unlock mode, where neither move nor rotate is set, needs way assigned, because anim
            // stays null otherwise.
            anim = way.GetComponent<Animator>();
        }
        if (isTransformMove)
        {
            initPos = objTrans.position;
        }
        if (!isSupportNeeded)
        {
            return;
        }
        for (int i = 0; i < allSupportPos.Length; i++)
        {
            allSupportPos[i] = supports[i].transform.position;
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (!col.collider.attachedRigidbody)
        {
            return;
        }
        transform.DOLocalMoveZ(-0.05f, 2f);
        if (!isTransformMove && !isTransformRotate)
        {
            // In this mode the trigger is fired again on exit, so one press and release sets it
            // twice.
            anim.SetTrigger("Unlock");
        }
        else if (isTransformMove)
        {
            moveObject(isPrevCallInAction);
        }
        else if (isTransformRotate)
        {
            objTrans.DOLocalRotate(new Vector3(0f, 0f, -1.52f), 0.3f);
        }
        if (!isSupportNeeded)
        {
            return;
        }
        // Loops over supports.Length but only two positions are cached, so more than two entries
        // overflow allSupportPos.
        for (int i = 0; i < supports.Length; i++)
        {
            supports[i].transform.DOKill();
            supports[i].GetComponent<woodShake>().enabled = false;
            supports[i].transform.DOMove(allSupportPos[i], 0.5f);
            supports[i].GetComponent<woodShake>().isRockBridge = false;
        }
    }

    private void OnCollisionExit(Collision col)
    {
        if (col.collider.attachedRigidbody && !isTransformMove && !isTransformRotate)
        {
            anim.SetTrigger("Unlock");
        }
    }

    private void moveObject(bool b)
    {
        // While a return is pending, a new touch neither restarts the outward move nor starts
        // another SetBack.
        if (!b)
        {
            objTrans.DOMove(targetPos, 6f);
        }
        // A timeBreak of zero or less moves the object out without ever bringing it back.
        if (timeBreak > 0f && !b)
        {
            StartCoroutine(SetBack());
        }
    }

    private System.Collections.IEnumerator SetBack()
    {
        // StartCoroutine runs up to the first yield at once, so the flag is already set when
        // moveObject returns and blocks repeat presses for timeBreak seconds.
        isPrevCallInAction = true;
        yield return new WaitForSeconds(timeBreak);
        isPrevCallInAction = false;
        objTrans.DOMove(initPos, 6f);
    }
}

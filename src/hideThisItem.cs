/*
 * Deactivates this object's parent when a click or touch is released on it.
 */
using UnityEngine;

public class hideThisItem : MonoBehaviour
{
    private GameObject go;

    private void Start()
    {
        go = transform.parent.gameObject;
    }

    private void OnMouseUp()
    {
        go.SetActive(false);
    }
}

/*
 * Works as a home button: pressing enlarges it by 10%, and releasing restores its scale and loads
 * the HomeScreen scene 0.1 seconds later, so the restored size is seen before the load.
 */
using UnityEngine;

public class gohome : MonoBehaviour
{
    private Transform t;

    private Vector3 initScale;

    private void Start()
    {
        t = transform;
        initScale = t.localScale;
    }

    private void OnMouseDown()
    {
        t.localScale = initScale * 1.1f;
    }

    private void OnMouseUp()
    {
        t.localScale = initScale;
        Invoke("HomeScreen", 0.1f);
    }

    private void HomeScreen()
    {
        Application.LoadLevel("HomeScreen");
    }
}

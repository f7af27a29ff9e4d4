/*
 * Starts a share through FBSharing.fbshare when a click or touch is released on this object's
 * collider.
 */
using UnityEngine;

public class fShareCLick : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnMouseUp()
    {
        FBSharing.fbshare.shareOnfb();
    }
}

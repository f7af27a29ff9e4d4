/*
 * Rocks the object around Z between 0 and 5 degrees, taking 2.5 seconds each way.
 */
using UnityEngine;

public class pingball : MonoBehaviour
{
    private void Update()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, Mathf.PingPong(Time.time * 2f, 5f));
    }
}

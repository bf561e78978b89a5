/*
 * At start, centres the camera horizontally on the target while keeping its own y and z.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour 
{
    public Transform target;
    private void Start()
    {
        transform.position = new Vector3(target.transform.position.x, transform.position.y, transform.position.z);
    }
    void Update ()
    {
    }
}

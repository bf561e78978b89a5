/*
 * Each frame converts the mouse's screen x, paired with this object's y and z, to world space,
 * then moves pointer to that x and z times offset while keeping its height.
 */
using UnityEngine;

public class MovePointer : MonoBehaviour {

    public Transform pointer;
    public float offset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 mouseOnScreen = new Vector3(Input.mousePosition.x,this.transform.position.y, this.transform.position.z);
        // ScreenToWorldPoint reads the z value as the distance from the camera.
        Vector3 finalpoint= Camera.main.ScreenToWorldPoint(mouseOnScreen);

        pointer.position = new Vector3(finalpoint.x*offset, pointer.position.y, finalpoint.z*offset);
    }
}

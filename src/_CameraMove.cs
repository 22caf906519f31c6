/*
 * Each frame eases the camera toward a point at the player's x, 3.84 units behind the player in z,
 * at a fixed height of 3.3, with CamSpeed setting how fast.
 */
using UnityEngine;

public class _CameraMove : MonoBehaviour {

    public Transform playerTransform;
    public float CamSpeed = 1;
	Vector3 Actual;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        
		// Actual starts at the origin, so the camera glides in from there over the first frames.
		Actual = new Vector3(Mathf.LerpAngle(Actual.x, playerTransform.position.x, CamSpeed * Time.deltaTime),Mathf.LerpAngle(Actual.y,3.3f, CamSpeed * Time.deltaTime),Mathf.LerpAngle(Actual.z,playerTransform.position.z-3.84f,CamSpeed * Time.deltaTime));
		transform.position = Actual;

    }
}

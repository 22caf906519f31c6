/*
 * Scores this object's motion for the player once 1.5 seconds have passed since Start. Each frame
 * it sums the absolute velocity components of its Rigidbody into count: above 1 it adds score and
 * vibrates the Player-tagged object, and above 4 it also shakes the camera. Falling below y = -10
 * destroys the object, with or without the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyObject : MonoBehaviour {

	public float count;
	private bool licz;
	// Use this for initialization
	void Awake(){

		licz = false;

	}

	void Start () {
		StartCoroutine (YieldTime ());

	}
	IEnumerator YieldTime()
	{
		yield return new WaitForSeconds(1.5f);
		licz = true;
	}
	// Update is called once per frame
	void Update () {
		if (licz ) {
			GameObject gm = GameObject.FindGameObjectWithTag ("Player");
			_PlayerScore _pl_score = gm.GetComponent<_PlayerScore> ();
			float Score;
			Rigidbody rb = GetComponent<Rigidbody> ();
			Vector3 vel = rb.velocity;
			float x;
			float y;
			float z;
			if (vel.x > 0) {
				x = vel.x;
			} else {
				x = vel.x * -1;
			}
			if (vel.y > 0) {
				y = vel.y;
			} else {
				y = vel.y * -1;
			}
			if (vel.z > 0) {
				z = vel.z;
			} else {
				z = vel.z * -1;
			}

			// count is the sum of absolute components, e.g. velocity (2, -1, 0.5) gives 3.5, which
			// scores but does not shake.
			count = x +
			y +
			z;

			if (count > 1f) {
				// Multiplying by deltaTime makes the score grow per second of fast motion rather
				// than per frame.
				Score = _pl_score.multiplier * count * Time.deltaTime;
				gm.GetComponent<_PlayerScore> ().AddScore (Score);
				gm.GetComponent<_PlayerControll> ().Vibration (0.5f);
			}
			if (count > 4f) {
				EZCameraShake.CameraShaker.Instance.ShakeOnce (0.2f, 6f, 0f, 1f);
			}
		}
		if (transform.position.y < -10f) {
			DestroyImmediate (gameObject);
		}
	}
}

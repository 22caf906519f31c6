/*
 * In build scene 3 the effect keeps the default rotation and pauses once the Player object can no
 * longer fly; in any other scene it is flipped 180 degrees about X.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParticleCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (SceneManager.GetActiveScene ().buildIndex == 3) {
			transform.rotation = Quaternion.Euler (0, 0, 0);
		} else {
			transform.rotation = Quaternion.Euler (180, 0, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Player is found by name every frame, so a missing object named Player throws here.
		if (SceneManager.GetActiveScene ().buildIndex == 3 && GameObject.Find ("Player").GetComponent<_PlayerControll> ().canFly==false) {

			GetComponent<ParticleSystem> ().Pause ();
		}
	}
}

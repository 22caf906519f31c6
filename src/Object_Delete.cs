/*
 * Destroys its GameObject six seconds after it awakes.
 */
using UnityEngine;

public class Object_Delete : MonoBehaviour {

	private float lifetime = 6.0f;

	void Awake () {
		Destroy (gameObject, lifetime);
	}
	void Start () {
	}


	void Update () {

	}

}

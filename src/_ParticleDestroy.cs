using UnityEngine;

public class _ParticleDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Removes the effect object 2 seconds after it spawns so particles do not pile up.
        Destroy(gameObject, 2f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets the body fall under physics for DestroyTime seconds, then freezes it by making it
/// kinematic.
/// </summary>
public class _RigibodyKinematic : MonoBehaviour {

    public float DestroyTime;
    // Use this for initialization
    void Start () {
        GetComponent<Rigidbody>().isKinematic = false;
        StartCoroutine(TurnOff(DestroyTime));
	}

    IEnumerator TurnOff(float time)
    {
        yield return new WaitForSeconds(time);
        GetComponent<Rigidbody>().isKinematic = true;

    }

    // Update is called once per frame
    void Update () {
		
	}
}

/*
 * A pickup that, when a Player-tagged collider enters it, adds one to the saved PointsCollected
 * total and plays its sound. _PlayerControll resets that total at the start of each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class _PointScript : MonoBehaviour {

    [Header("Audio")]
    AudioSource aud_Src;

    public AudioClip aud_BoostPoint;

    public float Money = 1000;

    // Use this for initialization
    void Start ()
    {
        aud_Src = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            PlayerPrefs.SetInt("PointsCollected", PlayerPrefs.GetInt("PointsCollected", 0) + 1);
            aud_Src.PlayOneShot(aud_BoostPoint);

            // While the sound plays, the pickup is hidden and its collider turned off, so it
            // cannot be collected twice; it is destroyed once the clip length has passed.
            if (!aud_Src.isPlaying) Destroy(gameObject);

            else
            {
                StartCoroutine(Destroy(aud_BoostPoint.length));
                GetComponent<BoxCollider>().enabled = false;
                GetComponent<MeshRenderer>().enabled = false;
            }

        }
    }
    IEnumerator Destroy(float t)
    {
        yield return new WaitForSeconds(t);
        Destroy(gameObject);
    }
}

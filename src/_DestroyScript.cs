using UnityEngine;

public class _DestroyScript : MonoBehaviour
{
	AudioSource aud_src;
	public AudioClip aud_Destroy;
    // Use this for initialization
    void Start ()
    {
		// The AudioSource must sit on this same object, because no RequireComponent adds it.
		aud_src = GetComponent<AudioSource> ();

    }
	
	// Update is called once per frame
	void Update ()
    {		
	}



	void OnTriggerEnter(Collider col)
	{
		// Unlike the boosts, there is no once-only guard, so every entry by the player counts
		// again.
		if (col.tag == "Player") {
			aud_src.PlayOneShot (aud_Destroy);
			col.gameObject.GetComponent<_PlayerScore>().Destroy();
			col.gameObject.GetComponent<_PlayerControll>().Vibration(0.5f);
		}
	}
}

/*
 * Speeds up the player on the first trigger contact with a Player-tagged collider. It then plays
 * the boost sound and removes this component so later contacts do nothing.
 */
using UnityEngine;

// zwieksza predkosc

[RequireComponent(typeof(AudioSource))]
public class _BoostSpeed : MonoBehaviour
{

	/// <summary>
	/// Destroy takes effect at the end of the frame, so this flag blocks a second trigger in the
	/// meantime.
	/// </summary>
	bool activated;

	// ===== PUBLIC VAR ===== //
	[Header ("Audio")]
	AudioSource aud_Src;
	public AudioClip aud_BoostSpeed;
	// ===== PUBLIC VAR ===== //

	// ===== DEFAULT PROPERTIES ===== //
	void Start () {
		aud_Src = GetComponent<AudioSource> ();
	}

	void Update () {

	}
	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Player" && activated == false) {
			col.gameObject.GetComponent<_PlayerControll>().SpeedBoost();
			aud_Src.PlayOneShot (aud_BoostSpeed);
			activated = true;
			Destroy(GetComponent<_BoostSpeed>());
		}
	}
}

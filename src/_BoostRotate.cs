/*
 * Reverses the player's flight direction on the first trigger contact with a Player-tagged
 * collider. It then plays the boost sound and removes this component so it cannot fire again.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class _BoostRotate : MonoBehaviour {

	bool activated;

	// ===== PUBLIC VAR ===== //
	[Header("Audio")]
	AudioSource aud_Src;
	public AudioClip aud_BoostRotate;
	// ===== PUBLIC VAR ===== //

	// ===== DEFAULT PROPRTIES ===== //

	void Start () {
		aud_Src = GetComponent<AudioSource> ();
	}

	void Update () {

	}
	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Player" && activated == false) {
			col.gameObject.GetComponent<_PlayerControll> ().RotateFlyDirectrion ();
			aud_Src.PlayOneShot (aud_BoostRotate);
			activated = true;
			// Only this component is removed, so the object and its AudioSource stay and the clip
			// keeps playing.
			Destroy (GetComponent<_BoostRotate> ());
		}
	}
}

/*
 * Plays the musics clips in order and loops back to the first after the last, starting the next
 * clip whenever the AudioSource has stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _PlayList : MonoBehaviour
{
    public AudioClip[] musics;

    private int playlistlenght;
    private int current_music;
    AudioSource audsrc;

    // Use this for initialization
    void Start ()
    {
        audsrc = GetComponent<AudioSource>();
        current_music = 0;
        playlistlenght = musics.Length;
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(!audsrc.isPlaying)
        {
            // current_music is the index of the next clip, so with three clips the order is 0, 1,
            // 2, 0, 1 and so on.
            if (current_music < playlistlenght)
            {
                audsrc.clip = musics[current_music];
                audsrc.Play();
                current_music++;
            }

            else
            {
                current_music = 0;
                audsrc.clip = musics[current_music];
                audsrc.Play();
                current_music++;
            }
        }
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Volume slider. The raw 0..1 value is saved, and the applied volume is value^(log base 4 of 10),
/// matching the game scene. For example, 0.5 gives about 0.32.
/// </summary>
public class Settings_Controller : MonoBehaviour
{
    public Scrollbar Sound_Bar;
    public float Volume;

    // Use this for initialization
    void Start ()
    {
        // The same default as the game scene when nothing is saved.
        Volume = PlayerPrefs.GetFloat("Settings_Volume", .5f);
        Sound_Bar.value = Volume;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Volume = Mathf.Pow(Mathf.Clamp01(Sound_Bar.value), Mathf.Log(10, 4));
        PlayerPrefs.SetFloat("Settings_Volume", Sound_Bar.value);
        AudioListener.volume = Volume;
    }
}

/*
 * Shows the saved player name, or "Player" when none is saved, in a field the user cannot edit.
 */
using UnityEngine;
using UnityEngine.UI;

public class _UserName : MonoBehaviour
{
    public string a_username;
    public InputField InFiel;

    // Use this for initialization
    void Start()
    {
        InFiel.text = PlayerPrefs.GetString("Player_Name", "Player");
        InFiel.enabled = false;
    }
}

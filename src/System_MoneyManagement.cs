/*
 * Reads and writes the player's Money value through the OnlineHighScore component on the same
 * GameObject. Download_Money and Update_Money take the player name from the Player_Name preference
 * and start a coroutine that sends the request and checks for completion every 0.2 seconds. The
 * actualized and updated flags go false when a request starts and true when it ends, and callers
 * poll them through isActualized and isUpdated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(OnlineHighScore))]
public class System_MoneyManagement : MonoBehaviour
{
    public float Money = 0.0f;
    private OnlineHighScore System;
    public string name;

    public bool actualized = false;
    public bool updated = false;

	// Use this for initialization
	void Start ()
    {
        actualized = false;
        updated = false;
        name = PlayerPrefs.GetString("Player_Name");
       
        System = GetComponent<OnlineHighScore>();
        // Money stays at -1 until a download completes.
        Money = -1.0f;
	}

    public void Download_Money()
    {
        actualized = false;
        name = PlayerPrefs.GetString("Player_Name");
        StartCoroutine(DownloadMoney(name));
    }
	
    IEnumerator DownloadMoney(string _name)
    {
        Debug.Log("Downloading Money Amount");
        GetComponent<OnlineHighScore>().get_varible(_name, "Money");
        Debug.Log("Waiting");
        // Checks every 0.2 seconds with no time limit, so actualized stays false until the
        // component reports the value was got.
        while (!GetComponent<OnlineHighScore>().wasVaribleGot())
        {

            yield return new WaitForSeconds(0.2f);
        }
        // The value is read only after wasVaribleGot has returned true.
        Money = GetComponent<OnlineHighScore>().gotVarible();
        Debug.Log("Money Amount Downloaded");
        actualized = true;
    }

    public void Update_Money(float _money)
    {
        updated = false;
        name = PlayerPrefs.GetString("Player_Name");
        StartCoroutine(UpdateMoney(name, _money));
    }

    IEnumerator UpdateMoney(string _name, float _money)
    {
        Debug.Log("Changing Money Amount");
        GetComponent<OnlineHighScore>().set_varible(_name, "Money", _money);
        Debug.Log("Waiting");
        while (!GetComponent<OnlineHighScore>().wasVaribleSet())
        {

            yield return new WaitForSeconds(0.2f);
        }
        Debug.Log("Money Amount Changed");
        // Set only after wasVaribleSet returns true, so a pending write leaves isUpdated false.
        updated = true;
    }

    public bool isActualized()
{
    return this.actualized;
}
    public bool isUpdated()
{
    return this.updated;
}
}

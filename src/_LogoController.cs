/*
 * Marks plane 0 as owned, the flag the shop reads for it, then waits one second, fades the logo
 * out over two seconds and loads scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _LogoController : MonoBehaviour {

    public RawImage Logo;

    // Use this for initialization
    void Start ()
    {
        if (PlayerPrefs.GetInt("Plane_Bought_0", 0) == 0)
        {
            PlayerPrefs.SetInt("Plane_Bought_0", 1);
        }
        StartCoroutine(OnRun());
    }

    IEnumerator OnRun()
    {
        yield return new WaitForSeconds(1f);
        Logo.CrossFadeAlpha(0f, 2f, false);
        yield return new WaitForSeconds(2f);
        // Loads by build index, so the scene that should follow must sit at index 1 in the build
        // settings.
        SceneManager.LoadScene(1, LoadSceneMode.Single);
        Logo.enabled = false;
        GameObject.Find("EventSystem").GetComponent<EventSystem>().firstSelectedGameObject = GameObject.Find("Button_StartGame");

    }
	// Update is called once per frame
	void Update () {
		
	}
}

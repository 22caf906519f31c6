/*
 * Scene changes start a screen transition on this object's _BlackScreen, wait two seconds and then
 * load the named scene; ExitGame quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class _Menu : MonoBehaviour
{
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void GoToScene(string _SceneName)
    {
        StartCoroutine(Go_To_Scene(_SceneName));
    }
    IEnumerator Go_To_Scene(string _SceneName)
    {
        if (_SceneName != "Scene_MainGame")
        {
            GetComponent<_BlackScreen>().BlackIn(1f);
        }
        else
        {
            GetComponent<_BlackScreen>().BlackIn(1f);
            // Only "Scene_MainGame" also gets LoadIn(0.5f) on top of the BlackIn every scene gets.
            GetComponent<_BlackScreen>().LoadIn(0.5f);
        }


        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(_SceneName, LoadSceneMode.Single);
    }
	public void ExitGame()
	{
		Application.Quit();
	}
}

/*
 * Drives a login screen. LogIn passes a non-empty name and password to the OnlineHighScore
 * component on the same GameObject, and FixedUpdate polls that component every physics step for
 * the login status and error text. Once logged in, it loads the configured scene once, saves the
 * typed name under the Player_Name preference, and destroys the EventSystem and this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(OnlineHighScore))]
public class System_LogIn : MonoBehaviour
{
    private OnlineHighScore System;
    public Text Error_Text;
    public InputField Name_InputField;
    public InputField Password_InputField;
    public bool LoggedIn = false;
    bool ChangingScene = false;
    public string SceneName = "Scene_MainMenu";

	// Use this for initialization
	void Start ()
    {
        Error_Text.text = string.Empty;
        System = GetComponent<OnlineHighScore>();
        LoggedIn = false;
        ChangingScene = false;
    }

    private void FixedUpdate()
    {
        LoggedIn = System.islogged();

        // ChangingScene keeps the load from repeating on later steps before this object is gone.
        if (LoggedIn && !ChangingScene)
        {
            ChangeScene();
            PlayerPrefs.SetString("Player_Name", Name_InputField.text);
            ChangingScene = true;
        }

        // This check uses last step's text, because the new errors are copied in below it, so a
        // new message appears one step late.
        if (Error_Text.text == string.Empty)
            Error_Text.enabled = false;
        else
            Error_Text.enabled = true;

        Error_Text.text = System.GetErrors();
    }

    public void LogIn()
    {
        if (Name_InputField.text != string.Empty && Password_InputField.text != string.Empty)
        {
            System.log_in(Name_InputField.text, Password_InputField.text);
        }
    }

    public void ChangeScene()
    {
        Destroy(GameObject.Find("EventSystem"));
        SceneManager.LoadScene(SceneName, LoadSceneMode.Single);
        Destroy(this.gameObject);
    }


}

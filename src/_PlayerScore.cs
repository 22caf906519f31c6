/*
 * Shows the rounded score each frame and raises multiplier by 0.01 every five seconds. Calling
 * Destroy ends a run: flying stops, and half a second later the score is saved as LastScore and
 * added to TotalScore. The after-game scene is then loaded through the _Menu on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class _PlayerScore : MonoBehaviour {

    public Text ScoreText;
    public Text LivesText;

    public float Lives;
    public float Score;

    public float multiplier = 1f;
    // Use this for initialization
    void Start ()
    {
        StartCoroutine(BiggerMultiplier());
        Score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ScoreText.text = "Score: " + Mathf.Round(Score);
        LivesText.text = "";
    }

    IEnumerator BiggerMultiplier()
    {
        yield return new WaitForSeconds(5f);
        multiplier += 0.01f;

        StartCoroutine(BiggerMultiplier());
    }

    public void AddScore(float add)
    {
        Score += add;
    }

    public void Destroy()
    {
        StartCoroutine(Destroying());
    }

    IEnumerator Destroying()
    {
        GetComponent<_PlayerControll>().canFly = false;
        yield return new WaitForSeconds(0.5f);
        PlayerPrefs.SetFloat("LastScore", Score);
        PlayerPrefs.SetFloat("TotalScore", PlayerPrefs.GetFloat("TotalScore", 0f) + Score);
        GetComponent<_Menu>().GoToScene("Scene_AfterGame");

    }
}

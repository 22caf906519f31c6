/*
 * Builds the post-ride statistics screen: it reads the last and total score from PlayerPrefs,
 * turns the last score into ride money, and sends the results online through OnlineHighScore while
 * _BlackScreen overlays cover the screen. It then credits money through System_MoneyManagement.
 * Update redraws the four labels every frame, so values appear as each step fills them in. Each
 * network step polls its flag every 0.2 seconds with no limit, so a request that never reports
 * success keeps the sequence waiting there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatisticsController : MonoBehaviour
{
    [Header("Stats")]
    public float _totalScore;
    public float _lastScore;
    public float _Money;
    public float _VarMoney;
    public float moneytoadd;
    [Header("Texts")]
    public Text Text_totalScore;
    public Text Text_lastScore;
    public Text Text_Money;
    public Text Text_LastMoney;
    public float ScoreToMoney = 150f;

    void Start ()
	{
		// Covers the screen at once and fades the sync indicator in over a second; both are lifted
		// only at the end of SendAndShow.
		GetComponent<_BlackScreen> ().BlackIn (0f);
		GetComponent<_BlackScreen> ().SyncIn (1f);

        _VarMoney = 0;
        LoadPrefs();
        CalculateRide();
        StartCoroutine (SendAndShow ());
    }

	private IEnumerator SendAndShow ()
	{
		OnlineHighScore System = GetComponent<OnlineHighScore> ();
		Debug.Log ("-Submiting Best Score-");
		System.submit_score (PlayerPrefs.GetString ("Player_Name"), PlayerPrefs.GetFloat ("LastScore", 0f));
		Debug.Log ("Waiting");
		while (!System.wasScoreSubmited ()) {
			yield return new WaitForSeconds (0.2f);
		}
		Debug.Log ("Done");
		Debug.Log ("Submiting Total Time");
		System.add_to_varible (PlayerPrefs.GetString ("Player_Name"), "Total_Time", PlayerPrefs.GetFloat ("LastTime", 0f));
		Debug.Log ("Waiting");
		while (!System.wasVaribleChanged ()) {
			yield return new WaitForSeconds (0.2f);
		}
		Debug.Log ("Done");
		// wasVaribleChanged stays true until reset, so clearing it here makes the next loop wait
		// for the Total_Score request instead of passing at once.
		System.resetVaribleChanged ();
		Debug.Log ("Submiting Total Score");
		System.add_to_varible (PlayerPrefs.GetString ("Player_Name"), "Total_Score", PlayerPrefs.GetFloat ("LastScore", 0f));
		Debug.Log ("Waiting");
		while (!System.wasVaribleChanged ()) {
			yield return new WaitForSeconds (0.2f);
		}
		Debug.Log ("Done");
		System.resetVaribleChanged ();
		Debug.Log ("Submiting Divider");
		// Score per unit of time, e.g. 600 over 120 gives 5; with LastTime at its default 0 the
		// float division gives infinity or NaN, not an exception.
		float _divider = PlayerPrefs.GetFloat ("LastScore", 0f) / PlayerPrefs.GetFloat ("LastTime", 0f);
		System.submit_varible (PlayerPrefs.GetString ("Player_Name"), _divider, "Divider");
		Debug.Log ("Waiting");
		while (!System.was_variblesubmit ()) {
			yield return new WaitForSeconds (0.2f);
		}
		Debug.Log ("Done");
		// The highscore download is not waited on, so the money steps run while the table loads.
		System.show_highscore ();
		System_MoneyManagement MoneySystem = GetComponent<System_MoneyManagement> ();
		MoneySystem.Download_Money ();
		while (!GetComponent<System_MoneyManagement> ().isActualized ()) {
			yield return new WaitForSeconds (0.2f);
		}
		_Money = GetComponent<System_MoneyManagement> ().Money;
		// Ride money is 50 per collected point plus _VarMoney, e.g. 3 points and a last score of
		// 1000 give 150 + 7 = 157.
		moneytoadd = PlayerPrefs.GetInt ("PointsCollected", 0) * 50 + _VarMoney;
		// Update_Money is given the new total, which is why the balance was downloaded first and
		// the ride money added to it.
		MoneySystem.Update_Money (moneytoadd + _Money);
		while (!GetComponent<System_MoneyManagement> ().isUpdated ()) {
			yield return new WaitForSeconds (0.2f);
		}
		// Downloads again so _Money shows the balance as stored after the update.
		MoneySystem.Download_Money ();
		while (!GetComponent<System_MoneyManagement> ().isActualized ()) {
			yield return new WaitForSeconds (0.2f);
		}
		_Money = GetComponent<System_MoneyManagement> ().Money;
		GetComponent<_BlackScreen> ().SyncOut (1f);
		GetComponent<_BlackScreen> ().BlackOut (2f);
	}

	void Update ()
    {
        Text_totalScore.text = "Total Score: " + Mathf.RoundToInt(_totalScore).ToString();
        Text_lastScore.text = "Result: " + Mathf.RoundToInt(_lastScore).ToString();
        Text_LastMoney.text = "Money For Ride: " + moneytoadd.ToString();
        Text_Money.text = "$$$: " + _Money.ToString();
    }

    public void ResetPrefs()
    {
        // Every PlayerPrefs key is cleared, so the reloaded scores fall back to 0.
        PlayerPrefs.DeleteAll();
        LoadPrefs();
    }

    void CalculateRide()
    {
        _lastScore = PlayerPrefs.GetFloat("LastScore", 0f);
        // With ScoreToMoney at 150, a last score of 1000 gives RoundToInt(6.67) = 7.
        _VarMoney = Mathf.RoundToInt(_lastScore / ScoreToMoney);
        LoadPrefs();
    }
    void LoadPrefs()
    {
        _totalScore = PlayerPrefs.GetFloat("TotalScore", 0f);
        _lastScore = PlayerPrefs.GetFloat("LastScore", 0f);
        StartCoroutine("Load_Prefs");
    }

    /// <summary>
    /// Runs alongside SendAndShow, and each of them writes _Money when its own download finishes.
    /// </summary>
    private IEnumerator Load_Prefs()
    {
        GetComponent<System_MoneyManagement>().Download_Money();
        while(!GetComponent<System_MoneyManagement>().isActualized())
        {
            yield return new WaitForSeconds(0.2f);
        }
        _Money = GetComponent<System_MoneyManagement>().Money;
    }
}

/*
 * Flies the player craft in the main run. Each frame it reads screen halves on Android, or A/D,
 * the arrows and the horizontal axis elsewhere, eases a sideways drift and a bank toward that
 * input, and moves forward at a speed easing toward flySpeed. Coroutines started in Start raise
 * flySpeed and add score once per second. Past 500000 points the day objects are swapped for night
 * ones behind a fade. The plane model comes from the saved "ChoosedPlane" index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class _PlayerControll : MonoBehaviour
{
    private bool playerIndexSet;

    /// <summary>
    /// FastFly raises this by 0.05 each second up to 1000, and SpeedBoostIE adds flySpeedBoost for
    /// five seconds.
    /// </summary>
    public float flySpeed = 10f;
    public float flySpeedBoost = 2f;
    /// <summary>
    /// Forced to 0 while canFly is false; it also sets the sideways steer speed and the speed
    /// readout.
    /// </summary>
    public float actualSpeed;
    public float SpeedSmooth = 0.5f;
    public bool canFly = true;
    public float RotationSpeed = 1f;
    public float SpeedSmooth2 = 7f;

    public Transform Controller;
    public Transform Starship;
    /// <summary>
    /// Indexed by the saved plane choice together with PlaneMeshes, so both arrays must list planes
    /// in the same order.
    /// </summary>
    public GameObject[] Planes;

    private Vector3 targetAngle;
    private Vector3 currentAngle;

    private Vector3 targetPlaneRot;
    private Vector3 currentPlaneRot;

    private float Horiz;
    private float TouchCord;

    public Text Text_Speed;
    public Mesh[] PlaneMeshes;

    [Header("Audio")]
    AudioSource aud_Src;

    public float wantsteer;
    private string gamemode;

    public GameObject[] DayObjects;
    public GameObject[] NightObjects;

    // Use this for initialization
    void Start()
    {
        // Resets run counters: each pickup raises PointsCollected and Time_Check raises LastTime
        // once per second.
        PlayerPrefs.SetInt("PointsCollected", 0);

        PlayerPrefs.SetFloat("LastTime", 0);
        actualgamemode = 0;
        SetMode("Day");
        var linVol = PlayerPrefs.GetFloat("Settings_Volume", .5f);
        var linVolClamped = Mathf.Clamp01(linVol);
        // The stored slider value is raised to the power log base 4 of 10, about 1.66, so 0.5
        // gives roughly 0.32.
        var logVol = Mathf.Pow(linVolClamped, Mathf.Log(10, 4));

        AudioListener.volume = logVol;


        Cursor.visible = false;
        actualSpeed = flySpeed;
        CreatePlane();
        StartCoroutine("Time_Check");
        aud_Src = GetComponent<AudioSource>();

        StartCoroutine(FastFly());

        targetAngle = transform.eulerAngles;
    }


    /// <summary>
    /// Restarts itself after each one-second wait; at flySpeed 10 it adds 130 points per tick.
    /// WaitForSeconds uses scaled time, so it halts while paused.
    /// </summary>
    IEnumerator Time_Check()
    {
        yield return new WaitForSeconds(1f);

        PlayerPrefs.SetFloat("LastTime", PlayerPrefs.GetFloat("LastTime", 0f) + 1f);
        GetComponent<_PlayerScore>().Score += flySpeed * 13;

        StartCoroutine("Time_Check");
    }

    void CreatePlane()
    {
        int ChoosedPlaneID = PlayerPrefs.GetInt("ChoosedPlane", 0);
        GameObject planetmp = Planes[ChoosedPlaneID];
        GetComponent<MeshCollider>().sharedMesh = PlaneMeshes[ChoosedPlaneID];

        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
        Vector3 rotate = planetmp.GetComponent<Transform>().eulerAngles;

        // The copy keeps the prefab's rotation, sits 0.2 above the player and is parented to it;
        // Update banks it through Starship.
        GameObject starsceleton = Instantiate(planetmp, pos, Quaternion.Euler(rotate));
        starsceleton.GetComponent<Transform>().parent = this.gameObject.transform;
        Starship = starsceleton.GetComponent<Transform>();

    }

    /// <summary>
    /// Any value other than "Day" or "Night" leaves both object sets and gamemode unchanged.
    /// </summary>
    public void SetMode(string pora)
    {
        if(pora == "Day")
        {
            for (int i = 0; i < DayObjects.Length; i++)
            {
                DayObjects[i].SetActive(true);
            }
            for (int i = 0; i < NightObjects.Length; i++)
            {
                NightObjects[i].SetActive(false);
            }
            gamemode = "Day";
        }
        if (pora == "Night")
        {
            for (int i = 0; i < DayObjects.Length; i++)
            {
                DayObjects[i].SetActive(false);
            }
            for (int i = 0; i < NightObjects.Length; i++)
            {
                NightObjects[i].SetActive(true);
            }
            gamemode = "Night";
        }
    }
    /// <summary>
    /// Holds the child WorldGenerator's RenderTime at 5 for about seven seconds: five before the
    /// fade, one while the screen is dark and the mode switches, and one while it fades back. The
    /// saved value is then restored.
    /// </summary>
    IEnumerator ChengMode(string pora)
    {
        float savetime = GetComponentInChildren<WorldGenerator>().RenderTime;

        GetComponentInChildren<WorldGenerator>().RenderTime = 5;
        yield return new WaitForSeconds(5f);

        GetComponent<_BlackScreen>().BlackIn(1f);

        yield return new WaitForSeconds(1f);
        SetMode(pora);
        GetComponent<_BlackScreen>().BlackOut(1f);

        yield return new WaitForSeconds(1f);

        GetComponentInChildren<WorldGenerator>().RenderTime = savetime;
    }

    public string GetMode()
    {
        return gamemode;
    }
    public int a;


    public bool Paused = false;
    public RawImage PauseScreen;
    /// <summary>
    /// Set to 1 when the night switch starts, so Update starts ChengMode only once.
    /// </summary>
    int actualgamemode;

    public float acutalsteer;
    void Update()
    {
		aud_Src.pitch = actualSpeed * -0.1f;

		if (!canFly)
		{
			actualSpeed = 0;
		}

        // actualSpeed 10 shows 10*12+200 = 320 Mph.
        Text_Speed.text = "Speed: " + Mathf.RoundToInt(actualSpeed * 12 + 200).ToString() + "Mph";



        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                // A touch exactly at the screen's middle matches neither branch, so the previous
                // steer and bank stay.
                Horiz = Screen.width / 2;
                TouchCord = Input.GetTouch(0).position.x;

                if (TouchCord < Horiz)
                {
                    targetPlaneRot.z = 20;
                    wantsteer = -actualSpeed;
                }
                else if (TouchCord > Horiz)
                {
                    targetPlaneRot.z = -20;
                    wantsteer = actualSpeed;
                }
            }
            else
            {
                targetPlaneRot.z = 0;
                wantsteer = 0;
            }
        }
        else
        {
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) ||Input.GetAxis("Horizontal") < 0)
            {
                targetPlaneRot.z = 20;
                wantsteer = -actualSpeed;
            }
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || Input.GetAxis("Horizontal") > 0)
            {
                targetPlaneRot.z = -20;
                wantsteer = actualSpeed;
            }
            else
            {
                targetPlaneRot.z = 0;
                wantsteer = 0;
            }

        }

        // At SpeedSmooth2 7 and 60 fps the steer closes about 12% of the gap each frame.
        acutalsteer = Mathf.Lerp(acutalsteer, wantsteer, SpeedSmooth2 * Time.deltaTime);
        transform.Translate(Vector3.right * acutalsteer * Time.deltaTime);

        actualSpeed = Mathf.Lerp(actualSpeed, flySpeed, SpeedSmooth * Time.deltaTime);
        transform.Translate(Vector3.forward * actualSpeed * Time.deltaTime);


        currentAngle = transform.eulerAngles;
        // LerpAngle wraps at 360, so a turn from 350 to 10 goes the short way.
        currentAngle = new Vector3(Mathf.LerpAngle(currentAngle.x, targetAngle.x, RotationSpeed * Time.deltaTime), Mathf.LerpAngle(currentAngle.y, targetAngle.y, RotationSpeed * Time.deltaTime), Mathf.LerpAngle(currentAngle.z, targetAngle.z, RotationSpeed * Time.deltaTime));
        transform.eulerAngles = currentAngle;


        currentPlaneRot = Starship.eulerAngles;
        // The model's x tilt is held at 0 and its z bank eases four times faster than the parent
        // turns.
        currentPlaneRot = new Vector3(0, currentPlaneRot.y, Mathf.LerpAngle(currentPlaneRot.z, targetPlaneRot.z, RotationSpeed * 4 * Time.deltaTime));
        Starship.eulerAngles = currentPlaneRot;

        if(GetComponent<_PlayerScore>().Score > 500000 && actualgamemode == 0)
        {
            StartCoroutine(ChengMode("Night"));
            actualgamemode = 1;
        }

        //Pause
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
    }

    public void SetzZero()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
    public void SetyZero()
    {
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }

    public void Vibration(float time)
    {
        StartCoroutine("Vibra", time);
    }

    IEnumerator FastFly()
    {
        yield return new WaitForSeconds(1f);
		// At 0.05 per second, climbing from 10 to 1000 takes about 19800 seconds; growth stops
		// while canFly is false.
		if (flySpeed < 1000 && canFly)
		{
			flySpeed += 0.05f;
		}
        StartCoroutine(FastFly());
    }



    IEnumerator Vibra(float time)
    {
        yield return new WaitForSeconds(time);

    }

    public void RotateFlyDirectrion()
    {
        // Integer Random.Range excludes the upper bound, so the result is 0 or 1 with equal odds.
        int flyLeftOrRight = Random.Range(0, 2);

        Debug.Log("Rotate");

        if (flyLeftOrRight == 1)
        {
            targetAngle.y += 45;
        }
        else
        {
            targetAngle.y -= 45;
        }


    }

    public void SpeedBoost()
    {
        StartCoroutine(SpeedBoostIE());
    }

    /// <summary>
    /// Overlapping boosts each add and later remove their own flySpeedBoost.
    /// </summary>
    public IEnumerator SpeedBoostIE()
    {
        flySpeed += flySpeedBoost;
        yield return new WaitForSeconds(5);
        flySpeed -= flySpeedBoost;
    }

	void OnDestroy()
	{
		Cursor.visible = true;
	}

    /// <summary>
    /// With timeScale 0 every deltaTime-based lerp and scaled wait freezes, but Update still runs,
    /// so Escape can toggle back.
    /// </summary>
    public void PauseGame() 
    {
        if (Paused)
        {
            EZCameraShake.CameraShaker.Instance.enabled = true;
            PauseScreen.enabled = false;
            Time.timeScale = 1;
            Paused = false;
        }
        else
        {
            PauseScreen.enabled = true;
            Time.timeScale = 0;
            Paused = true;
            EZCameraShake.CameraShaker.Instance.enabled = false;
        }
    }
}

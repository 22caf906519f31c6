/*
 * Fades three RawImages (black, data sync and loading) in and out with CrossFadeAlpha. Each In
 * method enables its image, snaps alpha to 0 and fades to 1 over t seconds. Each Out method snaps
 * alpha to 1, fades to 0 and switches the image off after t seconds through Disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _BlackScreen : MonoBehaviour {

	public RawImage img_BlackScreen;
	public RawImage img_DataSync;
	public RawImage img_LoadingScreen;
	/// <summary>
	/// Holds BlackOut's pending disable so BlackIn can cancel it; otherwise a BlackIn soon after a
	/// BlackOut would be switched off when the old timer ran out.
	/// </summary>
	private Coroutine blackDisable;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void BlackIn (float t)
	{
		if (blackDisable != null) StopCoroutine (blackDisable);
		img_BlackScreen.enabled = true;
		// A zero-length fade sets alpha at once, so the fade always starts from a known value.
		img_BlackScreen.CrossFadeAlpha (0f, 0f, true);
		img_BlackScreen.CrossFadeAlpha (1f, t, true);
	}

	public void BlackOut (float t)
	{
		img_BlackScreen.enabled = true;
		img_BlackScreen.CrossFadeAlpha(1f,0f,true);
		img_BlackScreen.CrossFadeAlpha (0f, t, true);
		blackDisable = StartCoroutine (Disable (t, img_BlackScreen));
	}

	public void SyncIn (float t)
	{
		img_DataSync.enabled = true;
		img_DataSync.CrossFadeAlpha (0f, 0f, true);
		img_DataSync.CrossFadeAlpha (1f, t, true);
	}

	public void SyncOut (float t)
	{
		img_DataSync.enabled = true;
		img_DataSync.CrossFadeAlpha(1f,0f,true);
		img_DataSync.CrossFadeAlpha (0f, t, true);
		StartCoroutine (Disable (t, img_DataSync));
	}

	public void LoadIn (float t)
	{
		img_LoadingScreen.enabled = true;
		img_LoadingScreen.CrossFadeAlpha (0f, 0f, true);
		img_LoadingScreen.CrossFadeAlpha (1f, t, true);
	}

	public void LoadOut (float t)
	{
		img_LoadingScreen.enabled = true;
		img_LoadingScreen.CrossFadeAlpha(1f,0f,true);
		img_LoadingScreen.CrossFadeAlpha (0f, t, true);
		StartCoroutine (Disable (t, img_LoadingScreen));
	}

	private IEnumerator Disable (float time, RawImage _img)
	{
		yield return new WaitForSeconds (time);
		// Switching the image off after the wait leaves it hidden even if its alpha is later
		// raised, until an In method enables it again.
		_img.enabled = false;
	}
}

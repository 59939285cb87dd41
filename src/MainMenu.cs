/*
 * Handles main menu buttons, each of which plays the click sound. Play shows the loading dialog
 * and loads the level selection scene asynchronously, and FixedUpdate copies the load progress to
 * the slider while loading. Start also keeps the screen from sleeping.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	int currentVehicle = 1;
	AudioSource myAudio;
	public Transform LoadingDailog;

	public Slider loadingSlider;
	[HideInInspector]
    public AsyncOperation asyncLevelLoad;

	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource>();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void FixedUpdate()
	{
		try
        {
            if (asyncLevelLoad != null)
            {
                loadingSlider.value = Mathf.Clamp01(asyncLevelLoad.progress);
            }
        }
        catch(System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
	}

	void PlayButtonSound()
	{
		myAudio.Play();
	}


	public void PlayButton()
	{
		PlayButtonSound();
		LoadingDailog.gameObject.SetActive(true);
		StartCoroutine(Loading("LevelSelection"));
	}
	
	public void RestoreButton()
	{
		PlayButtonSound();
	}

	public void RemoveAdsButton()
	{
		PlayButtonSound();
		
	}

	public void MoreGamesButton()
	{
		PlayButtonSound();
	}

	public void RateUsButton()
	{
		PlayButtonSound();
 		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.AlreRa.Crime.City.Simulator.Santa");
	}

	IEnumerator Loading(string LevelName)
    {
        // Unlike LevelSelection, activation is not held back, so the new scene replaces this one
        // as soon as loading ends.
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;
    }

}

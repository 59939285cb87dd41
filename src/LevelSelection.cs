/*
 * Runs the level selection menu. Start shows an interstitial if one is ready, reveals the canvas
 * after two seconds and enables one button per unlocked level. Arrow buttons page through panels,
 * and choosing a level stores CurrentLevel and loads the gameplay scene in the background with
 * activation held back. Update mirrors the load progress on the slider and, once progress reaches
 * 0.9, activates the scene once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;


public class LevelSelection : MonoBehaviour {

	public Transform[] levels;
	public GameObject[] pannel;
	public GameObject leftButton,rightButton;
	public Button freeKillButton;

	int unlockLevels;
	AudioSource myAudio;
	string levelName;
	int currentPannel;
	public Transform LoadingDailog;

	[HideInInspector]
    public AsyncOperation asyncLevelLoad;
	public Slider loadingBar;

	public GameObject canves;
	bool callOnce = true;
	
	void Start()
	{

		if (Tapdaq.AdManager.IsInterstitialReady("staticAd")) {
            Tapdaq.AdManager.ShowInterstitial("staticAd");
        }

		Invoke("CanvesEnable",2);
		// A missing UnlockLevels key reads as 0, so a first run starts with level 1 unlocked.
		if(PlayerPrefs.GetInt("UnlockLevels") == 0)
		{
			PlayerPrefs.SetInt("UnlockLevels",1);
		}

		unlockLevels = PlayerPrefs.GetInt("UnlockLevels");
		
		// With UnlockLevels at 3, buttons 0 to 2 become clickable and their labels turn green.
		for(int i =0 ; i<unlockLevels ; i++)
		{
			levels[i].GetComponent<Button>().interactable = true;
			levels[i].GetChild(0).GetComponent<Text>().color = new Color32(62,255,0,255);
		}

		myAudio = GetComponent<AudioSource>();

		// Because of the default set above, this holds for any stored count of 1 or more.
		if(PlayerPrefs.GetInt("UnlockLevels")>=1)
		{
			freeKillButton.interactable = true;
			freeKillButton.GetComponent<Image>().color = new Color32(197,194,70,255);
		}

	}

	void Update()
	{

		try
        {
            if (asyncLevelLoad != null)
            {
                loadingBar.value = Mathf.Clamp01(asyncLevelLoad.progress);

                // With activation held back, Unity's load progress stops at 0.9, so this value
                // marks the scene as ready.
                if (asyncLevelLoad.progress >= 0.9f)
                {
                    loadingBar.value = 1f;

                    // callOnce keeps ActivateLoadedScene from running on every later frame.
                    if(callOnce)
                    {
                        callOnce = false;
                        ActivateLoadedScene();
                    }
                }

            }
        }
        catch(System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
		
	}

	public void CanvesEnable()
	{
		canves.gameObject.SetActive(true);
	}

	public void LeftButton()
	{
		PlayButtonSound();
		// Paging disables the left arrow on the first panel and the right arrow on the last,
		// re-enabling the opposite one after each move.
		if(currentPannel>0)
		{
		pannel[currentPannel].SetActive(false);
		currentPannel--;
		pannel[currentPannel].SetActive(true);
		if(currentPannel==0)leftButton.GetComponent<Button>().interactable = false;
		rightButton.GetComponent<Button>().interactable = true;
		}
	}

	public void RightButton()
	{
		PlayButtonSound();
		if(currentPannel<pannel.Length-1)
		{
		pannel[currentPannel].SetActive(false);
		currentPannel++;
		pannel[currentPannel].SetActive(true);
		if(currentPannel==pannel.Length-1)rightButton.GetComponent<Button>().interactable = false;
		leftButton.GetComponent<Button>().interactable = true;
		}
	}
	void ActivateLoadedScene()
	{
		asyncLevelLoad.allowSceneActivation = true;
	}

	void PlayButtonSound()
	{
		myAudio.Play();
	}

	IEnumerator Loading(string LevelName)
    {
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
		// Holding activation lets Update fill the bar before the scene switches.
		asyncLevelLoad.allowSceneActivation = false;
        yield return asyncLevelLoad;
    }

	public void FreeKillLevel()
	{
		PlayButtonSound();
		LoadingDailog.gameObject.SetActive(true);
		StartCoroutine(Loading("FreeKillMode"));
	}

	public void SelectLevel(int levelNumb)
	{
		PlayButtonSound();
		PlayerPrefs.SetInt("CurrentLevel",levelNumb);
		LoadingDailog.gameObject.SetActive(true);
		StartCoroutine(Loading("GamePlay"));
	}

	public void BackButton()
	{
		PlayButtonSound();
		LoadingDailog.gameObject.SetActive(true);
		StartCoroutine(Loading("Main"));
	}

	public void AdsButtonOne()
	{
		PlayButtonSound();
 		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.AlreRa.Stickman.Detective.Rope.Super.Hero");
	}

	public void AdsButtonTwo()
	{
		PlayButtonSound();
 		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.AlreRa.jurassic.dino.robot.flying.dragon.transform.games");
	}

}

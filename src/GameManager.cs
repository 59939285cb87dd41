/*
 * Drives one story level of the gameplay scene. Awake reads the saved level number, activates that
 * child of levels and copies its LevelStats into the timer, instruction, objectives and player
 * start pose. After animeInvokeTime the intro animation stops, controls appear and objectives
 * begin. Each updateObjective call activates the next objective and points the arrow at it;
 * finishing the last one stops the timer and shows the win screen after three seconds. Death and
 * win both go through GameOver, whose flag lets only the first result reach UIManager1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {


	public Transform player;
	public Transform levels;

	UIManager1 UIRef;

	public  static GameManager instance;
	
	public Camera mainCam;
	public Text instructionText;
	public GameObject initialInstruction;
	public GameObject controlles;
	public GameObject webBulletButton;
	[HideInInspector]
	public bool gameOver;
	
	[HideInInspector]
	public float levelTime;

	[HideInInspector]
	public ArrowLookAt arrow;
	
	[HideInInspector]
	public int currentObjective = -1;

	[HideInInspector]
	public GameObject[] objectives;
	AudioSource myAudio;
 
	int currentLevel;
	LevelStats levelStats;

	[HideInInspector]
	public Timer TimerRef;
	bool callOnce = true;
	bool deadOnce = true;
	string levelInstruction;
	Coroutine typerRef;
	GameObject animatonObject;
	// Use this for initialization
	void Awake () {

		instance = this;
		TimerRef = GetComponent<Timer>();
		UIRef = GetComponent<UIManager1>();
		myAudio = GetComponent<AudioSource>();
		// The saved level number counts from 1, so level 3 selects child index 2.
		currentLevel = PlayerPrefs.GetInt("CurrentLevel") - 1; 
		levels.GetChild(currentLevel).gameObject.SetActive(true);
		levelStats = levels.GetChild(currentLevel).GetComponent<LevelStats>();

		objectives = levelStats.levelObjectives;
		levelTime = levelStats.levelTime;
		instructionText.text = levelStats.levelInstruction;
		animatonObject = levelStats.animationObject;
		levelInstruction = levelStats.levelInstruction;
		player.position = levelStats.playerPos.position;
		player.rotation = levelStats.playerPos.rotation;
		arrow = player.GetChild(0).GetComponent<ArrowLookAt>();
		
		Invoke("StopInitialAnimation",levelStats.animeInvokeTime);

		// The web bullet button stays active only from level 10 on.
		if(PlayerPrefs.GetInt("CurrentLevel")<10)
		{
		webBulletButton.SetActive(false);
		}
		
	
	}

	void Start()
	{

		TimerRef.StartTimer(levelTime);
		Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.BOTTOM);
	
	}
	
	void StopInitialAnimation()
	{
		animatonObject.SetActive(false);
		mainCam.enabled = true;
		controlles.SetActive(true);
		updateObjective();
		mainCam.GetComponent<AudioSource>().volume = 0.8f;
		StartInstruction();

	}

	public void PlayAudioClip(AudioClip clip)
	{
		myAudio.PlayOneShot(clip);
	}

	public void updateObjective()
	{
		// currentObjective starts at -1, so the first call, from StopInitialAnimation, activates
		// objectives[0].
		currentObjective = currentObjective + 1;
		if(currentObjective>=objectives.Length)
		{
			TimerRef.stop = true;
			Invoke("WinDelay",3);
			arrow.gameObject.SetActive(false);
		}
		else
		{
			objectives[currentObjective].SetActive(true);
			arrow.target = objectives[currentObjective].transform;
		}

	}
	public void updateSubObjective()
	{
		// Cancelling first restarts the one-second wait on each call, so a burst of sub-objective
		// updates leads to a single check.
		CancelInvoke("checkAfterWait");
		Invoke("checkAfterWait",1);
	}

	void checkAfterWait()
	{
		// The current objective counts as finished once it has no child objects left.
		if(objectives[currentObjective].transform.childCount<=0)
		{
			updateObjective();
		}
	}
	
	void WinDelay () {
	GameOver("win");
	}

	public void GameOver(string status)
	{
		
		if(callOnce)
		{
			callOnce = false;
			UIRef.GameOverUI(status);
		}
	}

	public void StartInstruction()
	{
		typerRef = StartCoroutine(Typer(levelInstruction));
		initialInstruction.GetComponent<AudioSource>().Play();
	}

    public void PlayerDead()
	{
		if(deadOnce)
		{
			deadOnce = false;
			arrow.gameObject.SetActive(false);
			Invoke("DelayDeath",4);
			// player gets killed, you loose
			
		}
		
	}

	void DelayDeath()
	{
		gameOver = true;
		GameOver("lose");
	}

	/// <summary>
	/// Types the instruction one character every 0.04 s, so a 50-character text takes about 2 s,
	/// then stops the instruction sound.
	/// </summary>
	IEnumerator Typer(string instruction)
	{
		instructionText.text = string.Empty;
		yield return new WaitForSeconds(0.02f);
		foreach (char character in instruction)
		{
			instructionText.text += character;
			yield return new WaitForSeconds(0.04f);
		}
		initialInstruction.GetComponent<AudioSource>().Stop();

	}



}

using UnityEngine;

public class EnableDisableComponents : MonoBehaviour {


	public GameObject player;
	
	Invector.vShooter.vShooterMeleeInput InputSM;

	// Use this for initialization
	void Awake () {
	InputSM = GetComponent<Invector.vShooter.vShooterMeleeInput>();

	}
	
	void Start()
	{
		// The shooter melee input is enabled only on level 3 and turned off everywhere else.
		if(PlayerPrefs.GetInt("CurrentLevel") == 3)
		{
			InputSM.enabled = true;
			Debug.Log("InputSMEnabled");
		}
		else
		{
			InputSM.enabled = false;
			Debug.Log("InputSMDisabled");
		}
	}
	// Update is called once per frame

	void Update () {

		
	}
}

/*
 * Holds per-level settings that GameManager copies in Awake for the active level.
 */
using UnityEngine;

public class LevelStats : MonoBehaviour {

	public float levelTime;
	public Transform playerPos;
	public float animeInvokeTime;
	public string levelInstruction;
	public GameObject animationObject;
	public GameObject[] levelObjectives;
	
}

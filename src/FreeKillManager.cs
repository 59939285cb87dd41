/*
 * Runs an endless kill mode. Start registers the static instance, finds the guide arrow on the
 * player's first child and spawns one enemy; each EnemyKilled call spawns the next one and
 * retargets the arrow. PlayerDead acts once, hiding the arrow and, four seconds later, passing
 * "lose" to UIManager1 through GameOver.
 */
using UnityEngine;

public class FreeKillManager : MonoBehaviour {


	public Transform player;
	public GameObject[] enemySpawn;
	public Transform spawnPoints;
	public static FreeKillManager instance;
	UIManager1 UIRef;

	GameObject currentEnemy;
	ArrowLookAt arrow;
	bool callOnce = true;
	bool deadOnce = true;
	// Use this for initialization
	void Start () {

		instance = this;
		UIRef = GetComponent<UIManager1>();
		arrow = player.GetChild(0).GetComponent<ArrowLookAt>();
		SpawnEnemy();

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
		GameOver("lose");
	}
	public void GameOver(string status)
	{
		
		if(callOnce)
		{
			callOnce = false;
			UIRef.GameOverUI(status);
		}
	}

	public void SpawnEnemy()
	{
		// Random.Range with ints excludes the upper bound, so with 4 spawn children spawnIndex is
		// 0 to 3.
		int spawnIndex = Random.Range(0,spawnPoints.childCount);
		int enemyIndex = Random.Range(0,enemySpawn.Length);
		currentEnemy = Instantiate(enemySpawn[enemyIndex],spawnPoints.GetChild(spawnIndex).position , spawnPoints.GetChild(spawnIndex).rotation);
		arrow.target = currentEnemy.transform;

	}

	public void EnemyKilled()
	{
		float health = player.GetComponent<Invector.vCharacterController.vThirdPersonController>().currentHealth; 
		health = Mathf.Clamp(health,0,100);
		SpawnEnemy();
	}
}

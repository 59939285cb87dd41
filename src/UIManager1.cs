using UnityEngine;

public class UIManager1 : MonoBehaviour {

	public GameObject winPanel;
	public GameObject losePanel;

	public void GameOverUI(string status)
	{
		if(status == "win")
		{
			winPanel.SetActive(true);
			// Unlocks the next level, never past the last one under GameManager's levels.
			int nextLevel = Mathf.Min(PlayerPrefs.GetInt("CurrentLevel") + 1, GameManager.instance.levels.childCount);
			if(nextLevel > PlayerPrefs.GetInt("UnlockLevels"))
			{
				PlayerPrefs.SetInt("UnlockLevels",nextLevel);
			}
		}
		else
		{
			losePanel.SetActive(true);
		}
	}
}

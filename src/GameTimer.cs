using UnityEngine;

/// <summary>
/// The player's win: Reward coins go to "TotalCash" and the next track unlocks.
/// </summary>
public class GameTimer : MonoBehaviour {

	public GameObject WinPanel;
	public int Reward;
	// 1 for City, 2 for Desert, 3 for Jungle.
	public int Level;

	public void GameWin()
	{
		WinPanel.SetActive (true);
		PlayerPrefs.SetFloat ("TotalCash", PlayerPrefs.GetFloat ("TotalCash", 0f) + Reward);
		// Raised, never lowered; TracksManager reads this spelling.
		if (PlayerPrefs.GetInt ("UnlokedLevels", 1) < Level + 1)
			PlayerPrefs.SetInt ("UnlokedLevels", Level + 1);
	}
}

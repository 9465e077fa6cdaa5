using UnityEngine;

/// <summary>
/// Race scene: keeps the car saved as "SelectedCar" racing and shows the nitro, score and lose
/// state. ScoreImplementation finds it by the object name "GameManager".
/// </summary>
public class GameManager : MonoBehaviour {

	public GameObject[] Cars;
	public GameObject NitroFlame,LosePanel;
	public UILabel ScoreLabel;
	public Sounds S;
	GameObject ActiveCar;
	int score = 0;

	void Awake () {
		// "1" is the car every launch owns.
		string carId = PlayerPrefs.GetString ("SelectedCar", "1");
		for (int i = 0; i < Cars.Length; i++) {
			Cars [i].SetActive (Cars [i].name == carId);
			if (Cars [i].name == carId)
				ActiveCar = Cars [i];
		}
	}

	public GameObject GetActiveCar()
	{
		return ActiveCar;
	}

	public void ActivateNitro()
	{
		NitroFlame.SetActive (true);
	}

	public void DisableNitro()
	{
		NitroFlame.SetActive (false);
	}

	public void ScoreUpdate()
	{
		score++;
		ScoreLabel.text = string.Empty + score;
	}

	/// <summary>
	/// An enemy reached the finish first.
	/// </summary>
	public void Endgame()
	{
		LosePanel.SetActive (true);
		S.Play_GameLose ();
	}
}

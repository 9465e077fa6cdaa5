using UnityEngine;

public class ScoreImplementation : MonoBehaviour {

	bool once;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider Col)
	{
		Debug.Log (Col.transform.name);
		// Scores only the first time an object named "Car" enters; later entries are ignored.
		if (Col.transform.name == "Car" && !once) {
			Debug.Log("...");
						once = true;
			GameObject.Find("GameManager").GetComponent<GameManager>().ScoreUpdate();
				}
	}

}

using UnityEngine;

public class ObstacleSound : MonoBehaviour {

	public Sounds S;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision Coll)
	{
		// Only an object named exactly "Car" triggers the soft crash sound.
		if (Coll.gameObject.name == "Car") {
						S.Play_SoftCrash();
				}
	}

}

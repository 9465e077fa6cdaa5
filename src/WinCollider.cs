/*
 * Decides the race outcome from trigger entries: an enemy reaching a finish collider ends the
 * game, and a player wins after the pre-finish collider and an even number of finish entries.
 */
using UnityEngine;

public class WinCollider : MonoBehaviour {

    public GameManager GM;
    public GameTimer GT;
	/// <summary>
	/// Static, so these flags are shared by every instance.
	/// </summary>
	public static bool PostCollided, PreCollided = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Enemy"))
        {
            if (transform.name != "PreFinishCollider")
            {
                GM.Endgame();
            }
        }

        else if(other.transform.root.tag == "Player"){
			if(transform.name == "PreFinishCollider"){
				if(PostCollided){
					// Ignored while an odd number of finish entries stands.
					return;
				}else{
					PreCollided = true;
				}
			}
			else{
				// Toggles on each entry, so after the pre-finish hit the second finish entry wins.
				PostCollided = !PostCollided;
				if(PreCollided && !PostCollided){
					Debug.Log("Win");
					GT.GameWin();
				}
			}
		}
    }
}

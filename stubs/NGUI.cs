// Stand-in for NGUI's UILabel and UIButton, from the Asset Store, which no package registry serves.
using UnityEngine;

public class UILabel : MonoBehaviour {

	public string text;
}

public class UIButton : MonoBehaviour {
}

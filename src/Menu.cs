using UnityEngine;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Z loads the next scene in build order.
		if (Input.GetKeyDown (KeyCode.Z)) {
			Application.LoadLevel(Application.loadedLevel + 1);		
		}
	}
}

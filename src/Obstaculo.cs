using UnityEngine;

public class Obstaculo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any contact with a Player-tagged collider kills through Player's Muerte message.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			Player.player.SendMessage("Muerte");
		}
	}
}

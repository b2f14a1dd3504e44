/*
 * When the player enters, it puts the hero into its goal sequence, sets the Activar animation one
 * second later, and sends Activar to the HUD a second after that.
 */
using UnityEngine;
using System.Collections;

public class Meta : MonoBehaviour {

	private Animator anim;
	public HudMeta hudmeta;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			Player.player.enMeta = true;
			StartCoroutine("FinMeta",1);
		}
	}


	IEnumerator FinMeta(float tiempo){
		yield return new WaitForSeconds (tiempo);
		anim.SetBool("Activar",true);
		StartCoroutine("HudMeta",1);
	}
	
	IEnumerator HudMeta(float tiempo){
		yield return new WaitForSeconds (tiempo);
		hudmeta.SendMessage ("Activar");
	}
}

/*
 * A collectible piece: on player contact it disables its collider so it triggers only once, then
 * flies to the hud at 300 units per second; on arrival it grants the hero one more step, signals
 * the hud and destroys itself.
 */
using UnityEngine;

public class Pieza : MonoBehaviour {

	public Transform hud;
	private bool aHud;
	private Collider2D collision;
	private Animator anim;

	// Use this for initialization
	void Start () {
		collision = GetComponent<Collider2D>();
		anim = hud.gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (aHud) {
			transform.position = Vector3.MoveTowards(transform.position, hud.position, 300 * Time.deltaTime);
			if(transform.position == hud.position){
				Player.player.SendMessage("NuevaPieza");
				anim.SetBool("Activar",true);
				hud.gameObject.SendMessage("Desactivar");
				Destroy(gameObject);
			}
		}
	}
	void OnTriggerEnter2D(Collider2D player){
		if (player.tag == "Player") {
			aHud = true;
			collision.enabled = false;
		}
	}
}

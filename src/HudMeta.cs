/*
 * Shows the end-of-level panel when Meta sends Activar, filling in the hero's cantidad and stars
 * against the level totals, then lets Z load the next scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudMeta : MonoBehaviour {

	private Animator anim;
	public int totalPuntos;
	public int totalEstrellas;
	public Text totalPuntosText;
	public Text totalEstrellasText;
	private bool siguienteNivel;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}


	void Activar(){
		anim.SetBool ("Activar", true);
		totalPuntosText.text = Player.player.cantidad.ToString() + " / " + totalPuntos.ToString();
		totalEstrellasText.text = Player.player.contadorEstrellasInt.ToString()+ " / " +totalEstrellas.ToString();
		siguienteNivel = true;
	}
	void Update(){
		// Z does nothing until Activar has run.
		if (siguienteNivel && Input.GetKeyDown (KeyCode.Z)) {
			Application.LoadLevel(Application.loadedLevel + 1);		
		}
	}
}

/*
 * Clears the Animator's Activar flag delay seconds after Start, and again delay seconds after each
 * Desactivar message, such as the one Pieza sends its hud.
 */
using UnityEngine;
using System.Collections;

public class DesacticvarAnim : MonoBehaviour {

	public float delay;
	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		StartCoroutine ("FinDelay", delay);
	}
	
	private void Desactivar(){
		StartCoroutine ("FinDelay", delay);
	}

	IEnumerator FinDelay(float tiempo){
		yield return new WaitForSeconds (tiempo);
		anim.SetBool("Activar",false);
	}
}

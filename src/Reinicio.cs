/*
 * On the Fin message, sets the Animator's On flag and reloads the current scene half a second
 * later.
 */
using UnityEngine;
using System.Collections;

public class Reinicio : MonoBehaviour {

	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void Fin(){
		anim.SetBool ("On", true);
		StartCoroutine ("FinGame",0.5f);
	}

	IEnumerator FinGame(float tiempo){
		yield return new WaitForSeconds (tiempo);
		Application.LoadLevel (Application.loadedLevel);
	}
}

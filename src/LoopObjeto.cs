/*
 * Toggles activar every tiempo seconds, turning it on first because activado begins false; each
 * run starts the next one.
 */
using UnityEngine;
using System.Collections;

public class LoopObjeto : MonoBehaviour {

	public GameObject activar;
	private bool activado;
	public float tiempo;

	// Use this for initialization
	void Start () {
		StartCoroutine ("Activar", tiempo);
	}
	
	IEnumerator Activar(float tiempo){
		yield return new WaitForSeconds (tiempo);
		activado = !activado;
		activar.SetActive (activado);
		StartCoroutine ("Activar", tiempo);
	}    
}

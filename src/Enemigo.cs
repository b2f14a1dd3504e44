/*
 * Moves an enemy around the positions of the posiciones markers in a loop, pausing delay seconds
 * at each one, and kills the player on contact by sending the Muerte message.
 */
using UnityEngine;
using System.Collections;

public class Enemigo : MonoBehaviour {

	public Transform[] posiciones;
	public Vector3[] pos;
	public float vel;
	public int posId;
	public float delay;
	private bool mover;

	// Use this for initialization
	void Start () {
		// Marker positions are copied into pos before the markers are hidden, so pos must be at
		// least as long as posiciones.
		for (int i=0;i<posiciones.Length;i++){
			pos [i] = posiciones[i].position;
			posiciones[i].gameObject.SetActive(false);
		}
		StartCoroutine ("DelayPos", delay);

		transform.position = pos [0];
	}
	
	// Update is called once per frame
	void Update () {
		if (mover) {
			if (posId < posiciones.Length) {
				transform.position = Vector3.MoveTowards(transform.position,pos[posId], vel * Time.deltaTime);
				if(transform.position == pos[posId]){
					StartCoroutine ("DelayPos", delay);
					mover = false;
				}
			}else if (posId >= posiciones.Length){
				posId = 0;
			}
		}
	}

	IEnumerator DelayPos(float tiempo){
		yield return new WaitForSeconds (tiempo);
		mover = true;
		// Incrementing before the move means that, starting at pos[0] with posId 0, the first
		// target is pos[1].
		posId++;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			Player.player.SendMessage("Muerte");
		}
	}
}

/*
 * Each frame eases the camera toward the player's x, clamped between min and max, at velocidad
 * units per second, with y fixed at 0 and z at -10. For example, with min 0 and max 20, a player
 * at x 25 is followed only to 20.
 */
using UnityEngine;

public class Camara : MonoBehaviour {

	public float min;
	public float max;
	public Transform player;
	public float velocidad;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (player != null){
			if(player.position.x > min){
				if(player.position.x < max){
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(player.position.x,0,-10f), velocidad * Time.deltaTime);
				}else{
					transform.position = Vector3.MoveTowards(transform.position,new Vector3(max,0,-10f), velocidad * Time.deltaTime);
				}
			}else{
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(min,0,-10f), velocidad * Time.deltaTime);
			}
		}
	}
}

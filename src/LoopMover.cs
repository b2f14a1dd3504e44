/*
 * Moves the object back and forth along x, or along y when vertical is set, between bounds given
 * as offsets from its starting position.
 */
using UnityEngine;

public class LoopMover : MonoBehaviour {

	public float min;
	public float max;
	private bool der;
	public float vel;
	public bool vertical;
	// Use this for initialization
	void Start () {
		// The offsets become absolute coordinates here; for example, starting at x 5 with min -2
		// and max 3 gives a range from 3 to 8.
		if (!vertical) {
			min = transform.position.x + min;
			max = transform.position.x + max;		
		} else {
			min = transform.position.y + min;
			max = transform.position.y + max;

		}
	}
	
	// Update is called once per frame
	void Update () {

		if (!vertical) {
			// der starts false, so the first leg heads to max. The exact comparison works because
			// MoveTowards lands exactly on its target.
			if (!der) {
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(max,transform.position.y,transform.position.z), vel * Time.deltaTime);
				if (transform.position.x == max){
					der = true;
				}
			}else{
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(min,transform.position.y,transform.position.z), vel * Time.deltaTime);
				if (transform.position.x == min){
					der = false;
				}
			}
		} else {
			if (!der) {
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,max,transform.position.z), vel * Time.deltaTime);
				if (transform.position.y == max){
					der = true;
				}
			}else{
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,min,transform.position.z), vel * Time.deltaTime);
				if (transform.position.y == min){
					der = false;
				}
			}
		}
	}
}

/*
 * Watches three buttons with the same overlap test and turns each matching sprite green while its
 * button is pressed. When all three are pressed in the same physics step, the object destroys
 * itself.
 */
using UnityEngine;

public class InterruptorPincipal : MonoBehaviour {

	private bool on = false;
	private bool on2 = false;
	private bool on3 = false;
	public LayerMask mask;
	public float radio; 
	/// <summary>
	/// botones and spites are read at indices 0 to 2 and paired by index, so each needs at least
	/// three entries.
	/// </summary>
	public Transform[] botones;
	public SpriteRenderer[] spites;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (on && on2 && on3) {
			Destroy(gameObject);
		}

		if (on) {
			spites[0].color = Color.green;
		} else {
			spites[0].color = Color.white;
		}

		if (on2) {
			spites[1].color = Color.green;
		} else {
			spites[1].color = Color.white;
		}

		if (on3) {
			spites[2].color = Color.green;
		} else {
			spites[2].color = Color.white;
		}
	}
	
	void FixedUpdate(){
		on = Physics2D.OverlapCircle (botones [0].position, radio, mask);
		on2 = Physics2D.OverlapCircle (botones [1].position, radio, mask);
		on3 = Physics2D.OverlapCircle (botones [2].position, radio, mask);
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (botones[0].position, radio);
		Gizmos.DrawWireSphere (botones[1].position, radio);
		Gizmos.DrawWireSphere (botones[2].position, radio);
	}
}

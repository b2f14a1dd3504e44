/*
 * Works as a pressure switch: each physics step looks for a collider on mask within radio, and
 * while one is there the door is hidden and the switch turns green; otherwise both are restored.
 */
using UnityEngine;

public class Interruptor : MonoBehaviour {

	public GameObject puerta;
	private SpriteRenderer sprite;
	private Color colorInicial;
	private bool on = false;
	public LayerMask mask;
	public float radio; 

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		colorInicial = sprite.color;

	}
	
	// Update is called once per frame
	void Update () {
		if (on) {
			sprite.color = Color.green;
			puerta.SetActive(false);
		} else {
			sprite.color = colorInicial;
			puerta.SetActive(true);
		}
	}
	
	void FixedUpdate(){
		on = Physics2D.OverlapCircle (transform.position, radio, mask);
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, radio);
	}
}

/*
 * Drives a hero that grows a trail on a 0.64-unit grid. Each arrow press leaves a playerVacio
 * segment at the current spot and slides the head one cell; pressing back along the last step
 * slides it back and removes that segment. direccion records each step at index dirInt and
 * playerVacios holds the segments, so both must be longer than cantidad. FixedUpdate samples walls
 * and the hero's own segments on four sides, and Update uses those flags to allow steps, commit
 * with Z, retract with X, or die with R. Death ends in FinGame, which hands over to Reinicio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	public enum Direccion { nada = 0, arriba = 1, abajo = 2, izquierda = 3, derecha = 4};
	/// <summary>
	/// Entry k holds the direction of step k. Index 0 is never written here, so when dirInt is 0 no
	/// undo branch can match.
	/// </summary>
	public Direccion[] direccion;

	/// <summary>
	/// Segment k is the object left where the head stood before step k+1.
	/// </summary>
	public GameObject[] playerVacios;
	/// <summary>
	/// Maximum number of steps; each NuevaPieza message raises it by one.
	/// </summary>
	public int cantidad;
	/// <summary>
	/// Steps currently taken, which is also the index of the last entry in direccion.
	/// </summary>
	public int dirInt;
	private int dirIntRestante;
	public GameObject playerVacio;
	/// <summary>
	/// Target cell of the current slide; mover stays true until the head reaches it exactly.
	/// </summary>
	private Vector3 playerPos;
	private bool mover;
	/// <summary>
	/// Set on an undo so the segment at the returned-to cell is destroyed when the head arrives.
	/// </summary>
	private bool eliminar;
	public Transform radioArr;
	public Transform radioAba;
	public Transform radioDer;
	public Transform radioIzq;
	public float radio;
	public LayerMask layerPlataforma;
	public LayerMask layerPlayer;
	public LayerMask layerPared;

	/// <summary>
	/// Platform contact on each side; a set flag forbids stepping that way and lets Z commit the
	/// trail.
	/// </summary>
	private bool topeArriba;
	private bool topeAbajo;
	private bool topeDerecha;
	private bool topeIzquierda;
	/// <summary>
	/// Contact with the hero's own segments, so the trail cannot step onto itself.
	/// </summary>
	private bool topeArriba2;
	private bool topeAbajo2;
	private bool topeDerecha2;
	private bool topeIzquierda2;
	/// <summary>
	/// Undo-all mode: one step is undone each time the head is idle, until dirInt reaches 0.
	/// </summary>
	private bool resetTodo;
	private bool movFinalizado;
	/// <summary>
	/// Index of the segment being absorbed, shared by the Z collapse and the goal sequence.
	/// </summary>
	private int i;

	public Sprite[] dirSprite;
	private SpriteRenderer sprite;
	public GameObject[] flechas;

	public Text contadorEstrellas;
	public Text contadorPlayer;

	public Transform camara;
	private int gravedad;
	public int contadorEstrellasInt;

	/// <summary>
	/// While true, arrow input is ignored; it is set during undo-all and death.
	/// </summary>
	public bool alargarse;
	private float movX;

	private Rigidbody2D rigid;
	public float velocidad;
	private bool topeWalk;
	public Transform walk;
	private bool enPared;

	public GameObject playerA;
	public GameObject playerB;

	public Light luz;
	private float valorLuz;
	private bool luzEncendida;

	/// <summary>
	/// Set in Start so other scripts reach the hero through Player.player; it is null until then.
	/// </summary>
	public static Player player;
	public GameObject muerteParticula;

	/// <summary>
	/// Locks arrow input after death or the goal, and makes the next finished undo-all end in
	/// FinGame.
	/// </summary>
	private bool noMover;
	public Reinicio reinicio;
	private AudioSource audios;

	public bool enMeta;
	public Sprite espaldas;

	// Use this for initialization
	void Start () {
		audios = GetComponent<AudioSource>();
		player = this;
		sprite = GetComponent<SpriteRenderer> ();        
		rigid = GetComponent<Rigidbody2D>();
		playerPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// At the goal input is locked, and the segments slide into the hero one by one at 10 units
		// per second. The back-facing sprite waits until the last of them is in.
		if (enMeta) {
			noMover = true;
			// With dirInt 0 this branch never runs, so Meta is not started and enMeta stays set.
			if (i < dirInt ) {
				playerVacios[i].transform.position = Vector3.MoveTowards(playerVacios[i].transform.position,transform.position, 10 * Time.deltaTime);
				// Exact equality works because MoveTowards returns the target itself once it is
				// within one frame's distance.
				if(transform.position == playerVacios[i].transform.position){
					if (topeArriba){
						gravedad = 1;
					}
					if (topeAbajo){
						gravedad = 1;
					}
					if (topeDerecha){
						gravedad = 2;
					}
					if (topeIzquierda){
						gravedad = 3;
					}
					Destroy (playerVacios[i]);
					i++;
					// Clearing enMeta after the last segment makes the Meta coroutine start
					// exactly once.
					if (i >= dirInt){
						StartCoroutine("Meta", 0.1f);
						enMeta = false;
					}
				}
			}
		}

		// Intensity ramps between about 0.1 and 6 at 3 per second, so each rise or fall takes
		// about 2 seconds.
		if (!luzEncendida) {
			if (valorLuz <= 6){
				valorLuz += 3 * Time.deltaTime ;
			}else{
				luzEncendida = true;
			}
		}else{
			if (valorLuz >= 0.1f){
				valorLuz -= 3 * Time.deltaTime;
			}else{
				luzEncendida = false;
			}
		}

		luz.intensity = valorLuz;

		if (!mover && !resetTodo) {
			if (Input.GetKeyDown (KeyCode.Z)) {
				// Z commits the trail only if some side touches a platform; otherwise the whole
				// trail is pulled back.
				if(topeArriba || topeAbajo || topeDerecha || topeIzquierda){
					movFinalizado = true;
				}else{
					resetTodo = true;
				}
			}
			if(movFinalizado){
				// Each segment but the last slides onto the next one and is destroyed there. For
				// example, with three steps, segment 0 moves to 1, then 1 to 2, then 2 into the
				// head.
				if (i < dirInt - 1 ) {
					playerVacios[i].transform.position = Vector3.MoveTowards(playerVacios[i].transform.position,playerVacios[i+1].transform.position, 10 * Time.deltaTime);
					if(playerVacios[i+1].transform.position == playerVacios[i].transform.position){
						Destroy (playerVacios[i]);
						i++;
					}
				}else if (i < dirInt){
					playerVacios[i].transform.position = Vector3.MoveTowards(playerVacios[i].transform.position,transform.position, 10 * Time.deltaTime);
					if(transform.position == playerVacios[i].transform.position){
						// Records the touching side; up and down both give 1, and a later true
						// flag overrides an earlier one.
						if (topeArriba){
							gravedad = 1;
						}
						if (topeAbajo){
							gravedad = 1;
						}
						if (topeDerecha){
							gravedad = 2;
						}
						if (topeIzquierda){
							gravedad = 3;
						}
						Destroy (playerVacios[i]);
						i++;
					}
				}else{ 
					// All segments are gone, so the counters restart; the stale direccion entries
					// are overwritten by later steps.
					dirInt = 0;
					i = 0;
					if (topeAbajo){
						sprite.sprite = dirSprite[3];
					}
					movFinalizado = false;
				}
			}
			// Steps are blocked while collapsing, during undo-all, and after death or the goal.
			if (!movFinalizado && !alargarse && !noMover){
			if (Input.GetKeyDown (KeyCode.UpArrow) ) {

				// A new step needs the last step not to be the opposite one, a free step left, and
				// no platform or own segment on that side. For example, at dirInt 2 with cantidad
				// 3, this records arriba at index 3 and the counter shows 0.
				if(direccion[dirInt] != Direccion.abajo && dirInt < cantidad && !topeArriba && !topeArriba2){
					sprite.sprite = dirSprite[0];
					// The segment is placed where the head stands now, before the head moves.
					playerVacios[dirInt] = Instantiate(playerVacio,transform.position,transform.rotation) as GameObject;
					playerPos = new Vector3(transform.position.x, transform.position.y + 0.64f, transform.position.z);
					dirInt++;
					direccion[dirInt] = Direccion.arriba;
					mover = true;
				}
				// This runs after the new-step block, which would already have written arriba, so
				// the two cannot both fire in one press.
				if(direccion[dirInt] == Direccion.abajo){
					playerPos = new Vector3(transform.position.x, transform.position.y + 0.64f, transform.position.z);
					direccion[dirInt] = Direccion.nada;
					dirInt--;
					if(dirInt <= 0){
						dirInt = 0;
					}
					eliminar = true;
					mover = true;
				}
			}
				
			if (Input.GetKeyDown (KeyCode.DownArrow) ){
					
					// Same rules as the up arrow, mirrored downward.
					if(direccion[dirInt] != Direccion.arriba && dirInt < cantidad && !topeAbajo && !topeAbajo2){
						sprite.sprite = dirSprite[1];
						playerVacios[dirInt] = Instantiate(playerVacio,transform.position,transform.rotation) as GameObject;
						playerPos = new Vector3(transform.position.x, transform.position.y - 0.64f, transform.position.z);
						dirInt++;
						direccion[dirInt] = Direccion.abajo;
						mover = true;
						
					}
					if (direccion[dirInt] == Direccion.arriba){
						playerPos = new Vector3(transform.position.x, transform.position.y - 0.64f, transform.position.z);
						direccion[dirInt] = Direccion.nada;
						dirInt--;
						if(dirInt <= 0){
							dirInt = 0;
						}
						eliminar = true;
						mover = true;
					}
				}
				
				if(Input.GetKeyDown (KeyCode.LeftArrow) ){
					
					// Same rules, mirrored to the left.
					if(direccion[dirInt] != Direccion.derecha && dirInt < cantidad && !topeIzquierda && !topeIzquierda2){
						sprite.sprite = dirSprite[2];
						playerVacios[dirInt] = Instantiate(playerVacio,transform.position,transform.rotation) as GameObject;
						playerPos = new Vector3(transform.position.x - 0.64f, transform.position.y, transform.position.z);
						dirInt++;
						direccion[dirInt] = Direccion.izquierda;
						mover = true;
						
					}
					if (direccion[dirInt] == Direccion.derecha){
						playerPos = new Vector3(transform.position.x - 0.64f, transform.position.y, transform.position.z);
						direccion[dirInt] = Direccion.nada;
						dirInt--;
						if(dirInt <= 0){
							dirInt = 0;
						}
						eliminar = true;
						mover = true;
					}
				}
				
				if (Input.GetKeyDown (KeyCode.RightArrow) ) {
					
					// Same rules, mirrored to the right.
					if(direccion[dirInt] != Direccion.izquierda && dirInt < cantidad && !topeDerecha && !topeDerecha2){
						sprite.sprite = dirSprite[3];
						playerVacios[dirInt] = Instantiate(playerVacio,transform.position,transform.rotation) as GameObject;
						playerPos = new Vector3(transform.position.x + 0.64f, transform.position.y, transform.position.z);
						dirInt++;
						direccion[dirInt] = Direccion.derecha;
						mover = true;
						
					}
					if(direccion[dirInt] == Direccion.izquierda){
						playerPos = new Vector3(transform.position.x + 0.64f, transform.position.y, transform.position.z);
						direccion[dirInt] = Direccion.nada;
						dirInt--;
						if(dirInt <= 0){
							dirInt = 0;
						}
						eliminar = true;
						mover = true;
					}
				}
		}
		}

		// At 10 units per second one 0.64 cell takes about 0.064 seconds, and input waits until
		// the head lands.
		if (mover) {
			transform.position = Vector3.MoveTowards(transform.position,playerPos, 10 * Time.deltaTime);
			if(transform.position == playerPos){
				if (eliminar){
					// dirInt was already decremented, so this removes the segment left at this
					// cell. For example, after right, right, left, dirInt drops to 1 and
					// playerVacios[1] is destroyed.
					Destroy (playerVacios[dirInt]);
					eliminar = false;
				}
				mover = false;
			}
		}

		

		if (Input.GetKeyDown (KeyCode.X)) {
			resetTodo = true;
		}

		// This runs after the slide above, so when a slide ends in this frame the next undo starts
		// in the same frame.
		if (resetTodo && !mover) {
			if(dirInt > 0){

				// The head moves opposite to the last recorded step.
				if (direccion[dirInt] == Direccion.arriba){
					playerPos = new Vector3(transform.position.x, transform.position.y - 0.64f, transform.position.z);						
				}
				if (direccion[dirInt] == Direccion.abajo){
					playerPos = new Vector3(transform.position.x, transform.position.y + 0.64f, transform.position.z);						
				}
				if (direccion[dirInt] == Direccion.derecha){
					playerPos = new Vector3(transform.position.x - 0.64f, transform.position.y, transform.position.z);
				}
				if (direccion[dirInt] == Direccion.izquierda){
					playerPos = new Vector3(transform.position.x + 0.64f, transform.position.y, transform.position.z);
				}
				direccion[dirInt] = Direccion.nada;
				dirInt--;
				if(dirInt <= 0){
					dirInt = 0;
				}
				alargarse = true;
				eliminar = true;
				mover = true;
			}else{
				// With no steps left, undo-all ends; playerPos is already the head's cell, so
				// mover clears on the next frame.
				resetTodo = false;
				mover = true;
				alargarse = false;
				// After death, the final undo plays the sound and FinGame runs 0.1 seconds later.
				if(noMover){
					audios.Play();
					StartCoroutine("FinGame",0.1f);
				}
			}
		}

		// Steps still available, shown in the counter text.
		dirIntRestante = cantidad - dirInt;
		contadorPlayer.text = dirIntRestante.ToString ();

		// Each arrow indicator shows while that side touches a platform; flechas and dirSprite
		// both use the order up, down, left, right.
		if (topeArriba) {
			flechas [0].SetActive (true);
		} else {
			flechas [0].SetActive (false);
				}
		if (topeAbajo) {
			flechas [1].SetActive (true);
				} else {
			flechas [1].SetActive (false);
		}
		if (topeIzquierda) {
			flechas [2].SetActive (true);
				} else {
			flechas [2].SetActive (false);
		}
		if (topeDerecha) {
			flechas [3].SetActive (true);
				} else {
			flechas [3].SetActive (false);
		}

		// R kills the hero on purpose, which undoes the trail and then reloads the scene.
		if (Input.GetKeyDown (KeyCode.R)) {
			Muerte();
		}
    }
	
	/// <summary>
	/// Update reads whatever the most recent physics step found.
	/// </summary>
	void FixedUpdate(){
		topeArriba = Physics2D.OverlapCircle (radioArr.position, radio, layerPlataforma);
		topeAbajo = Physics2D.OverlapCircle (radioAba.position, radio, layerPlataforma);
		topeDerecha = Physics2D.OverlapCircle (radioDer.position, radio, layerPlataforma);
		topeIzquierda = Physics2D.OverlapCircle (radioIzq.position, radio, layerPlataforma);
		topeArriba2 = Physics2D.OverlapCircle (radioArr.position, radio, layerPlayer);
		topeAbajo2 = Physics2D.OverlapCircle (radioAba.position, radio, layerPlayer);
		topeDerecha2 = Physics2D.OverlapCircle (radioDer.position, radio, layerPlayer);
		topeIzquierda2 = Physics2D.OverlapCircle (radioIzq.position, radio, layerPlayer);
		}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (radioArr.position, radio);
		Gizmos.DrawWireSphere (radioAba.position, radio);
		Gizmos.DrawWireSphere (radioDer.position, radio);
		Gizmos.DrawWireSphere (radioIzq.position, radio);
	}

	void OnTriggerEnter2D(Collider2D other){
		// Each star is destroyed on contact, so it is counted once.
		if (other.tag == "Estrella") {
			Destroy(other.gameObject);
			contadorEstrellasInt++;
			contadorEstrellas.text = contadorEstrellasInt.ToString();
		}
	}

	/// <summary>
	/// Reached by SendMessage from Pieza; each collected piece allows one more step.
	/// </summary>
	void NuevaPieza(){
		cantidad++;
	}

	/// <summary>
	/// Reached by SendMessage from Enemigo and Obstaculo, and by the R key.
	/// </summary>
	void Muerte(){
		iTween.ShakePosition (camara.gameObject, new Vector3 (1, 1, 0), 0.3f);
		SpriteRenderer spriteA = playerA.GetComponent<SpriteRenderer> ();
		spriteA.color = Color.red;
		for (int i = 0; i < cantidad; i++) {
			// Destroyed segments compare equal to null in Unity, so they are skipped.
			if (playerVacios[i] != null){
				SpriteRenderer sprite2 = playerVacios[i].GetComponent<SpriteRenderer> ();
				sprite2.color = Color.red;
			}
				
		}
		// Together these flags start an undo-all that ignores input and ends in FinGame.
		resetTodo = true;
		alargarse = true;
		noMover = true;
	}

	/// <summary>
	/// Spawns the death particles, asks Reinicio to reload the scene, and removes the hero.
	/// </summary>
	IEnumerator FinGame(float tiempo){
		yield return new WaitForSeconds (tiempo);
		Instantiate (muerteParticula, transform.position, Quaternion.identity);
		reinicio.SendMessage ("Fin");
		Destroy (gameObject);
	}

	/// <summary>
	/// Shows the back-facing sprite on playerA once every segment has been absorbed at the goal.
	/// </summary>
	IEnumerator Meta(float tiempo){
		yield return new WaitForSeconds (tiempo);
		SpriteRenderer spriteA = playerA.GetComponent<SpriteRenderer> ();
		spriteA.sprite = espaldas;
	}
}

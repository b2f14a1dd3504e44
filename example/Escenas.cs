/*
 * Builds the game's scenes and registers them in Motor.escenas: scene 0 holds only a menu object,
 * and scenes 1 and 2 both build the same level from Nivel. Nivel places every object on a grid of
 * 0.64-unit tiles through Cosa, which turns tile coordinates into world positions and adds a
 * sprite when a sprite name is given. Plataforma and Colision build on Cosa. Platforms sit on
 * layer 8 and trail pieces on layer 9, and the hero, the switches and the masks refer to those two
 * layers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes Unity would load, built from the scripts in src/ as a level designer would set them.
/// The level is laid on 0.64 tiles; the hero starts at tile (0, 0) on a floor at row -1.
/// </summary>
public static class Escenas {
	const float Baldosa = 0.64f;
	public const int Plataformas = 8;
	public const int Rastro = 9;

	public static void Registrar() {
		Motor.escenas[0] = Menu;
		Motor.escenas[1] = Nivel;
		Motor.escenas[2] = Nivel;
	}

	static void Menu() {
		new GameObject("Menu").AddComponent<Menu>();
	}

	static void Nivel() {
		// Twelve floor tiles, x from -3 to 8, on row -1, so the hero starts standing on solid
		// ground.
		for (int x = -3; x <= 8; x++) Plataforma("Suelo", x, -1);

		// Template for a trail piece: a 0.3 collider on the Rastro layer. It is kept inactive so
		// the template itself neither updates nor overlaps anything; the tests find the live
		// pieces as Vacio(Clone).
		var vacio = Cosa("Vacio", 0, 0, "vacio");
		Colision(vacio, 0.3f).gameObject.layer = Rastro;
		vacio.SetActive(false);
		var particula = Cosa("Particulas", 0, 0, "particula");
		// With duracion 0.2, the stub's isPlaying turns false 0.2 s after it is first asked.
		particula.AddComponent<ParticleSystem>().duracion = 0.2f;
		particula.AddComponent<FinParticula>();
		particula.SetActive(false);

		var heroe = Cosa("Player", 0, 0, "derecha");
		heroe.tag = "Player";
		heroe.AddComponent<Rigidbody2D>();
		heroe.AddComponent<AudioSource>();
		Colision(heroe, 0.25f);
		var h = heroe.transform;
		var player = heroe.AddComponent<Player>();
		// The four probes sit one tile up, down, left and right of the hero; radio 0.2 is the
		// circle checked at each of them.
		player.radioArr = Cosa("RadioArr", 0, 1, null, h).transform;
		player.radioAba = Cosa("RadioAba", 0, -1, null, h).transform;
		player.radioIzq = Cosa("RadioIzq", -1, 0, null, h).transform;
		player.radioDer = Cosa("RadioDer", 1, 0, null, h).transform;
		player.radio = 0.2f;
		// As masks these are 1 << 8 = 256 for platforms and 1 << 9 = 512 for the trail.
		player.layerPlataforma = 1 << Plataformas;
		player.layerPlayer = 1 << Rastro;
		player.playerA = Cosa("PlayerA", 0, 0, "frente", h);
		player.playerB = Cosa("PlayerB", 0, 0, null, h);
		player.luz = Cosa("Luz", 0, 0, null, h).AddComponent<Light>();
		// The order up, down, left, right matches dirSprite below; the test expects only the
		// second arrow (down) to show at the start, on the floor.
		player.flechas = new[] { Cosa("FlechaArriba", 0, 1, "flecha", h), Cosa("FlechaAbajo", 0, -1, "flecha", h),
			Cosa("FlechaIzquierda", -1, 0, "flecha", h), Cosa("FlechaDerecha", 1, 0, "flecha", h) };
		player.contadorPlayer = Texto("Pasos", -4, 5, null);
		player.contadorEstrellas = Texto("Estrellas", -3, 5, "0");
		player.dirSprite = new[] { new Sprite("arriba"), new Sprite("abajo"), new Sprite("izquierda"), new Sprite("derecha") };
		player.espaldas = new Sprite("espaldas");
		player.cantidad = 4;
		// With cantidad 4, these arrays get 6 and 5 slots.
		player.direccion = new Player.Direccion[player.cantidad + 2];
		player.playerVacios = new GameObject[player.cantidad + 1];
		player.playerVacio = vacio;
		player.muerteParticula = particula;
		var reinicio = new GameObject("Reinicio");
		reinicio.AddComponent<Animator>();
		player.reinicio = reinicio.AddComponent<Reinicio>();

		var camara = new GameObject("Camara").AddComponent<Camara>();
		camara.transform.position = new Vector3(0, 0, -10);
		// The camera's x is held between 0 and 5 tiles (3.2 units).
		camara.min = 0;
		camara.max = 5 * Baldosa;
		camara.velocidad = 5;
		camara.player = h;
		player.camara = camara.transform;

		var estrella = Cosa("Estrella", -2, 0, "estrella");
		estrella.tag = "Estrella";
		Colision(estrella, 0.3f);

		var icono = Cosa("IconoPieza", -2, 5, "pieza");
		icono.AddComponent<Animator>();
		icono.AddComponent<DesacticvarAnim>().delay = 0.3f;
		var pieza = Cosa("Pieza", 0, 2, "pieza");
		Colision(pieza, 0.3f);
		pieza.AddComponent<Pieza>().hud = icono.transform;

		var obstaculo = Cosa("Obstaculo", -1, 1, "pinchos");
		Colision(obstaculo, 0.3f);
		obstaculo.AddComponent<Obstaculo>();

		var enemigo = Cosa("Enemigo", -3, 2, "enemigo");
		Colision(enemigo, 0.3f);
		var patrulla = enemigo.AddComponent<Enemigo>();
		// The two marks have no sprite and serve only as patrol points, at tiles (-3, 2) and (-3,
		// 0), two tiles apart.
		patrulla.posiciones = new[] { Cosa("Marca1", -3, 2, null).transform, Cosa("Marca2", -3, 0, null).transform };
		patrulla.pos = new Vector3[2];
		patrulla.vel = 2;
		patrulla.delay = 1;

		var interruptor = Cosa("Interruptor", -1, 0, "interruptor").AddComponent<Interruptor>();
		// The switch reacts to trail pieces (layer 9) within 0.2 of it; the door it controls is an
		// ordinary platform.
		interruptor.mask = 1 << Rastro;
		interruptor.radio = 0.2f;
		interruptor.puerta = Plataforma("Puerta", -2, 3);

		// The main switch is itself a platform on tile 5, so it blocks the floor path to the goal
		// while it exists.
		var principal = Plataforma("InterruptorPrincipal", 5, 0).AddComponent<InterruptorPincipal>();
		principal.mask = 1 << Rastro;
		principal.radio = 0.2f;
		principal.spites = new SpriteRenderer[3];
		principal.botones = new Transform[3];
		for (int b = 0; b < 3; b++) {
			// The parent is set before the position, so the buttons land on world tiles 1 to 3 of
			// the floor, not at offsets from tile 5.
			principal.spites[b] = Cosa("Boton" + (b + 1), b + 1, 0, "boton", principal.transform).GetComponent<SpriteRenderer>();
			principal.botones[b] = principal.spites[b].transform;
		}

		var movil = Plataforma("PlataformaMovil", 2, 4).AddComponent<LoopMover>();
		// The test expects the platform to sweep tiles 1 to 3 and the elevator rows 3 to 5, which
		// fits bounds taken as offsets from their start positions.
		movil.min = -Baldosa;
		movil.max = Baldosa;
		movil.vel = 1;
		var elevador = Plataforma("Elevador", 7, 3).AddComponent<LoopMover>();
		elevador.max = 2 * Baldosa;
		elevador.vel = 1;
		elevador.vertical = true;

		var parpadeo = new GameObject("Parpadeo").AddComponent<LoopObjeto>();
		parpadeo.activar = Cosa("Luciernaga", 5, 4, "luciernaga");
		parpadeo.activar.SetActive(false);
		parpadeo.tiempo = 1;

		var hud = Cosa("HudMeta", 2, 6, "marcador");
		hud.AddComponent<Animator>();
		var hudMeta = hud.AddComponent<HudMeta>();
		// One star is placed in this level, matching totalEstrellas.
		hudMeta.totalPuntos = 5;
		hudMeta.totalEstrellas = 1;
		hudMeta.totalPuntosText = Texto("TotalPuntos", 2, 6, null, hud.transform);
		hudMeta.totalEstrellasText = Texto("TotalEstrellas", 3, 6, null, hud.transform);
		var meta = Cosa("Meta", 8, 0, "meta");
		Colision(meta, 0.3f);
		meta.AddComponent<Animator>();
		meta.AddComponent<Meta>().hudmeta = hudMeta;
	}

	/// <summary>An object on tile (x, y), with a sprite of that name if one is given.</summary>
	static GameObject Cosa(string nombre, float x, float y, string sprite, Transform padre = null) {
		var cosa = new GameObject(nombre);
		// The parent must be set first, because the stub's position setter stores the offset from
		// the current parent; the x and y given are always world tiles.
		cosa.transform.parent = padre;
		cosa.transform.position = new Vector3(x * Baldosa, y * Baldosa, 0);
		// With no sprite name, the object gets no SpriteRenderer and is only a position.
		if (sprite != null) cosa.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		return cosa;
	}

	static Collider2D Colision(GameObject cosa, float radio) {
		var colision = cosa.AddComponent<Collider2D>();
		colision.radio = radio;
		return colision;
	}

	static GameObject Plataforma(string nombre, float x, float y) {
		var plataforma = Cosa(nombre, x, y, "plataforma");
		plataforma.layer = Plataformas;
		Colision(plataforma, 0.3f);
		return plataforma;
	}

	static Text Texto(string nombre, float x, float y, string texto, Transform padre = null) {
		var t = Cosa(nombre, x, y, null, padre).AddComponent<Text>();
		t.text = texto;
		return t;
	}
}

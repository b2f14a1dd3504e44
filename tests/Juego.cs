/*
 * Plays the level from Escenas scene 1 with one test per game rule. The base constructor reloads
 * the level and runs one frame, and Teclas gives each key a frame followed by a quarter second.
 * The tests assert on tile positions rounded by Baldosa, on sprite names, colours and texts, and
 * on Animator bools. They rely on the engine stub's rules: a destroyed object equals null, and
 * scene loads and destroys take effect at the end of a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

/// <summary>One test for each part of the game, played on the example's level.</summary>
public class Juego : Escena {
	static SpriteRenderer Dibujo(string nombre) => Objeto(nombre).GetComponent<SpriteRenderer>();

	[Fact]
	public void Menu_con_Z_carga_el_nivel() {
		// Z in the menu sets a pending load that runs at the end of that same frame.
		Motor.Cargar(0);
		Teclas(Z);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Objeto("Player"));
	}

	[Fact]
	public void Cada_flecha_deja_un_tramo_y_la_contraria_lo_recoge() {
		// From (0, 0), Up, Right and Down walk to (1, 0) and leave pieces at (0, 0), (0, 1) and
		// (1, 1). That is three of the four steps, so the counter reads 1, and stepping back Up
		// onto (1, 1) takes that piece back, making it 2.
		Teclas(UpArrow, RightArrow);
		Assert.Equal("derecha", Dibujo("Player").sprite.name);
		Teclas(DownArrow);
		Assert.Equal(Baldosa(1, 0), Posicion("Player"));
		Assert.Equal("abajo", Dibujo("Player").sprite.name);
		Assert.Equal("1", Texto("Pasos"));
		Assert.Equal(new[] { Baldosa(0, 0), Baldosa(0, 1), Baldosa(1, 1) }, PosicionesDeTramos);
		Teclas(UpArrow);
		Assert.Equal(Baldosa(1, 1), Posicion("Player"));
		Assert.Equal("2", Texto("Pasos"));
		Assert.Equal(2, Tramos.Length);
	}

	[Fact]
	public void Un_paso_no_pasa_de_cantidad_ni_entra_en_una_plataforma_ni_en_el_rastro() {
		// Down is blocked by the floor. Up, Right and Down reach (1, 0), and Left is refused
		// because a trail piece sits on (0, 0). One Right uses the fourth step to reach (2, 0),
		// and the next is refused at cantidad.
		Teclas(DownArrow);
		Assert.Equal(Baldosa(0, 0), Posicion("Player"));
		Teclas(UpArrow, RightArrow, DownArrow, LeftArrow);
		Assert.Equal(Baldosa(1, 0), Posicion("Player"));
		Teclas(RightArrow, RightArrow);
		Assert.Equal(Baldosa(2, 0), Posicion("Player"));
		Assert.Equal("0", Texto("Pasos"));
	}

	[Fact]
	public void Las_flechas_muestran_los_lados_que_toca_una_plataforma() {
		Assert.Equal(new[] { false, true, false, false }, Player.player.flechas.Select(f => f.activeSelf));
		Teclas(UpArrow);
		Assert.False(Objeto("FlechaAbajo").activeSelf);
	}

	[Fact]
	public void Anclarse_recoge_los_tramos_del_mas_viejo_al_heroe() {
		// The hero is at (2, 0) with pieces on tiles 0 and 1. Two frames after Z, the oldest piece
		// has already left tile 0 (x 0.4) while the next still sits on tile 1. After a second all
		// pieces are gone and the four steps are back.
		Teclas(RightArrow, RightArrow);
		Motor.Pulsar(Z);
		Motor.Cuadro();
		Motor.Cuadro();
		Assert.Equal(0.4, Tramos[0].transform.position.x, 3);
		Assert.Equal(Baldosa(1, 0), PosicionesDeTramos[1]);
		Motor.Correr(1);
		Assert.Equal(Baldosa(2, 0), Posicion("Player"));
		Assert.Empty(Tramos);
		Assert.Equal("4", Texto("Pasos"));
	}

	[Theory]
	[InlineData(X)]
	[InlineData(Z)]
	public void X_o_Z_sin_plataforma_deshace_el_rastro(KeyCode tecla) {
		// At (1, 1) there is no platform below, so the trail is undone and the hero goes back to
		// its first tile (0, 0).
		Teclas(UpArrow, RightArrow, tecla);
		Motor.Correr(1);
		Assert.Equal(Baldosa(0, 0), Posicion("Player"));
		Assert.Empty(Tramos);
		Assert.Equal("4", Texto("Pasos"));
		// With no step taken, the hero stays where the level placed it.
		Motor.Cargar(1);
		Objeto("Player").transform.position = Baldosa(3, 2);
		Teclas(tecla);
		Assert.Equal(Baldosa(3, 2), Posicion("Player"));
	}

	[Fact]
	public void La_luz_late_entre_casi_cero_y_seis() {
		var luz = Player.player.luz;
		// 300 frames cover 6 s of the light's cycle.
		var valores = Enumerable.Range(0, 300).Select(_ => { Motor.Cuadro(); return luz.intensity; }).ToArray();
		Assert.InRange(valores.Min(), 0f, 0.1f);
		Assert.InRange(valores.Max(), 6f, 6.1f);
	}

	[Fact]
	public void Una_estrella_se_quita_y_se_cuenta() {
		var estrella = Objeto("Estrella");
		// Two steps left reach the star on tile (-2, 0); the destroyed star then compares equal to
		// null.
		Teclas(LeftArrow, LeftArrow);
		Assert.True(estrella == null);
		Assert.Equal("1", Texto("Estrellas"));
	}

	[Fact]
	public void Una_pieza_vuela_al_icono_y_alarga_al_heroe() {
		// The piece is on tile (0, 2), two steps up. Collecting it raises cantidad from 4 to 5, so
		// 5 - 2 = 3 steps are left, and the icon's Activar is cleared again within half a second.
		Motor.Correr(0.5f);
		Teclas(UpArrow, UpArrow);
		Assert.Null(Objeto("Pieza"));
		Assert.Equal(5, Player.player.cantidad);
		Assert.Equal("3", Texto("Pasos"));
		Assert.True(Animado("IconoPieza", "Activar"));
		Motor.Correr(0.5f);
		Assert.False(Animado("IconoPieza", "Activar"));
	}

	[Fact]
	public void La_muerte_tine_de_rojo_deshace_el_rastro_y_carga_el_nivel_de_nuevo() {
		// The hero first collects the star, so the reload must reset the count to 0 and bring the
		// star back.
		Teclas(LeftArrow, LeftArrow);
		Motor.Pulsar(R);
		Motor.Cuadro();
		Assert.Equal(Color.red, Dibujo("PlayerA").color);
		Assert.All(Tramos, t => Assert.Equal(Color.red, t.GetComponent<SpriteRenderer>().color));
		// The frame after death the camera is moved away from its rest position, shaken.
		Motor.Cuadro();
		Assert.NotEqual(new Vector3(0, 0, -10), Posicion("Camara"));
		Motor.Correr(0.4f);
		Assert.Null(Objeto("Player"));
		Assert.Empty(Tramos);
		Assert.NotNull(Objeto("Particulas(Clone)"));
		Assert.True(Animado("Reinicio", "On"));
		// The particles clone lasts its 0.2 s; the level reloads after another 0.2 s, and the
		// fresh Reinicio animator has no On set.
		Motor.Correr(0.2f);
		Assert.Null(Objeto("Particulas(Clone)"));
		Motor.Correr(0.2f);
		Assert.False(Animado("Reinicio", "On"));
		Assert.Equal(Baldosa(0, 0), Posicion("Player"));
		Assert.Equal("0", Texto("Estrellas"));
		Assert.NotNull(Objeto("Estrella"));
	}

	[Fact]
	public void La_meta_recoge_el_rastro_muestra_el_marcador_y_Z_pasa_de_escena() {
		// The first four steps lay pieces on tiles 0 to 3, which cover all three buttons, so the
		// main switch on tile 5 is removed. Z then takes the trail back, and four more steps reach
		// the goal on tile 8.
		Teclas(RightArrow, RightArrow, RightArrow, RightArrow, Z);
		Motor.Correr(1);
		Teclas(RightArrow, RightArrow, RightArrow, RightArrow, LeftArrow);
		Motor.Correr(2);
		Assert.Equal(Baldosa(8, 0), Posicion("Player"));
		Assert.Empty(Tramos);
		Assert.Equal("espaldas", Dibujo("PlayerA").sprite.name);
		Assert.True(Animado("Meta", "Activar"));
		Assert.True(Animado("HudMeta", "Activar"));
		// Four of the level's 5 points and none of its single star are shown.
		Assert.Equal("4 / 5", Texto("TotalPuntos"));
		Assert.Equal("0 / 1", Texto("TotalEstrellas"));
		Teclas(Z);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void La_camara_sigue_al_heroe_sin_pasar_de_min_ni_de_su_velocidad() {
		var antes = Posicion("Camara");
		Motor.Pulsar(RightArrow);
		// The camera may move at most 5 × 0.02 = 0.1 per frame, so it needs about 7 frames to
		// reach the hero's new x of 0.64.
		for (int n = 0; n < 20; n++) {
			Motor.Cuadro();
			Assert.InRange(Posicion("Camara").x - antes.x, 0, 5 * Time.deltaTime + 1e-4);
			antes = Posicion("Camara");
		}
		Assert.Equal(new Vector3(T, 0, -10), antes);
		// The hero ends on tile -1, but the camera stops at min 0.
		Teclas(LeftArrow, LeftArrow);
		Motor.Correr(1);
		Assert.Equal(new Vector3(0, 0, -10), Posicion("Camara"));
	}

	[Fact]
	public void El_enemigo_espera_en_cada_marca_va_y_vuelve_y_mata() {
		Assert.False(Objeto("Marca1").activeSelf || Objeto("Marca2").activeSelf);
		// With delay 1 and speed 2, the enemy waits 1 s on the upper mark, then covers the 1.28
		// units in 0.64 s, so it is on the lower mark by 1.7 s and back up by 3.4 s.
		Motor.Correr(1);
		Assert.Equal(Baldosa(-3, 2), Posicion("Enemigo"));
		Motor.Correr(0.7f);
		Assert.Equal(Baldosa(-3, 0), Posicion("Enemigo"));
		Motor.Correr(1.7f);
		Assert.Equal(Baldosa(-3, 2), Posicion("Enemigo"));
		// Three steps left put the hero on tile (-3, 0), in the enemy's path.
		Teclas(LeftArrow, LeftArrow, LeftArrow);
		Motor.Correr(1);
		Assert.Null(Objeto("Player"));
		Assert.True(Animado("Reinicio", "On"));
	}

	[Fact]
	public void El_obstaculo_mata() {
		// Up then Left puts the hero on the spikes at tile (-1, 1).
		Teclas(UpArrow, LeftArrow);
		Motor.Correr(0.5f);
		Assert.Null(Objeto("Player"));
		Assert.True(Animado("Reinicio", "On"));
	}

	[Fact]
	public void El_interruptor_abre_la_puerta_mientras_tiene_un_tramo_encima() {
		// After two steps left, a trail piece sits on the switch tile (-1, 0), so the switch turns
		// green and the door hides. After X clears the trail, the switch goes white and the door
		// returns.
		Teclas(LeftArrow, LeftArrow);
		Assert.Equal(Color.green, Dibujo("Interruptor").color);
		Assert.False(Objeto("Puerta").activeSelf);
		Teclas(X);
		Motor.Correr(1);
		Assert.Equal(Color.white, Dibujo("Interruptor").color);
		Assert.True(Objeto("Puerta").activeSelf);
	}

	[Fact]
	public void El_interruptor_principal_se_quita_con_sus_tres_botones_pulsados() {
		// Two steps leave pieces on tiles 0 and 1, covering only the first button; two more cover
		// tiles 1 to 3.
		Teclas(RightArrow, RightArrow);
		Assert.Equal(new[] { Color.green, Color.white, Color.white }, new[] { "Boton1", "Boton2", "Boton3" }.Select(b => Dibujo(b).color));
		Teclas(RightArrow, RightArrow);
		Assert.Null(Objeto("InterruptorPrincipal"));
		Assert.Null(Objeto("Boton1"));
	}

	[Fact]
	public void Las_plataformas_moviles_van_de_min_a_max_y_vuelven() {
		// 300 frames give 6 s, long enough for both platforms to reach each end.
		var posiciones = Enumerable.Range(0, 300).Select(_ => { Motor.Cuadro(); return new Vector3(Posicion("PlataformaMovil").x, Posicion("Elevador").y, 0); }).ToArray();
		Assert.Equal(Baldosa(1, 3), new Vector3(posiciones.Min(p => p.x), posiciones.Min(p => p.y), 0));
		Assert.Equal(Baldosa(3, 5), new Vector3(posiciones.Max(p => p.x), posiciones.Max(p => p.y), 0));
	}

	[Fact]
	public void El_objeto_parpadeante_se_muestra_y_se_oculta_cada_segundo() {
		Assert.False(Objeto("Luciernaga").activeSelf);
		Motor.Correr(1);
		Assert.True(Objeto("Luciernaga").activeSelf);
		Motor.Correr(1);
		Assert.False(Objeto("Luciernaga").activeSelf);
	}

	[Fact]
	public void Se_dibujan_los_circulos_del_heroe_y_de_los_interruptores() {
		// The circles are the hero's four probes, then the switch at tile -1, then the three
		// buttons, in the order the objects were created.
		var circulos = Motor.Dibujar();
		Assert.All(circulos, c => Assert.Equal(Color.red, c.color));
		Assert.Equal(new[] { Baldosa(0, 1), Baldosa(0, -1), Baldosa(1, 0), Baldosa(-1, 0), Baldosa(-1, 0), Baldosa(1, 0), Baldosa(2, 0), Baldosa(3, 0) },
			circulos.Select(c => Redondo(c.centro)));
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's level: each test begins at its first frame.</summary>
public abstract class Escena {
	protected const float T = 0.64f;

	protected Escena() {
		Escenas.Registrar();
		Motor.Cargar(1);
		Motor.Cuadro();
	}

	/// <summary>Each key is down for one frame, then a quarter second runs, as in the example.</summary>
	protected static void Teclas(params KeyCode[] teclas) {
		foreach (var tecla in teclas) {
			Motor.Pulsar(tecla);
			Motor.Cuadro();
			Motor.Correr(0.25f);
		}
	}

	protected static GameObject Objeto(string nombre) => Motor.objetos.FirstOrDefault(o => o.name == nombre);
	protected static GameObject[] Tramos => Motor.objetos.Where(o => o.name == "Vacio(Clone)").ToArray();
	protected static Vector3[] PosicionesDeTramos => Tramos.Select(t => Redondo(t.transform.position)).ToArray();
	protected static string Texto(string nombre) => Objeto(nombre).GetComponent<Text>().text;
	protected static bool Animado(string nombre, string valor) => Objeto(nombre).GetComponent<Animator>().bools.GetValueOrDefault(valor);
	protected static Vector3 Posicion(string nombre) => Redondo(Objeto(nombre).transform.position);
	protected static Vector3 Baldosa(float x, float y) => Redondo(new Vector3(x * T, y * T, 0));
	// Steps add up 0.64 at a time: positions are compared to the thousandth.
	protected static Vector3 Redondo(Vector3 v) => new Vector3(MathF.Round(v.x, 3), MathF.Round(v.y, 3), MathF.Round(v.z, 3));
}

// The example: does the host's part that Unity would do. It loads scene 0, then reads keys from
// standard input, runs frames and prints each frame as text, in place of a renderer.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Escenas.Registrar();
Motor.Cargar(0);
Mostrar();
string linea;
while ((linea = Console.ReadLine()) != null) {
	if (linea.Trim().Length == 0) Motor.Correr(1);
	foreach (var palabra in linea.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
		if (!Enum.TryParse(palabra, out KeyCode tecla) || int.TryParse(palabra, out _)) {
			Console.WriteLine("no es una tecla: " + palabra);
			continue;
		}
		Motor.Pulsar(tecla);
		Motor.Cuadro();
		Motor.Correr(0.25f);
	}
	Mostrar();
}

static void Mostrar() {
	Console.WriteLine($"== escena {Application.loadedLevel}");
	foreach (var o in Motor.objetos.Where(o => o.activeInHierarchy)) {
		var muestra = o.name + " " + o.transform.position;
		var sprite = o.GetComponent<SpriteRenderer>();
		if (sprite != null) muestra += $" sprite {sprite.color} {sprite.sprite?.name}";
		var texto = o.GetComponent<Text>();
		if (texto != null) muestra += $" texto \"{texto.text}\"";
		var luz = o.GetComponent<Light>();
		if (luz != null) muestra += FormattableString.Invariant($" luz {luz.intensity:0.##}");
		var animador = o.GetComponent<Animator>();
		if (animador != null) muestra += string.Concat(animador.bools.Select(b => $" {b.Key}={b.Value}"));
		Console.WriteLine(muestra);
	}
	foreach (var c in Motor.Dibujar()) Console.WriteLine(FormattableString.Invariant($"gizmo {c.color} circulo {c.centro} radio {c.radio}"));
}

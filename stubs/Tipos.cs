// Stand-in for the Unity engine's values and components, which can't be had here: not Unity's code,
// only the members that the scripts in src/ and the example call. Nothing is rendered or played; the
// start prints what these hold.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		// Gives the target itself once it is within one step, so callers may compare exactly.
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			float largo = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (largo <= maxDistanceDelta) return target;
			float f = maxDistanceDelta / largo;
			return new Vector3(current.x + d.x * f, current.y + d.y * f, current.z + d.z * f);
		}

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion {
		public static Quaternion identity => default;
	}

	public record struct Color(float r, float g, float b, float a = 1) {
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color white => new Color(1, 1, 1);

		public override string ToString() => this == red ? "red" : this == green ? "green" : this == white ? "white" : FormattableString.Invariant($"({r}, {g}, {b}, {a})");
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, R, X, Z }

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	/// <summary>A blank placeholder for the art: only its name.</summary>
	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Animator : Behaviour {
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class Light : Behaviour {
		public float intensity;
	}

	/// <summary>The speaker: a sound that plays is written out.</summary>
	public class AudioSource : Behaviour {
		public void Play() => Console.WriteLine("sonido: " + gameObject.name);
	}

	/// <summary>Plays for duracion seconds from the first time it is asked.</summary>
	public class ParticleSystem : Component {
		public float duracion;
		float? inicio;
		public bool isPlaying => Motor.tiempo - (inicio ??= Motor.tiempo) < duracion;
	}

	public class Rigidbody2D : Component { }

	/// <summary>A circle of radio around its object.</summary>
	public class Collider2D : Behaviour {
		public float radio;

		internal bool Toca(Vector3 centro, float otroRadio) {
			var p = transform.position;
			return MathF.Sqrt((p.x - centro.x) * (p.x - centro.x) + (p.y - centro.y) * (p.y - centro.y)) < radio + otroRadio;
		}
	}

	public class StateMachineBehaviour { }

	/// <summary>Keeps the circles drawn, so the example can list them.</summary>
	public static class Gizmos {
		public static Color color;
		internal static readonly List<(Vector3 centro, float radio, Color color)> circulos = new List<(Vector3, float, Color)>();
		public static void DrawWireSphere(Vector3 center, float radius) => circulos.Add((center, radius, color));
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}

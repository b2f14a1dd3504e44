// Stand-in for the Unity engine, which can't be had here: not Unity's code, only what the scripts in
// src/ and the example call, written from those calls. Motor does the host's part: it runs the frames
// (Start, FixedUpdate, triggers, Update, coroutines, then destroys and a pending scene load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destruido;

		static bool Vivo(Object o) => !(o is null) && !o.destruido;
		// A destroyed object reads as null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Vivo(a) && !Vivo(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Vivo(o);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		// Takes effect at the end of the frame, and takes a GameObject's children with it.
		public static void Destroy(Object o) => Motor.porDestruir.Add(o);

		/// <summary>
		/// The clone copies only the original's non-Transform components, each by shallow copy, and
		/// gets a fresh, active GameObject. In Unity, Instantiate also copies child objects and
		/// keeps the original's active state, so here an inactive template still gives active
		/// clones.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var modelo = (GameObject)original;
			var copia = new GameObject(modelo.name + "(Clone)") { tag = modelo.tag, layer = modelo.layer };
			foreach (var c in modelo.componentes.Skip(1)) {
				var nuevo = (Component)c.MemberwiseClone();
				nuevo.gameObject = copia;
				if (nuevo is MonoBehaviour m) m.iniciado = false;
				copia.componentes.Add(nuevo);
			}
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			return copia;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> componentes = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Motor.objetos.Add(this);
		}

		public Transform transform => (Transform)componentes[0];
		// An inactive object and its children neither update nor collide.
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : Component => componentes.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			componentes.Add(c);
			return c;
		}

		public void SendMessage(string methodName) {
			foreach (var c in componentes.OfType<MonoBehaviour>().ToArray()) Motor.Llamar(c, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		public Transform parent;
		public Quaternion rotation;
		Vector3 local;

		// World position: a child keeps its offset from its parent.
		public Vector3 position {
			get => parent is null ? local : parent.position + local;
			set => local = parent is null ? value : value - parent.position;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool iniciado;

		// Runs the named method up to its first yield; the rest runs in later frames.
		public void StartCoroutine(string methodName, object value) {
			var metodo = GetType().GetMethod(methodName, Motor.Miembros);
			var tipo = metodo.GetParameters()[0].ParameterType;
			Motor.Seguir(this, (IEnumerator)metodo.Invoke(this, new[] { Convert.ChangeType(value, tipo) }));
		}
	}

	public class WaitForSeconds {
		internal readonly float segundos;
		public WaitForSeconds(float seconds) { segundos = seconds; }
	}

	public static class Time {
		/// <summary>
		/// Fixed here at 0.02 s, and FixedUpdate and Update each run exactly once per frame; in
		/// Unity deltaTime varies from frame to frame and FixedUpdate may run several times or
		/// none.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Input {
		/// <summary>
		/// Only one key can be down in a frame here, the last one passed to Pulsar.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => Motor.tecla == key;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// At the end of the frame the scene goes and the one registered under level is built.
		public static void LoadLevel(int level) {
			if (Motor.escenas.ContainsKey(level)) Motor.escenaPendiente = level;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapCircle(Vector3 point, float radius, int layerMask) =>
			Motor.Colisionadores().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Toca(point, radius));
	}

	/// <summary>The host's part: scenes, keys and frames.</summary>
	public static class Motor {
		internal const BindingFlags Miembros = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly Dictionary<int, Action> escenas = new Dictionary<int, Action>();
		public static readonly List<GameObject> objetos = new List<GameObject>();
		internal static readonly List<Object> porDestruir = new List<Object>();
		static readonly List<(MonoBehaviour dueño, IEnumerator pasos, float hasta)> rutinas = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider2D, Collider2D)> tocando = new HashSet<(Collider2D, Collider2D)>();
		internal static KeyCode? tecla;
		internal static int? escenaPendiente;
		internal static int cuadros;
		internal static float tiempo => cuadros * Time.deltaTime;

		public static void Cargar(int escena) {
			foreach (var o in objetos.ToArray()) Quitar(o);
			rutinas.Clear();
			tocando.Clear();
			porDestruir.Clear();
			Application.loadedLevel = escena;
			escenas[escena]();
		}

		/// <summary>The key is down during the next frame only.</summary>
		public static void Pulsar(KeyCode tecla) => Motor.tecla = tecla;

		public static void Correr(float segundos) {
			for (int n = (int)Math.Round(segundos / Time.deltaTime); n > 0; n--) Cuadro();
		}

		public static void Cuadro() {
			cuadros++;
			foreach (var s in Scripts().Where(s => !s.iniciado)) {
				s.iniciado = true;
				Llamar(s, "Start");
			}
			foreach (var s in Scripts().Where(s => s.iniciado)) Llamar(s, "FixedUpdate");
			Disparadores();
			foreach (var s in Scripts().Where(s => s.iniciado)) Llamar(s, "Update");
			foreach (var r in rutinas.ToArray().Where(r => r.hasta <= tiempo + 0.001f)) {
				rutinas.Remove(r);
				if (r.dueño) Seguir(r.dueño, r.pasos);
			}
			foreach (var o in porDestruir) {
				o.destruido = true;
				if (o is Component c) c.gameObject.componentes.Remove(c);
			}
			porDestruir.Clear();
			foreach (var o in objetos.Where(Caido).ToArray()) Quitar(o);
			tecla = null;
			if (escenaPendiente is int escena) {
				escenaPendiente = null;
				Cargar(escena);
			}
		}

		/// <summary>Calls OnDrawGizmos on every script and gives the circles they drew.</summary>
		public static List<(Vector3 centro, float radio, Color color)> Dibujar() {
			Gizmos.circulos.Clear();
			foreach (var s in Scripts()) Llamar(s, "OnDrawGizmos");
			return Gizmos.circulos;
		}

		internal static void Seguir(MonoBehaviour dueño, IEnumerator pasos) {
			if (pasos.MoveNext()) rutinas.Add((dueño, pasos, tiempo + ((pasos.Current as WaitForSeconds)?.segundos ?? 0)));
		}

		internal static void Llamar(Component c, string metodo, params object[] argumentos) {
			try {
				c.GetType().GetMethod(metodo, Miembros)?.Invoke(c, argumentos);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
			}
		}

		internal static IEnumerable<Collider2D> Colisionadores() =>
			objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<Collider2D>()).Where(c => c.enabled);

		static MonoBehaviour[] Scripts() =>
			objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();

		// OnTriggerEnter2D goes to both objects when two colliders begin to overlap, once until they part.
		static void Disparadores() {
			var cs = Colisionadores().ToArray();
			var ahora = new HashSet<(Collider2D, Collider2D)>();
			for (int a = 0; a < cs.Length; a++) {
				for (int b = a + 1; b < cs.Length; b++) {
					if (!cs[a].Toca(cs[b].transform.position, cs[b].radio)) continue;
					ahora.Add((cs[a], cs[b]));
					if (tocando.Contains((cs[a], cs[b]))) continue;
					foreach (var s in cs[a].gameObject.componentes.OfType<MonoBehaviour>().ToArray()) Llamar(s, "OnTriggerEnter2D", cs[b]);
					foreach (var s in cs[b].gameObject.componentes.OfType<MonoBehaviour>().ToArray()) Llamar(s, "OnTriggerEnter2D", cs[a]);
				}
			}
			tocando = ahora;
		}

		static bool Caido(GameObject o) => o.destruido || !(o.transform.parent is null) && Caido(o.transform.parent.gameObject);

		static void Quitar(GameObject o) {
			o.destruido = true;
			foreach (var c in o.componentes) c.destruido = true;
			objetos.Remove(o);
		}
	}
}

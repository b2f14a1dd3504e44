// Stand-in for the iTween plug-in, which no registry serves: not its code, only the ShakePosition
// call that Player makes, written from that call.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 cantidad;
	Vector3 origen;
	float resta;
	static readonly System.Random azar = new System.Random();

	/// <summary>For time seconds moves the target by a random offset within ±amount each frame, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		var sacudida = target.AddComponent<iTween>();
		sacudida.cantidad = amount;
		sacudida.resta = time;
	}

	void Start() {
		origen = transform.position;
	}

	void Update() {
		resta -= Time.deltaTime;
		if (resta > 0) {
			transform.position = origen + new Vector3(Azar(cantidad.x), Azar(cantidad.y), Azar(cantidad.z));
		} else {
			transform.position = origen;
			Destroy(this);
		}
	}

	static float Azar(float amplitud) => (float)(azar.NextDouble() * 2 - 1) * amplitud;
}

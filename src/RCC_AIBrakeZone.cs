/*
 * When a collider tagged checkPoint enters this trigger, it is switched off, the shared static
 * point counter advances and the level handler enables the next point.
 */
using UnityEngine;
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {
	public float targetSpeed = 50f;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "checkPoint") {
			// Turning the collider off keeps the same checkpoint from firing this trigger again
			// and counting twice.
			other.gameObject.GetComponent<Collider> ().enabled = false;
			LevelsHandlerScript.point++;
			FindObjectOfType<LevelsHandlerScript> ().EnableNextPoint ();
		}
	}
}

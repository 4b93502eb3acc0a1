/*
 * Asks GameController to spawn obstacles whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class SpawnerObject : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag ("Player")) {
			GameController.Instance.SpawnObstacles ();
		}
	}
}

using UnityEngine;

public class LandingPoint : MonoBehaviour {
	/// <summary>
	/// Read by LevelTimer, which stops counting once the player reaches the first landing point.
	/// </summary>
	public static bool reachedFirstLP;

	void Awake() {
		reachedFirstLP = false;
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			reachedFirstLP = true;
		}
	}
}

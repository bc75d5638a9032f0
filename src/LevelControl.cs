using UnityEngine;

/// <summary>
/// Mission stage shared across scene reloads. Stage N shows states[N - 1] and hides the others.
/// </summary>
public class LevelControl : MonoBehaviour {
	public static int currentState;
	public static bool reverse;
	public GameObject[] states;

	public void ChangeState() {
		for (int i = 0; i < states.Length; i++) {
			states[i].SetActive(i == currentState - 1);
		}
	}

	/// <summary>
	/// Opens the next level on the main menu's picker, resets the stage and returns to the menu.
	/// </summary>
	public void LevelClear() {
		if (PlayerPrefs.GetInt("LevelsUnlocked") < PlayerPrefs.GetInt("LoadedLevel") + 1) {
			PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LoadedLevel") + 1);
		}
		currentState = 0;
		reverse = false;
		Application.LoadLevel(1);
	}
}

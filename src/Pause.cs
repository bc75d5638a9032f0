using UnityEngine;

/// <summary>
/// Pause and game-over state of a mission scene, shared through static flags. Escape pauses and
/// resumes; the menu offers resume (while paused), restart and the main menu.
/// </summary>
public class Pause : MonoBehaviour {
	public static bool p;
	public static bool Gameover;
	/// <summary>
	/// Raised by LevelScript on the last stage, so neither pause nor the timers interrupt the fade.
	/// </summary>
	public static bool missionCompleting;

	void Awake() {
		p = false;
		Gameover = false;
		missionCompleting = false;
		Time.timeScale = 1f;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && !Gameover && !missionCompleting) {
			p = !p;
			Time.timeScale = p ? 0f : 1f;
		}
	}

	public void GameOver() {
		Gameover = true;
		Time.timeScale = 0f;
	}

	void OnGUI() {
		if (p || Gameover) {
			GUI.Label(new Rect(Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), Gameover ? "GAME OVER" : "PAUSED");
			if (!Gameover && GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.1f), "RESUME")) {
				p = false;
				Time.timeScale = 1f;
			}
			// Restart and menu both send the next LevelScript back to the level's first stage.
			if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.1f), "RESTART")) {
				Time.timeScale = 1f;
				LevelControl.currentState = 0;
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.1f), "MENU")) {
				Time.timeScale = 1f;
				LevelControl.currentState = 0;
				Application.LoadLevel(1);
			}
		}
	}
}

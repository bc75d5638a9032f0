/*
 * Counts the public timer down each frame until the first landing point is reached, calls
 * pause.GameOver at zero, and draws the whole seconds left.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour {
	private Pause pause;
	public GUIStyle timerText;
	public float timer = 60f;

	void Start() {
		// Font size is 7.5% of screen width, e.g. 144 px at 1920 wide.
		this.timerText.fontSize = Screen.width * 75 / 1000;
	}

	void Awake() {
		pause = gameObject.GetComponent<Pause>();
	}

	void Update() {
		if (!LandingPoint.reachedFirstLP) {
			timer -= Time.deltaTime;
		}
		if (timer <= 0f && !Pause.Gameover) {
			timer = 0f;
			pause.GameOver();
		}
	}

	void OnGUI() {
		if (!Pause.p && !LandingPoint.reachedFirstLP) {
			GUI.color = new Color(1f,1f,1f,0.75f);
			GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.025f, Screen.width * 0.25f, Screen.height * 0.25f), "" + Mathf.FloorToInt(timer), timerText);
		}
	}
}

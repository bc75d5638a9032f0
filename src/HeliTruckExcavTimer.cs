using UnityEngine;

public class HeliTruckExcavTimer : MonoBehaviour {
	private Pause pause;
	public GUIStyle timerText;
	/// <summary>
	/// Static so LevelScript can set it per level and the stage reloads of levels 6 to 8 keep it.
	/// </summary>
	public static float timer;

	void Start() {
		this.timerText.fontSize = Screen.width * 75 / 1000;
	}

	void Awake() {
		pause = gameObject.GetComponent<Pause>();
	}

	void Update() {
		if (!Pause.p && !Pause.Gameover && !Pause.missionCompleting) {
			timer -= Time.deltaTime;
		}
		if (timer <= 0f && !Pause.Gameover) {
			timer = 0f;
			pause.GameOver();
		}
	}

	void OnGUI() {
		if (!Pause.p) {
			GUI.color = new Color(1f,1f,1f,0.75f);
			GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.025f, Screen.width * 0.25f, Screen.height * 0.25f), "" + Mathf.FloorToInt(timer), timerText);
		}
	}
}

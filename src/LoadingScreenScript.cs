/*
 * Chooses, by scene build index and the saved Gun value, whether to show a recommended gun before
 * loading. If the player already has a suitable gun, loading begins at once. Otherwise the
 * matching gun object and two buttons are shown until one is pressed. Loading hides the guns,
 * shows the loading text and loads the next build index after three seconds.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {
	public GUIStyle missionObjective;
	public GUIStyle button;
	public GameObject loadingText;
	public GameObject[] guns;
	bool load;
	bool loadStarted;
	bool startTimer;
	int gunIndex;
	float timer;
	
	void Start() {
		Time.timeScale = 1f;
		button.fontSize = Screen.width * 20 / 1000;
		gunIndex = 0;
		timer = 0f;
		load = false;
		loadStarted = false;
		startTimer = false;
		if (Application.loadedLevel == 1) {
			PlayerPrefs.SetString("MissionObjective", "");
		}
		missionObjective.fontSize = Screen.width * 40 / 1000;
		// Scenes 9 to 15 accept gun 1 or 2, and scenes from 17 on accept only gun 2; scene 16 and
		// scenes below 9 load directly.
		if (Application.loadedLevel >= 9 && Application.loadedLevel <= 15) {
			if (PlayerPrefs.GetInt("Gun") == 1 || PlayerPrefs.GetInt("Gun") == 2) {
				load = true;
			} else {
				guns[1].SetActive(true);
				gunIndex = 1;
			}
		} else if (Application.loadedLevel >= 17) {
			if (PlayerPrefs.GetInt("Gun") == 2) {
				load = true;
			} else {
				guns[2].SetActive(true);
				gunIndex = 2;
			}
		} else {
			load = true;
		}
	}

	void Update() {
		// loadStarted makes this setup run only once, however long load stays true.
		if (load && !loadStarted) {
			loadStarted = true;
			loadingText.SetActive(true);
			for(int i = 0  ;i < guns.Length  ;i++){
				guns[i].SetActive(false);
			}

			startTimer = true;
		
		}

		if (startTimer) {
			timer += Time.deltaTime;
			// Time.deltaTime counts normally here because Start sets timeScale to 1.
			if (timer >= 3f) {
				startTimer = false;
				LoadNext();
			}
		}
	}
	
	void LoadNext() {
		
		
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	void OnGUI() {
		if (load) {
			GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.575f, Screen.width * 0.5f, Screen.height * 0.2f), PlayerPrefs.GetString("MissionObjective"), missionObjective);
		} else {
			GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.1f, Screen.width * 0.5f, Screen.height * 0.2f), "The Recommended Gun For this Hunt is", missionObjective);
			if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.75f, Screen.width * 0.3f, Screen.height * 0.1f), "CHOOSE", button)) {
				load = true;
				// Only CHOOSE saves the shown gun; CONTINUE keeps the current Gun value.
				PlayerPrefs.SetInt("Gun", gunIndex);
			} else	if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.875f, Screen.width * 0.3f, Screen.height * 0.1f), "CONTINUE WITH CURRENT GUN", button)) {
				load = true;
			}
		}
	}
}

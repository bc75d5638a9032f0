/*
 * Draws a full-screen main menu with Unity's immediate-mode GUI and moves between five screens
 * (main, level choice, settings, exit prompt, difficulty) by flipping bool flags in button
 * handlers. Start restores the saved sound setting and seeds first-run PlayerPrefs, then OnGUI
 * draws whichever screen's flag is set. A level button stores a scene index in level, and a
 * difficulty button writes the difficulty key and loads that scene, so a level must be chosen
 * before a difficulty.
 */
using UnityEngine;

public class menu_new : MonoBehaviour {
	public Texture BG;
	public Texture dailog_box;
	public GUISkin menu_skin;
	public GameObject BG_music;
	/// <summary>
	/// Screen flags: each transition clears one and sets another, so only one is true at a time,
	/// starting with menu_bool.
	/// </summary>
	bool menu_bool;
	bool level_bool;
	bool setting_bool;
	bool exit_bool;
	bool diff_bool;
	/// <summary>
	/// Scene index passed to Application.LoadLevel; the level screen sets it to 2 or 3 before it
	/// opens the difficulty screen.
	/// </summary>
	int level;
	public AudioClip click;

	// Use this for initialization
	void Start () {
		AudioListener.volume = 1;
		// A missing Sound key is stored as TRUE and leaves BG_music as it is; any stored value
		// other than FALSE counts as on.
		if(PlayerPrefs.HasKey("Sound"))
		{if(PlayerPrefs.GetString("Sound")=="FALSE"){BG_music.SetActive(false);}
		else{BG_music.SetActive(true);}}
		else{PlayerPrefs.SetString("Sound","TRUE");}
		menu_bool=true;
		level_bool=false;
		setting_bool=false;
		exit_bool=false;
		diff_bool=false;

		// GetInt returns 0 for a missing key, so only the first run sets lock to 1 and marks
		// oncehere; nothing here sets lock back.
		if(PlayerPrefs.GetInt("oncehere") == 0) {
			PlayerPrefs.SetInt("lock", 1);
			PlayerPrefs.SetInt("oncehere", 1);
		}

	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI () {
		// Positions are fractions of the screen size: on 1920x1080 the dialog box starts at
		// 384,108 and spans 1152x972.
		GUI.DrawTexture (new Rect (0,0, Screen.width*1, Screen.height*1), BG);
		GUI.DrawTexture (new Rect (Screen.width*0.2f,Screen.height*0.1f, Screen.width*0.6f, Screen.height*0.9f), dailog_box);

		// Blocks are checked in order within the same OnGUI call, so a flag set by a click here
		// draws a later screen's block in that same pass.
		if(menu_bool) {
			// The customStyles index picks each button's graphic; this top button has no handler
			// and acts as a heading.
			if (GUI.Button (new Rect (Screen.width*0.375f,Screen.height*0.03f, Screen.width*0.25f, Screen.height*0.07f),string.Empty, menu_skin.customStyles[11])) {
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.34f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[0])) {
				audio.PlayOneShot (click);
				menu_bool=false;
				level_bool=true;
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.44f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[1])) {
				audio.PlayOneShot(click);
				menu_bool=false;
				setting_bool=true;
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.54f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[2])) {
				audio.PlayOneShot(click);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio&hl=en");
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.64f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[3])) {
				audio.PlayOneShot(click);
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.car.transporter.truck.racing");
			}
			// Escape is read inside this block, so it opens the exit prompt only while the main
			// screen is showing.
			if (Input.GetKey (KeyCode.Escape)) {
				audio.PlayOneShot(click);
				exit_bool=true;
				menu_bool=false;
			}
		}

		if(level_bool) {
			if (GUI.Button (new Rect (Screen.width*0.375f,Screen.height*0.03f, Screen.width*0.25f, Screen.height*0.07f),string.Empty, menu_skin.customStyles[14])) {
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.34f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[4])) {
				audio.PlayOneShot (click);
				diff_bool=true;
				level_bool=false;
				level=2;
			}
			// While lock is 1 the second level shows a different style and its button does
			// nothing; otherwise it selects scene 3.
			if (PlayerPrefs.GetInt ("lock") == 1) {
				if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.44f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[21])) {
				}

			}else{
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.44f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[5])) {
					audio.PlayOneShot (click);
					diff_bool=true;
					level_bool=false;
					level=3;
				}
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.54f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[6])) {
				audio.PlayOneShot(click);
				level_bool=false;
				menu_bool=true;
			}
		}

		if(setting_bool) {
			if (GUI.Button (new Rect (Screen.width*0.375f,Screen.height*0.03f, Screen.width*0.25f, Screen.height*0.07f),string.Empty, menu_skin.customStyles[13])) {
			}

			// The button shown depends on the saved value, and a click flips both the music object
			// and the stored key, saving at once.
			if(PlayerPrefs.GetString("Sound")=="FALSE"){
				if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.44f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[9])) {
					audio.PlayOneShot(click);
					BG_music.SetActive(true);
					PlayerPrefs.SetString("Sound","TRUE");
					PlayerPrefs.Save();
				}
			}else{
				if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.44f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[10])) {
					audio.PlayOneShot(click);
					BG_music.SetActive(false);
					PlayerPrefs.SetString("Sound","FALSE");
					PlayerPrefs.Save();
				}
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.54f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[6])) {
				audio.PlayOneShot(click);
				setting_bool=false;
				menu_bool=true;
			}
		}

		if(exit_bool) {

			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.34f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[18])) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.car.transporter.truck.racing");
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.44f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[7])) {
				audio.PlayOneShot(click);
				Application.Quit();
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.54f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[8])) {
				audio.PlayOneShot(click);
				menu_bool = true;
				exit_bool=false;
			}
		}

		// Each difficulty button stores 1, 2 or 3 under difficulty before loading the scene held
		// in level.
		if(diff_bool) {
			if (GUI.Button (new Rect (Screen.width*0.375f,Screen.height*0.03f, Screen.width*0.25f, Screen.height*0.07f),string.Empty, menu_skin.customStyles[23])) {
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.34f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[24])) {
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("difficulty",1);
				Application.LoadLevel (level);
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.44f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[25])) {
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("difficulty",2);
				Application.LoadLevel (level);
			}
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.54f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[26])) {
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("difficulty",3);
				Application.LoadLevel (level);
			}
			// Back returns to the level screen and keeps level until another level is picked.
			if (GUI.Button (new Rect (Screen.width*0.37f,Screen.height*0.64f, Screen.width*0.28f, Screen.height*0.1f),string.Empty, menu_skin.customStyles[6])) {
				audio.PlayOneShot(click);
				diff_bool = false;
				level_bool = true;
			}
		}
	}
}

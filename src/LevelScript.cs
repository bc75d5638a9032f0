/*
 * Sets up and advances a staged level. Awake reads the saved LoadedLevel number and sets the
 * starting stage (LevelControl.currentState), the direction (LevelControl.reverse) and
 * HeliTruckExcavTimer.timer before Start calls levelCTRL.ChangeState. When the static reached flag
 * is set, Update fades to black. Once the screen is black it either calls LevelClear or steps the
 * stage and reloads the same scene, and the static fields carry the stage across that reload. The
 * Get methods pick spawn transforms by level number, stage and direction.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
	public Transform heliPosition;
	public Texture2D blackT;
	/// <summary>
	/// Update clears this on the frame it reads it, so one arrival starts one fade.
	/// </summary>
	public static bool reached;
	private LevelControl levelCTRL;
	private bool blackout;
	private bool done;
	private bool screenIsBlack;
	private float alpha;
	/// <summary>
	/// These sizes are only defaults; the Get methods read up to index 5 here and index 2 in the
	/// other arrays, so inspector edits must keep those lengths.
	/// </summary>
	public Transform[] dummyTruckPosition = new Transform[6];
	public Transform[] truckPosition = new Transform[3];
	public Transform[] truckPoint = new Transform[3];
	public Transform[] excavPoint = new Transform[3];
	public Transform[] roadSnowPosition = new Transform[3];
	public Transform[] dummyTruckTrailer = new Transform[3];
	public Transform[] dummyTrailerPosition = new Transform[3];

	void Start() {
		reached = false;
		blackout = false;
		done = false;
		screenIsBlack = false;
		alpha = 0f;
		levelCTRL.ChangeState();
	}

	void Awake() {
		levelCTRL = gameObject.GetComponent<LevelControl>();
		// A missing or zero LoadedLevel is saved as 1, so the switch and every getter then treat
		// it as level 1.
		if (PlayerPrefs.GetInt("LoadedLevel") == 0) {
			PlayerPrefs.SetInt("LoadedLevel", 1);
		}
		switch (PlayerPrefs.GetInt("LoadedLevel")) {
		case 1:
			LevelControl.currentState = 1;
			LevelControl.reverse = false;
			HeliTruckExcavTimer.timer = 120f;
			break;
		case 2:
			LevelControl.currentState = 2;
			LevelControl.reverse = false;
			HeliTruckExcavTimer.timer = 120f;
			break;
		case 3:
			LevelControl.currentState = 3;
			LevelControl.reverse = false;
			HeliTruckExcavTimer.timer = 60f;
			break;
		case 4:
			LevelControl.currentState = 2;
			LevelControl.reverse = true;
			HeliTruckExcavTimer.timer = 100f;
			break;
		case 5:
			LevelControl.currentState = 1;
			LevelControl.reverse = true;
			HeliTruckExcavTimer.timer = 80f;
			break;
		// Levels 6 to 8 span several scene reloads and only set their start while currentState is
		// 0, so after a reload the stage already moved by Update is kept.
		case 6:
			if (LevelControl.currentState == 0) {
				LevelControl.currentState = 1;
				LevelControl.reverse = false;
				HeliTruckExcavTimer.timer = 180f;
			}
			break;
		case 7:
			if (LevelControl.currentState == 0) {
				LevelControl.currentState = 2;
				LevelControl.reverse = true;
				HeliTruckExcavTimer.timer = 150f;
			}
			break;
		case 8:
			if (LevelControl.currentState == 0) {
				LevelControl.currentState = 1;
				LevelControl.reverse = false;
				HeliTruckExcavTimer.timer = 240f;
			}
			break;
		default:
			break;
		}
		// Catches level numbers the switch leaves unset, such as 9, by starting at stage 1 going
		// forward.
		if (LevelControl.currentState == 0) {
			LevelControl.currentState = 1;
			LevelControl.reverse = false;
		}
	}

	void Update() {
		if (blackout) {
			// Lerping toward 1.2 rather than 1 lets alpha actually reach 1 and end the fade instead
			// of only closing in on it.
			alpha = Mathf.Lerp(alpha, 1.2f, Time.deltaTime);
			if (alpha >= 1f) {
				alpha = 1f;
				screenIsBlack = true;
			}
		}
		if (reached) {
			reached = false;
			blackout = true;
			// Levels 1 to 5 complete on any arrival; levels 6 to 8 flag completion only on their
			// last stage, e.g. level 7 runs stage 2 then stage 1 in reverse, so it completes at
			// stage 1.
			if (PlayerPrefs.GetInt("LoadedLevel") < 6 && PlayerPrefs.GetInt("LoadedLevel") > 0) {
				Pause.missionCompleting = true;
			} else if (PlayerPrefs.GetInt("LoadedLevel") == 6 && LevelControl.currentState == 3) {
				Pause.missionCompleting = true;
			} else if (PlayerPrefs.GetInt("LoadedLevel") == 7 && LevelControl.currentState == 1) {
				Pause.missionCompleting = true;
			} else if (PlayerPrefs.GetInt("LoadedLevel") == 8 && LevelControl.currentState == 1 && LevelControl.reverse) {
				Pause.missionCompleting = true;
			}
		}
		// done limits the stage change below to one run per scene load, because screenIsBlack
		// stays true after the fade.
		if (screenIsBlack && !done) {
			done = true;
			if (PlayerPrefs.GetInt("LoadedLevel") < 6 && PlayerPrefs.GetInt("LoadedLevel") > 0) {
				levelCTRL.LevelClear();
			} else {
				// Trace for level 8: forward stages 1, 2 and 3 each reload; stepping past 3
				// switches to reverse at stage 2, then stage 1, and stepping below 1 calls
				// LevelClear. Level 6 instead clears right after stage 3.
				if (!LevelControl.reverse) {
					LevelControl.currentState++;
					if (LevelControl.currentState > 3) {
						if (PlayerPrefs.GetInt("LoadedLevel") != 6) {
							LevelControl.currentState = 2;
							LevelControl.reverse = true;
							Application.LoadLevel(Application.loadedLevel);
						} else {
							levelCTRL.LevelClear();
						}
					} else {
						Application.LoadLevel(Application.loadedLevel);
					}
				} else {
					LevelControl.currentState--;
					if (LevelControl.currentState < 1) {
						levelCTRL.LevelClear();
					} else {
						Application.LoadLevel(Application.loadedLevel);
					}
				}
			}
		}
	}

	public Transform GetHeliPosition() {
		return this.heliPosition;
	}

	/// <summary>
	/// Levels 1, 5, 6 and 7 each have their own slot; any other level uses slot 4 going forward and
	/// slot 5 in reverse.
	/// </summary>
	public Transform GetDummyTruckPosition() {
		if (PlayerPrefs.GetInt("LoadedLevel") == 1) {
			return dummyTruckPosition[0];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 5) {
			return dummyTruckPosition[1];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 6) {
			return dummyTruckPosition[2];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 7) {
			return dummyTruckPosition[3];
		} else {
			if (!LevelControl.reverse) {
				return dummyTruckPosition[4];
			} else {
				return dummyTruckPosition[5];
			}
		}
	}

	/// <summary>
	/// Forward runs read truckPoint and reverse runs read truckPosition, each with per-level slots
	/// and slot 2 as the fallback.
	/// </summary>
	public Transform GetTruckPosition() {
		if (!LevelControl.reverse) {
			if (PlayerPrefs.GetInt("LoadedLevel") == 2) {
				return truckPoint[0];
			} else if (PlayerPrefs.GetInt("LoadedLevel") == 6) {
				return truckPoint[1];
			} else {
				return truckPoint[2];
			}
		} else {
			if (PlayerPrefs.GetInt("LoadedLevel") == 4) {
				return truckPosition[0];
			} else if (PlayerPrefs.GetInt("LoadedLevel") == 7) {
				return truckPosition[1];
			} else {
				return truckPosition[2];
			}
		}
	}

	/// <summary>
	/// Level 5, level 7 outside stage 2, and reversed runs outside stage 2 return a
	/// dummyTruckPosition entry rather than a truckPoint.
	/// </summary>
	public Transform GetTruckPoint() {
		if (PlayerPrefs.GetInt("LoadedLevel") == 1 || PlayerPrefs.GetInt("LoadedLevel") == 4) {
			return truckPoint[0];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 5) {
			return dummyTruckPosition[0];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 6) {
			return truckPoint[1];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 7) {
			if (LevelControl.currentState == 2) {
				return truckPoint[1];
			} else {
				return dummyTruckPosition[2];
			}
		} else {
			if (!LevelControl.reverse) {
				return truckPoint[2];
			} else {
				if (LevelControl.currentState == 2) {
					return truckPoint[2];
				} else {
					return dummyTruckPosition[4];
				}
			}
		}
	}

	/// <summary>
	/// Levels 2 and 3 share slot 0, level 6 uses slot 1 and all others use slot 2;
	/// GetRoadSnowPosition uses the same mapping.
	/// </summary>
	public Transform GetExcavPoint() {
		if (PlayerPrefs.GetInt("LoadedLevel") == 2 || PlayerPrefs.GetInt("LoadedLevel") == 3) {
			return excavPoint[0];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 6) {
			return excavPoint[1];
		} else {
			return excavPoint[2];
		}
	}

	public Transform GetRoadSnowPosition() {
		if (PlayerPrefs.GetInt("LoadedLevel") == 2 || PlayerPrefs.GetInt("LoadedLevel") == 3) {
			return roadSnowPosition[0];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 6) {
			return roadSnowPosition[1];
		} else {
			return roadSnowPosition[2];
		}
	}

	public Transform GetDummyTruckTrailerPosition() {
		if (PlayerPrefs.GetInt("LoadedLevel") == 3) {
			return dummyTruckTrailer[0];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 7) {
			return dummyTruckTrailer[1];
		} else {
			return dummyTruckTrailer[2];
		}
	}

	public Transform GetDummyTrailerPosition() {
		if (PlayerPrefs.GetInt("LoadedLevel") == 1 || PlayerPrefs.GetInt("LoadedLevel") == 5) {
			return dummyTrailerPosition[0];
		} else if (PlayerPrefs.GetInt("LoadedLevel") == 6 || PlayerPrefs.GetInt("LoadedLevel") == 7) {
			return dummyTrailerPosition[1];
		} else {
			return dummyTrailerPosition[2];
		}
	}

	void OnGUI() {
		// Drawn only while not paused, with alpha running from 0 to 1.
		if (blackout && !Pause.p) {
			GUI.color = new Color(1f, 1f, 1f, alpha);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackT);
		}
	}
}

/*
 * Draws a two-screen main menu with Unity's immediate-mode GUI. The main screen has play, share,
 * more-games and sound buttons, and the level-select screen has a ten-slot grid gated by a saved
 * unlock count. Start reads the saved sound choice and unlock count from PlayerPrefs, and Awake
 * loads the click clips. OnGUI then redraws every frame from the isMenu, isLevelSel and isLoading
 * flags, which it checks in that order, while Update handles the Escape key. Picking an open slot
 * saves the chosen level in PlayerPrefs and loads a scene.
 */
using UnityEngine;

public class MainMenuScript1 : MonoBehaviour {
		
	public Texture bgTexture;
	public Texture buttonsTexture;
	public Texture help;
	public GUISkin skin;
	/// <summary>
	/// These flags choose what OnGUI draws. Because they are tested in the order menu, level
	/// select, loading, the first true flag wins if more than one is set.
	/// </summary>
	private bool isMenu;
	private bool isLevelSel;
	private bool isLoading;
	private int currentSoundStatus;//4= sound on 5= sound off
	/// <summary>
	/// Read once in Start and not refreshed while this screen is open. Slot n in the grid is
	/// clickable only when this is at least n, so a value of 1 opens just the first slot and 10
	/// opens all of them.
	/// </summary>
	private int levelsUnlocked;

	/// <summary>
	/// Both clips are loaded by path from a Resources folder in Awake, which runs before Start and
	/// before any OnGUI call.
	/// </summary>
	private AudioClip clickFX;
	private AudioClip backFX;
	 

	/// <summary>
	/// Called once, one second after Start, and does nothing but set the saved int "Load" to 1,
	/// which this class never reads.
	/// </summary>
	void CallAd()
	{
		PlayerPrefs.SetInt ("Load", 1);

	}

	// Use this for initialization
	void Start () {
	   isMenu = true;
	   isLevelSel = false;
	   isLoading = false;

		// The method is named by a string here, so renaming CallAd without changing this string
		// stops the delayed call.
		Invoke ("CallAd", 1f);

		// Only the exact stored text "FALSE" mutes. Any other value, including a missing key,
		// starts with sound on, status 4 and volume 1.
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			currentSoundStatus=5;
			AudioListener.volume = 0;
		}
		else
		{
			currentSoundStatus=4;
			AudioListener.volume = 1;
		}

		// On a first run the key is seeded with 1, so both the saved value and the field agree
		// that only the first slot is open.
		if(!PlayerPrefs.HasKey("LevelsUnlocked"))
		{
			PlayerPrefs.SetInt("LevelsUnlocked", 1);	
			levelsUnlocked = 1;
		}
		else
		{
			levelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
		}
	   
	}
	
	/// <summary>
	/// Flips sound and persists the choice. The string "Sound" is what Start and the other scripts
	/// read back; the int "sound" is what soundController reads.
	/// </summary>
	void SwitchSound()
	{
		// Status 5 (off) becomes 4 (on), and anything else becomes 5. The value is also the custom
		// style index of the sound button in OnGUI, so it has to stay 4 or 5.
		if(currentSoundStatus == 5)
		{
			currentSoundStatus = 4;
			AudioListener.volume = 1;
			PlayerPrefs.SetString("Sound", "TRUE");
			PlayerPrefs.SetInt("sound", 1);
			Debug.Log("Sound ON");
		}
		else				
		{
			PlayerPrefs.SetString("Sound", "FALSE");
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("sound", 0);
			currentSoundStatus = 5;
			Debug.Log("Sound Off");
		}
	}

	void Awake()
	{
	   clickFX = Resources.Load("Sounds/Click", typeof(AudioClip)) as AudioClip;
	   backFX = Resources.Load("Sounds/Back", typeof(AudioClip)) as AudioClip;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	 // Escape quits from the main screen and returns from level select to the main screen. On the
	 // loading screen both flags are false, so it does nothing.
	 if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(isMenu)	
				Application.Quit();
	 			else if(isLevelSel == true )
				        {
							isLevelSel = false;
							  isMenu = true;
						}
			}
	}
	
	
	void OnGUI()
	{
		// Set on every call so the buttons below draw with this skin's custom styles.
		GUI.skin = skin;
		if(isMenu)
		{
			
			 GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgTexture);
			// Every rect is a fraction of the screen. At 1920x1080 this one sits at x 864, y 5.4,
			// with a size of 345.6 by 86.4. The button runs no code when pressed.
			if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.005f , Screen.width * 0.18f, Screen.height * 0.08f), string.Empty, skin.customStyles[14]))
		 	{
				
			}
			// Play hides the main screen and shows level select on the next frame.
			if(GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.77f , Screen.width * 0.18f, Screen.height * 0.12f), string.Empty, skin.customStyles[0]))
		 	{
				isMenu = false;
				audio.PlayOneShot(clickFX);
				isLevelSel = true;
			  
			}
			if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.77f , Screen.width * 0.18f, Screen.height * 0.12f), string.Empty, skin.customStyles[1]))
		 	{
				audio.PlayOneShot(clickFX);
				Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.city.construction.building");
			 
			}
			if(GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.77f , Screen.width * 0.18f, Screen.height * 0.12f), string.Empty, skin.customStyles[2]))
		 	{
				audio.PlayOneShot(clickFX);
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
			}
			// Because currentSoundStatus picks the style, the icon follows the current state and
			// changes on the frame after the toggle.
			if(GUI.Button(new Rect(Screen.width * 0.58f, Screen.height * 0.77f , Screen.width * 0.18f, Screen.height * 0.12f), string.Empty, skin.customStyles[currentSoundStatus]))
		 	{
				audio.PlayOneShot(clickFX);
				SwitchSound();
			}
		}
		else if(isLevelSel == true)
		{


	 	GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgTexture);
		// Draws the panel behind the slots. At 1920x1080 it starts near x 304.8, y 180 and spans
		// about 1476.9 by 729.7.
		GUI.DrawTexture(new Rect(Screen.width / 6.3f, Screen.height / 6, Screen.width / 1.3f, Screen.height / 1.48f), buttonsTexture);
		if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.005f , Screen.width * 0.18f, Screen.height * 0.08f), string.Empty, skin.customStyles[16]))
		 		{
				
			}
        // The first slot is always open. Each slot stores LoadedLevel (slot 1 stores 2, slot 2
        // stores 3, and so on) before loading scene 3, which reads it.
        if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.28f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[7]))
		 	{
                audio.PlayOneShot(clickFX);
				 PlayerPrefs.SetInt("LoadedLevel", 2);
					  Application.LoadLevel(3);
					isLoading = true;
				 isLevelSel = false;
            }
			// Each locked slot draws style 17 in the same rect with an empty handler, so the grid
			// keeps its shape. The columns start at 0.2, 0.45 and 0.7 of the width, the rows at
			// 0.28, 0.41 and 0.54 of the height, and slot ten sits alone at 0.67.
			if(levelsUnlocked >= 2)
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.28f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[8]))
			 	{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetInt("LoadedLevel", 3);
					Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
			  
				}

			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.28f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}
			 if(levelsUnlocked >= 3)
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.28f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[9]))
			 	{
				     audio.PlayOneShot(clickFX);
					PlayerPrefs.SetInt("LoadedLevel", 4);
					Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
			  
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.28f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}
			if(levelsUnlocked >= 4)
			{
				if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.41f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[10]))
			 	{
				  audio.PlayOneShot(clickFX);
				   PlayerPrefs.SetInt("LoadedLevel", 5);
				   Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.41f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}

			
		    // The fifth slot's unlock check follows the same rule as the others even though its
		    // click loads a different scene.
		    if(levelsUnlocked >= 5)
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.41f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[11]))
			 	{
				   audio.PlayOneShot(clickFX);
				   // This slot loads scene 2 and stores no LoadedLevel, unlike the other slots.
				   Application.LoadLevel(2);
					isLoading = true;
					isLevelSel = false;
				
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.41f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}

			 if(levelsUnlocked >= 6)
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.41f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[12]))
			 	{
				   audio.PlayOneShot(clickFX);
				   PlayerPrefs.SetInt("LoadedLevel", 6);
				   Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
								
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.41f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}

			if(levelsUnlocked >= 7)
			{
				if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.54f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[13]))
			 	{
				 audio.PlayOneShot(clickFX);
				 PlayerPrefs.SetInt("LoadedLevel", 7);
				 Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
			   
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.54f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}
			  // From slot eight on, the open styles jump to 26, 27 and 28 instead of continuing
			  // after 13.
			  if(levelsUnlocked >= 8)
			{
		 		if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.54f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[26]))
			 	{
				  audio.PlayOneShot(clickFX);
				  PlayerPrefs.SetInt("LoadedLevel", 8);
				  Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
			  
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.54f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}

			if(levelsUnlocked >= 9)
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.54f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[27]))
			 	{
				 audio.PlayOneShot(clickFX);
				 PlayerPrefs.SetInt("LoadedLevel", 9);
				 Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
			 
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.54f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}
			
			if(levelsUnlocked >= 10)
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.67f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[28]))
			 	{
				audio.PlayOneShot(clickFX);
				PlayerPrefs.SetInt("LoadedLevel", 10);
				Application.LoadLevel(3);
					isLoading = true;
					isLevelSel = false;
			 
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.67f , Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[17]))
			 	{
					
				}
			}

			
				
		}
		else if(isLoading)
		{
		  // Reached only after a slot click sets isLoading and clears isLevelSel, while isMenu is
		  // already false.
		  GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), help);
			// The font size is recomputed every frame from the screen height, so 1080 pixels gives
			// 108. This changes the style in the shared skin, so the same size applies wherever
			// style 6 is used.
			skin.customStyles[6].fontSize = Screen.height / 10;
		   // The label rect has zero width and height, so only its corner, 43% across and 80%
		   // down, sets where the text goes.
		   GUI.Label(new Rect(Screen.width * 0.43f, Screen.height * 0.8f , 0, 0), "Loading",skin.customStyles[6]);
		}
		
	}
}

/*
 * Drives the track-selection screen. Each frame Update reads cash and the "Highway" and "Street"
 * bought flags, then sets price and lock state for the index tracks. OnGUI draws the chosen track
 * and steps the index with arrow buttons. It either sells a locked track or loads the track's
 * scene with its lap and track prefs set. Track 0 is never locked.
 */
using UnityEngine;

public class TrackSelection : MonoBehaviour {

	public Texture[] track;
	public int tracks;
	public GUISkin skin;
	public Texture TrackBase,LoadingTexture,Title;
	public GUIStyle TrackFont;
	public GUIStyle Pricefont;
	public int TrackPrice;
	public int WinCash;
	public int AvailCash;
	public int Renew;
	private bool TrackLocked = false;
	private int Track1Bought;
	private int Track2Bought;
	
	void Start () 
	{
		// StartRace is cleared here and again every Update. NotGame is set to 1.
		PlayerPrefs.SetInt("StartRace",0);
		audio.volume = PlayerPrefs.GetFloat ("MusicVol");
		

		tracks = 0;
		
		TrackFont.normal.textColor = Color.white;
		TrackFont.fontSize = (int)(Screen.width*0.05f);

		Pricefont.normal.textColor = Color.white;
		Pricefont.fontSize = (int)(Screen.width*0.035f);

		PlayerPrefs.SetInt("NotGame",1);	
	}	

	void Update () 
	{
		PlayerPrefs.SetInt("StartRace",0);
		audio.volume = PlayerPrefs.GetFloat ("MusicVol");
		

		AvailCash = PlayerPrefs.GetInt("AvailCash");

		Track1Bought = PlayerPrefs.GetInt("Highway");
		Track2Bought = PlayerPrefs.GetInt("Street");


		// Locking is worked out each frame from saved flags, so a purchase in OnGUI unlocks the
		// track on the next frame.
		if(tracks == 0)
		{
			TrackLocked = false;
		}
		else if(tracks == 1)
		{
			TrackPrice = 500;
			if(Track1Bought == 1)
			{
				TrackLocked = false;
			}
			else
			{
				TrackLocked = true;
			}
		}
		else if(tracks == 2)
		{
			TrackPrice = 1000;
			if(Track2Bought == 1)
			{
				TrackLocked = false;
			}
			else
			{
				TrackLocked = true;
			}
		}

	}

	void OnGUI()
	{	
		GUI.skin = skin;

		GUI.DrawTexture(new Rect(0, Screen.height * 0.35f, Screen.width, Screen.height * 0.5f), TrackBase);

		// track must hold at least three textures, one for each index 0..2.
		GUI.DrawTexture(new Rect(Screen.width * 0.262f, Screen.height * 0.358f, Screen.width * 0.474f, Screen.height * 0.483f), track[tracks]);
		
		GUI.DrawTexture(new Rect(Screen.width * 0.43f, Screen.height * 0.016f, Screen.width * 0.56f, Screen.height * 0.17f), Title);
		
		if(TrackLocked==true)
		{
			GUI.Label(new Rect(Screen.width*0.82f, Screen.height*0.255f, Screen.width*0.4f, Screen.height*0.3f), "$"+TrackPrice, Pricefont);
		}
		
		
		GUI.Label(new Rect(Screen.width*0.77f, Screen.height*0.200f, Screen.width*0.4f, Screen.height*0.3f), "$"+AvailCash, Pricefont);

		if(tracks ==0)
		{
			GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.11f, Screen.width*0.3f, Screen.height*0.2f),"dawn            apex", TrackFont);
		}
		if(tracks==1)
		{
			GUI.Label(new Rect(Screen.width*0.08f, Screen.height*0.11f, Screen.width*0.3f, Screen.height*0.2f),"highway" , TrackFont);
		}
		if(tracks==2)
		{
			GUI.Label(new Rect(Screen.width*0.08f, Screen.height*0.11f, Screen.width*0.3f, Screen.height*0.2f),"streets" , TrackFont);
		}
		
		if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.35f, Screen.width * 0.15f, Screen.height * 0.1f),string.Empty, skin.customStyles[10])) 
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}
		
		// The left and right buttons step the index and wrap within 0..2: 0 minus 1 becomes 2, and
		// 2 plus 1 becomes 0.
		if (GUI.Button(new Rect(0, Screen.height*0.358f, Screen.width*0.26f, Screen.height*0.347f),string.Empty, skin.customStyles[6])) 
		{
			tracks -=1;
			if(tracks<0)
			{
				tracks = 2;
			}
			
		}
		
		
		if (GUI.Button(new Rect(Screen.width*0.74f, Screen.height*0.494f, Screen.width*0.26f, Screen.height*0.347f), string.Empty, skin.customStyles[5] )) 
		{
			tracks += 1;
			if(tracks > 2)
			{
				tracks = 0;
			}
		}

		if(TrackLocked==true)
		{
			// Same as cash >= price. With 500 cash, 501 > 500 allows buying the 500 track.
			if (PlayerPrefs.GetInt("AvailCash")+1 > TrackPrice)
			{
				if (GUI.Button(new Rect(Screen.width*0.44f, Screen.height*0.55f, Screen.width*0.12f, Screen.height*0.12f),string.Empty, skin.customStyles[9]))
				{
					if(tracks==1)
					{
						// Cash is cut from the value read in Update and saved along with the
						// track's flag.
						AvailCash=AvailCash-TrackPrice;
						PlayerPrefs.SetInt("Highway",1);
						PlayerPrefs.SetInt("AvailCash",AvailCash);
					}
					else if(tracks==2)
					{
						AvailCash=AvailCash-TrackPrice;
						PlayerPrefs.SetInt("Street",1);
						PlayerPrefs.SetInt("AvailCash",AvailCash);
					}
				}
			}
			else 
			{
				// Shown when cash is short. Pressing it does nothing.
				if (GUI.Button(new Rect(Screen.width*0.44f, Screen.height*0.55f, Screen.width*0.12f, Screen.height*0.12f),string.Empty, skin.customStyles[8]))
				{
				}
			}
		}
		
		else 
		{
			if (GUI.Button(new Rect(Screen.width*0.46f, Screen.height*0.55f, Screen.width*0.08f, Screen.height*0.1f), string.Empty, skin.customStyles[7])) 
			{
				// Track 0 loads scene 4 with Laps 1 and Tracks 1. Track 1 loads scene 3 and track
				// 2 loads scene 5, both with Laps 0 and Tracks 2 or 3.
				if(tracks==0)
				{
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),LoadingTexture);
					PlayerPrefs.SetInt("Laps",1);
					Application.LoadLevel(4);
					// LoadLevel switches scenes at the end of the frame, so prefs saved after it
					// in this call still take effect.
					PlayerPrefs.SetInt("Tracks",1);
				}
				else if(tracks==1)
				{
					Application.LoadLevel(3);
					PlayerPrefs.SetInt("Laps",0);
					PlayerPrefs.SetInt("Tracks",2);

				}
				else if(tracks==2)
				{
					Application.LoadLevel(5);
					PlayerPrefs.SetInt("Laps",0);
					PlayerPrefs.SetInt("Tracks",3);
				}
			}	
		}
	}
}

/*
 * Runs the car-selection garage. Each frame Update reads cash and the bought flags from
 * PlayerPrefs. It then shows the one car model matching the index Cars and sets that car's stat
 * bars, price and lock state. After that it steps the index from keyboard, mouse and touch input
 * and saves it under "Vehicle". OnGUI draws from that state and offers either a buy button or a
 * button that loads scene 2. A purchase writes new cash and a flag that the next Update reads to
 * unlock the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchCars : MonoBehaviour
{
	/// <summary>
	/// Set only for indices 0 and 3. Other indices keep the last value, which OnGUI shows only
	/// while CarLocked is true.
	/// </summary>
	private int CarPrice;
	public bool CarLocked = false;
	
	
	public GameObject Coupe,Pouche,Audi,OldCar;
	/// <summary>
	/// Wraps within 0..3 in both directions. Index 0 and index 3 are the only cars that can be
	/// locked, so the garage opens on 1.
	/// </summary>
	public int Cars = 1;
	public GUITexture NextBtn;
	public GUITexture PreviousBtn;
	public AudioClip TapSound;
	public Texture NextHover,NextNormal,PreviousTexture,PreviousNormal,Title,Specs,green,red,orange;
	/// <summary>
	/// i, j and k are only loop counters for the bars in OnGUI. The three Bar values are bar end
	/// positions as fractions of screen width, set per car in Update.
	/// </summary>
	float i,j,k,SpeedBar,AccBar,HandlingBar;
	public GUISkin skin;
	public GUIStyle Featurefont;
	public GUIStyle Carfont;
	public GUIStyle Cashfont;
	public GUIStyle Pricefont;
	public Font fontType;
	public int WinCash;
	public int AvailCash;
	public int DodgeBought;
	public int PorscheBought;

	void Start()
	{
		// GetFloat returns 0 when the key was never saved, so an unset preference leaves this
		// source silent.
		audio.volume = PlayerPrefs.GetFloat ("MusicVol");
		
		
		// Time scale and listener volume are global and persist across scene loads, so they are
		// reset to normal here.
		Time.timeScale = 1;
		AudioListener.volume = 1;

		
		Featurefont.font = fontType;
		// Font sizes scale with screen width. For example, a 1280 px wide screen gives 32 here and
		// 38 for Carfont.
		Featurefont.fontSize = (int)(Screen.width*0.025f);
		Featurefont.normal.textColor = Color.white;

		Carfont.font = fontType;
		
		Carfont.normal.textColor = Color.white;
		Carfont.fontSize = (int)(Screen.width*0.03f);
		
		Cashfont.font = fontType;
		
		Cashfont.normal.textColor = Color.white;
		Cashfont.fontSize = (int)(Screen.width*0.053f);
		
		Pricefont.font = fontType;
		
		Pricefont.normal.textColor = Color.white;
		Pricefont.fontSize = (int)(Screen.width*0.035f);
	}
	
	void Update()
	{
		audio.volume = PlayerPrefs.GetFloat ("MusicVol");
		
		
		// Read every frame so a purchase made in OnGUI shows up on the next frame.
		AvailCash = PlayerPrefs.GetInt("AvailCash");

		DodgeBought = PlayerPrefs.GetInt("BoughtCoupe");
		PorscheBought = PlayerPrefs.GetInt("BoughtPorsche");
		
		// Either arrow key steps the index down, wrapping 0 to 3.
		if(Input.GetKeyDown("left")||Input.GetKeyDown("right"))
		{
			audio.PlayOneShot(TapSound);
			Cars-=1;
			if(Cars<0)
			{
				Cars = 3;
			}
		}
		
		
		// The display state is chosen before this frame's clicks and touches change the index, so
		// a step shows on the next frame.
		if(Cars == 0)
		{
			Pouche.SetActive(true);
			Coupe.SetActive(false);
			Audi.SetActive(false);
			OldCar.SetActive(false);
			
			SpeedBar = 0.440f;
			AccBar = 0.392f;
			HandlingBar = 0.360f;
			CarPrice = 2500;

			// Any stored value other than 1, including an unsaved key, keeps index 0 locked.
			if(PorscheBought == 1)
			{
				CarLocked = false;
			}
			else
			{
				CarLocked = true;
			}
		}
		else if(Cars == 1)
		{
			Pouche.SetActive(false);
			Coupe.SetActive(true);
			Audi.SetActive(false);
			OldCar.SetActive(false);
			
			SpeedBar = 0.424f;
			AccBar = 0.360f;
			HandlingBar = 0.408f;

			CarLocked = false;
		}
		else if(Cars == 2)
		{
			Pouche.SetActive(false);
			Coupe.SetActive(false);
			Audi.SetActive(true);
			OldCar.SetActive(false);

			SpeedBar = 0.408f;
			AccBar = 0.392f;
			HandlingBar = 0.328f;

			CarLocked = false;
		}
		else if(Cars == 3)
		{
			Pouche.SetActive(false);
			Coupe.SetActive(false);
			Audi.SetActive(false);
			OldCar.SetActive(true);

			SpeedBar = 0.440f;
			AccBar = 0.408f;
			HandlingBar = 0.392f;
			CarPrice = 1000;

			// Index 3 is unlocked by the "BoughtCoupe" key, read into DodgeBought.
			if(DodgeBought == 1)
			{
				CarLocked = false;
			}
			else
			{
				CarLocked = true;
			}
		}
		
		
		// Mouse and touch input are handled separately; a touch that the device also sends as a
		// mouse press steps once, by the mouse. Next lowers the index and Previous raises it.
		if(NextBtn.HitTest(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			NextBtn.guiTexture.texture=NextHover;
			audio.PlayOneShot(TapSound, 1f);
			Cars-=1;
			if(Cars<0)
			{
				Cars = 3;
			}
		}
		else if(NextBtn.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0))
		{
			NextBtn.guiTexture.texture=NextNormal;

		}
		
		
		if(PreviousBtn.HitTest(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			PreviousBtn.guiTexture.texture = PreviousTexture;
			audio.PlayOneShot(TapSound, 1f);
			Cars+=1;
			if(Cars>3)
			{
				Cars = 0;
			}
		}
		else if(PreviousBtn.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0))
		{
			PreviousBtn.guiTexture.texture = PreviousNormal;
		}

		foreach (Touch touch in Input.touches) 
		{
			if(touch.phase ==TouchPhase.Began && !Input.GetMouseButtonDown(0) && NextBtn.HitTest(touch.position))
			{
				NextBtn.guiTexture.texture=NextHover;
				audio.PlayOneShot(TapSound, 1f);
				Cars-=1;
				if(Cars<0)
				{
					Cars = 3;
				}
			}
			else if(touch.phase ==TouchPhase.Ended && NextBtn.HitTest(touch.position))
			{
				NextBtn.guiTexture.texture=NextNormal;
				
			}
			if(touch.phase ==TouchPhase.Began && !Input.GetMouseButtonDown(0) && PreviousBtn.HitTest(touch.position))
			{
				PreviousBtn.guiTexture.texture = PreviousTexture;
				audio.PlayOneShot(TapSound, 1f);
				Cars+=1;
				if(Cars>3)
				{
					Cars = 0;
				}
			}
			else if(touch.phase ==TouchPhase.Ended && PreviousBtn.HitTest(touch.position))
			{
				PreviousBtn.guiTexture.texture = PreviousNormal;
			}
		}

		// Saved every frame after input, so the scene loaded by the drive button receives the
		// current choice.
		PlayerPrefs.SetInt("Vehicle" , Cars);
	}

	void OnGUI()
	{
		GUI.skin = skin;

		GUI.DrawTexture(new Rect(-2 , Screen.height * 0.19f , Screen.width * 0.5f , Screen.height * 0.18f), Specs);
		
		GUI.DrawTexture(new Rect(Screen.width * 0.43f, Screen.height * 0.016f, Screen.width * 0.56f, Screen.height * 0.17f), Title);
		
		if(CarLocked==true)
		{
			GUI.Label(new Rect(Screen.width*0.82f, Screen.height*0.255f, Screen.width*0.4f, Screen.height*0.3f), "$"+CarPrice, Pricefont);
		}
		
		GUI.Label(new Rect(Screen.width*0.77f, Screen.height*0.200f, Screen.width*0.4f, Screen.height*0.3f), "$"+AvailCash, Pricefont);
		
		if(Cars==0)
		{
			GUI.Label(new Rect(Screen.width*0.08f, Screen.height*0.188f, Screen.width*0.3f, Screen.height*0.2f),"PORSCHE        911", Carfont);
		}
		else if(Cars==1)
		{
			GUI.Label(new Rect(Screen.width*0.09f, Screen.height*0.188f, Screen.width*0.3f, Screen.height*0.2f),"RWD         COUPE" , Carfont);
		}
		else if(Cars==2)
		{
			
			GUI.Label(new Rect(Screen.width*0.12f, Screen.height*0.188f, Screen.width*0.3f, Screen.height*0.2f),"A  U  D  I", Carfont);
		}
		else if(Cars==3)
		{
			GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.188f, Screen.width*0.3f, Screen.height*0.2f), "DODGE     CHALLENGER", Carfont);
		}

		// The back button loads the scene whose build index is one below this one.
		if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.35f, Screen.width * 0.15f, Screen.height * 0.1f),string.Empty, skin.customStyles[10])) 
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}

		if(CarLocked== true)
		{
			// The +1 makes this cash >= price. With 2500 cash and a price of 2500, 2501 > 2500
			// shows the buy button.
			if (PlayerPrefs.GetInt("AvailCash")+1 > CarPrice)
			{
				if (GUI.Button(new Rect(Screen.width*0.38f, Screen.height*0.75f, Screen.width*0.2f, Screen.height*0.12f),string.Empty, skin.customStyles[4]))
				{
					if(Cars==0)
					{
						// Subtracts from the field loaded in Update, then saves both the flag and
						// the new cash. Update unlocks the car on the next frame.
						AvailCash=AvailCash-CarPrice;
						PlayerPrefs.SetInt("BoughtPorsche",1);
						PlayerPrefs.SetInt("AvailCash",AvailCash);
					}
					else if(Cars==3)
					{
						AvailCash=AvailCash-CarPrice;
						PlayerPrefs.SetInt("BoughtCoupe",1);
						PlayerPrefs.SetInt("AvailCash",AvailCash);
					}
				}
			}
			else 
			{
				// Shown when cash is short. Clicking it does nothing.
				if (GUI.Button(new Rect(Screen.width*0.38f, Screen.height*0.75f, Screen.width*0.2f, Screen.height*0.12f),string.Empty, skin.customStyles[3]))
				{
				}
			}
		}
		
		else 
		{
			// Shown for an unlocked car. It loads scene 2, with the choice already saved under
			// "Vehicle".
			if (GUI.Button(new Rect(Screen.width*0.38f, Screen.height*0.75f, Screen.width*0.2f, Screen.height*0.12f),string.Empty, skin.customStyles[2])) 
			{
				Application.LoadLevel(2);
			}	
		}
		// Segments are placed 0.016 of screen width apart, from 0.248 up to the bar value.
		// SpeedBar 0.440 gives (0.440 - 0.248) / 0.016 = 12 steps, about 13 segments.
		for(i=0.248f;i<=SpeedBar;i+=0.016f)
		{
			GUI.DrawTexture(new Rect(Screen.width*i,Screen.height*0.245f, Screen.width*0.012f, Screen.height*0.025f),green);
		}
		
		for(j=0.248f;j<=AccBar;j+=0.016f)
		{
			GUI.DrawTexture(new Rect(Screen.width*j,Screen.height*0.291f, Screen.width*0.012f, Screen.height*0.025f),red);
		}
		
		for(k=0.248f;k<=HandlingBar;k+=0.016f)
		{
			GUI.DrawTexture(new Rect(Screen.width*k,Screen.height*0.337f, Screen.width*0.012f, Screen.height*0.025f),orange);
		}

	}
}

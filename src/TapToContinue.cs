/*
 * Shows a title screen. It starts an analytics session when an instance exists and mutes all audio
 * when the "Sound" pref is "FALSE". It pulses the label's alpha and loads scene 1 on any key or
 * mouse press.
 */
using UnityEngine;

public class TapToContinue : MonoBehaviour
{

	public Texture2D tapBG;
	public GUIStyle style;
	public AudioClip click;
	float alpha;
	bool positive;

	void Start()
	{
		if(GoogleAnalyticsV3.instance)
		{
			GoogleAnalyticsV3.instance.LogScreen("TapScreen");
			GoogleAnalyticsV3.instance.StartSession();		
		}
		if(PlayerPrefs.GetString("Sound")=="FALSE")
		{
			AudioListener.volume=0;
		}
		
		else
		{
			AudioListener.volume=1;
		}
		
		alpha=1f;
		positive=false;
		// Uses integer math: a 1280 px wide screen gives 1280 * 75 / 1000 = 96.
		style.fontSize=Screen.width * 75 / 1000;
	}
	
	void Update()
	{
		if(Input.anyKeyDown)
		{
			audio.PlayOneShot(click);
			Application.LoadLevel(1);
		}
		// Lerping toward 1.2 and -0.2 lets alpha actually cross 1 and 0 instead of only nearing
		// them. The direction flips at each crossing.
		if(positive)
		{
			alpha=Mathf.Lerp(alpha,1.2f,0.02f);
			if(alpha>=1)
			{positive=false;}
		}
		else{
			alpha=Mathf.Lerp(alpha,-0.2f,0.02f);
			if(alpha<=0)
			{positive=true;}
		}
	}
	void OnGUI(){
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tapBG);
		// Set after the background is drawn, so only the label fades.
		GUI.color=new Color(1.0f, 1.0f, 1.0f, alpha);
		GUI.Label(new Rect(Screen.width * 0.325f, Screen.height * 0.7f, Screen.width * 0.6f, Screen.height * 0.3f), "TAP TO CONTINUE",style);
	}
}

/*
 * Shows a rating prompt only while the PlayerPrefs key "rate" is still 0, drawing a background and
 * three buttons while visible. "No" and "Yes" store 1 under "rate" so that later Starts keep the
 * prompt hidden, and "Yes" also opens a store page. "Rate" only hides the prompt until the script
 * starts again.
 */
using UnityEngine;

public class Rate : MonoBehaviour 
{
	public Texture2D background;

	public GUIStyle gsButton;
	public GUIStyle gsButtonRate;

	private float bgWidth = 240f;   
	private float bgHeight = 160f;   

	private float btnWidth = 100f;   
	private float btnHeight = 70f;   

	private bool visible = true;

	// Use this for initialization
	void Start () 
	{		
		bgWidth = bgWidth * Screen.width / Menu.scrWidth;    
		bgHeight = bgHeight * Screen.height / Menu.scrHeight;   

		btnWidth = btnWidth * Screen.width / Menu.scrWidth;    
		btnHeight = btnHeight * Screen.height / Menu.scrHeight;  

		if (PlayerPrefs.GetInt("rate", 0) == 0) 
		{
			visible = true;	
		}
		else
		{
			visible = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}

	void OnGUI()
	{        

		if(visible)
		{  					
			// The background is centred horizontally, and its top sits two thirds of bgHeight
			// above the screen centre: 240 - 106.7 = 133.3 on a 480-high screen.
			GUI.DrawTexture(new Rect(Screen.width / 2 - bgWidth / 2f,  Screen.height / 2 - bgHeight / 3f * 2f, bgWidth, bgHeight), background);         

			if (GUI.Button(new Rect(Screen.width / 2 - btnWidth / 2f ,  Screen.height / 2 - bgHeight / 3f * 2f + btnHeight / 3f , btnWidth, btnHeight / 2f), "Rate", gsButtonRate))
			{            
				visible = false;
			}

			// "No" and "Yes" sit on either side of the centre with 5 pixels of space each and are
			// vertically centred on the screen.
			if (GUI.Button(new Rect(Screen.width / 2 - btnWidth - 5f,  Screen.height / 2 - btnHeight / 2f , btnWidth, btnHeight), "No", gsButton))
			{
				PlayerPrefs.SetInt("rate", 1);
				visible = false;
			}

			if (GUI.Button(new Rect(Screen.width / 2 + 5 ,  Screen.height / 2 - btnHeight / 2f , btnWidth, btnHeight), "Yes", gsButton)) 
			{
				visible = false;
				PlayerPrefs.SetInt("rate", 1);

				string url = "market://details?id=com.example.carparking3d";
				Application.OpenURL(url);
			}
		}      
	}
}

/*
 * Acts as the start screen. Start writes fixed integers under the PlayerPrefs keys "1" to "40" and
 * scales the button size, then OnGUI draws two image buttons along the bottom edge that each open
 * a store page. The static scrWidth and scrHeight are the reference resolution that Levels and
 * Rate divide by when scaling their sizes.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    public static bool soundState = true;  
	/// <summary>
	/// Every scaled size in these scripts is multiplied by the screen size over these values, so
	/// changing them rescales all of the layouts.
	/// </summary>
	public static float scrWidth = 800f;    
	public static float scrHeight = 480f;

    private string soundButtonName = "Sound:On";  
	private float adWidth = 100f;   
	private float adHeight = 100f;  

    public GUIStyle gsAd1;
    public GUIStyle gsAd2;

    void Start ()
    {     
        // Runs on every Start, overwriting whatever is stored under these keys with the same fixed
        // values.
        PlayerPrefs.SetInt("1", 50);
        PlayerPrefs.SetInt("2", 50);
        PlayerPrefs.SetInt("3", 50);
        PlayerPrefs.SetInt("4", 50);
        PlayerPrefs.SetInt("5", 55);
        PlayerPrefs.SetInt("6", 60);
        PlayerPrefs.SetInt("7", 70);
        PlayerPrefs.SetInt("8", 70);
        PlayerPrefs.SetInt("9", 75);
        PlayerPrefs.SetInt("10", 80);
        PlayerPrefs.SetInt("11", 85);
        PlayerPrefs.SetInt("12", 85);
        PlayerPrefs.SetInt("13", 95);
        PlayerPrefs.SetInt("14", 50);
        PlayerPrefs.SetInt("15", 75);
        PlayerPrefs.SetInt("16", 60);
        PlayerPrefs.SetInt("17", 75);
        PlayerPrefs.SetInt("18", 85);
        PlayerPrefs.SetInt("19", 80);
        PlayerPrefs.SetInt("20", 80);
        PlayerPrefs.SetInt("21", 80);
        PlayerPrefs.SetInt("22", 90);
        PlayerPrefs.SetInt("22", 80);
        PlayerPrefs.SetInt("23", 90);
        PlayerPrefs.SetInt("24", 100);
        PlayerPrefs.SetInt("25", 100);
        PlayerPrefs.SetInt("26", 100);
        PlayerPrefs.SetInt("27", 100);
        PlayerPrefs.SetInt("28", 100);
        PlayerPrefs.SetInt("29", 110);
        PlayerPrefs.SetInt("30", 150);
		PlayerPrefs.SetInt("31", 150);
		PlayerPrefs.SetInt("32", 150);
		PlayerPrefs.SetInt("33", 150);
		PlayerPrefs.SetInt("34", 150);
		PlayerPrefs.SetInt("35", 150);
		PlayerPrefs.SetInt("36", 150);
		PlayerPrefs.SetInt("37", 150);
		PlayerPrefs.SetInt("38", 150);
		PlayerPrefs.SetInt("39", 150);
		PlayerPrefs.SetInt("40", 150);    		
		
		// Uses the same scaling as the other scripts, so on an 800×480 screen both sizes stay 100.
		adWidth = adWidth * Screen.width / scrWidth; 
		adHeight = adHeight * Screen.height / scrHeight; 
    }
    	
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {    
			// On the start screen, a new press of Escape quits the app instead of going back; one
			// still held from the scene that loaded this one does not.
			Application.Quit(); 
        }
    }
    	
	void OnGUI()
	{    					
		// The two buttons and the 5-pixel gap between them span 2*adWidth + 5 and are centred. At
		// 800 wide with adWidth 100, the first starts at 400 - 102.5 = 297.5 and the second at
		// 297.5 + 105 = 402.5. Both sit flush with the bottom edge.
		if (GUI.Button(new Rect(Screen.width/2-(2f*adWidth+5f)/2f, Screen.height-adHeight, adWidth, adHeight) ,"" , gsAd1)) 
		{  				
			string url = "market://details?id=com.example.busparking3d";
			Application.OpenURL(url);
		}

		if (GUI.Button(new Rect(Screen.width/2-(2f*adWidth+5f)/2f + adWidth+5f, Screen.height-adHeight, adWidth, adHeight) ,"" , gsAd2)) 
		{  				
			string url = "market://details?id=com.example.carparking3dsports";
			Application.OpenURL(url);
		}
	}
}

/*
 * Shows a level-select screen of 40 buttons over a background texture, each chosen by the
 * PlayerPrefs integer saved under the key "<n>d" for level n. Start sets up the GUI styles, scales
 * every size from Menu's reference resolution to the real screen and computes all button
 * rectangles once, so OnGUI only reads them each frame. Clicking a level button that is not locked
 * stores its number in GameControl.currentLevel and loads the scene with that build index. Escape
 * and the home button both load scene 0.
 */
using UnityEngine;


public class Levels : MonoBehaviour
{
    /// <summary>
    /// These sizes are in reference-resolution pixels. Start rescales them in place, so they hold
    /// screen pixels only after Start has run.
    /// </summary>
    public float backgroundWidth = 800f;    
    public float backgroundHeight = 480f;
    private float width = 60f;
    private float height = 60f;

    /// <summary>
    /// Holds one rectangle per level button, indexed by level number minus one, and is filled in
    /// Start.
    /// </summary>
    private Rect[] position = new Rect[40]; 
    private Rect backgroundPosition;
    private Rect homePosition;

    // public Texture2D 
    public Texture2D backgroundTexture;
    public Texture2D texture1Star;
    public Texture2D texture2Star;
    public Texture2D texture3Star;
    public Texture2D textureLocked;
    public Texture2D textureOpen;
    public Texture2D textureHome;

    // Fonts
    public Font fontPricedown;

    // GUI Styles
    public GUIStyle gs1Star;
    public GUIStyle gs2Star;
    public GUIStyle gs3Star;
    public GUIStyle gsLocked;
    public GUIStyle gsOpen;
    public GUIStyle gsHome;

    // Use this for initialization
    void Start()
    {		
		gs1Star.normal.background = texture1Star;
		gs1Star.font = fontPricedown;
		gs1Star.fontSize = 25; 
		gs1Star.normal.textColor = Color.white;
		gs1Star.alignment = TextAnchor.MiddleCenter;

		gs2Star.normal.background = texture2Star;
		gs2Star.font = fontPricedown;
		gs2Star.fontSize = 25; 
		gs2Star.normal.textColor = Color.white;
		gs2Star.alignment = TextAnchor.MiddleCenter;

		gs3Star.normal.background = texture3Star;
		gs3Star.font = fontPricedown;
		gs3Star.fontSize = 25; 
		gs3Star.normal.textColor = Color.white;
		gs3Star.alignment = TextAnchor.MiddleCenter;

		gsLocked.normal.background = textureLocked;

		gsOpen.normal.background = textureOpen;
		gsOpen.font = fontPricedown;
		gsOpen.fontSize = 25; 
		gsOpen.normal.textColor = Color.white;
		gsOpen.alignment = TextAnchor.MiddleCenter;

		gsHome.normal.background = textureHome;

		// Scales by the ratio of the real screen to Menu's reference size. On a 1600-pixel-wide
		// screen with the 800 reference, 800 becomes 1600 and a width of 60 becomes 120.
		backgroundWidth = backgroundWidth * Screen.width / Menu.scrWidth;   		
		backgroundHeight = backgroundHeight * Screen.height / Menu.scrHeight;

        width = width * Screen.width / Menu.scrWidth;   		
		height = height * Screen.height / Menu.scrHeight;

        // GetInt returns 0 for a missing key, so on first run level 1 is stored as 4 and is drawn
        // with the open style instead of locked.
        if (PlayerPrefs.GetInt("1d") == 0) 
        {
			PlayerPrefs.SetInt("1d", 4);
        }

        homePosition = new Rect(width/2f, 65f, width, height);

        int y = 0;
        
        // The grid has ten buttons per row. y becomes 1 at i = 0 and 2 at i = 10, so it always
        // equals i / 10 + 1. With 60×60 buttons, i = 13 lands at x = 3*62 + 90 = 276 and y = 62*2
        // + 60 + 15 = 199.
        for (int i = 0; i < 40; i++)
        {            

            if (i % 10 == 0)
            {
                y++;
            }
            position[i] = new Rect((i%10)*(width + 2f)+ (width*1.5f), (height + 2f)*y +width + 15f, width, height);
        }

        backgroundPosition = new Rect(width-5f, 60f + height, backgroundWidth, backgroundHeight);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey, unlike GetKeyDown, is true on every frame the key is held.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel (0);
        }        
    }

    void OnGUI()
    {               
        GUI.DrawTexture (backgroundPosition, backgroundTexture);                

        if (GUI.Button(homePosition, "", gsHome))
        {
            Application.LoadLevel(0);
        } 

		for (int i = 0; i < 40; i++) 
		{   
			// Each saved value picks one style: 0 draws a locked button that does nothing, 1 to 3
			// the star styles and 4 the open style. Any other value draws no button for that slot.
			// The value is read again for each check on every GUI pass.
			if (PlayerPrefs.GetInt((i + 1) + "d" ,0) == 0) 
			{	
				if (GUI.Button(position[i], "", gsLocked))
				{    				
				}
			}

			if (PlayerPrefs.GetInt((i + 1) + "d" ,0) == 1) 
			{	
				if (GUI.Button(position[i], (i + 1) + "", gs1Star))
				{    
					// Pass the chosen level through the static before loading its scene, build
					// index i + 1, so the loaded scene can read it.
					GameControl.currentLevel =  i + 1;				
					Application.LoadLevel (i + 1);
				}
			}

			if (PlayerPrefs.GetInt((i + 1) + "d" ,0) == 2) 
			{	
				if (GUI.Button(position[i], (i + 1) + "", gs2Star))
				{   
					GameControl.currentLevel =  i + 1;					
					Application.LoadLevel (i + 1);
				}
			}

			if (PlayerPrefs.GetInt((i + 1) + "d" ,0) == 3) 
			{	
				if (GUI.Button(position[i], (i + 1) + "", gs3Star))
				{    
					GameControl.currentLevel =  i + 1;				
					Application.LoadLevel (i + 1);
				}
			}

			if (PlayerPrefs.GetInt((i + 1) + "d" ,0) == 4) 
			{	
				if (GUI.Button(position[i], (i + 1) + "", gsOpen))
				{    
					GameControl.currentLevel =  i + 1;				
					Application.LoadLevel (i + 1);
				}
			}
		}
    }
}

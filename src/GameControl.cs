/*
 * Runs one timed parking round. Awake reads the level number from the scene name, and Start resets
 * the shared static round flags, loads the time limit and lays out the HUD. Each frame, Update
 * counts the remaining seconds down while FinishControl checks whether the car has stopped on the
 * parking spot. EndGameState and IsComplete are static so CarControl can end a round on a crash;
 * Start clears them because statics outlive scene loads. Once the round ends, OnGUI shows the star
 * or retry panel and navigation buttons, saves stars and opens the next level.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {
    public GUIStyle gs_reklam;
    Rect rect_reklam;
    float reklam_width = 140,reklam_height = 140;
	Transform car,park;
	float startTime;
	int rTime,topTime;
    float timer;

    public Texture2D textureTime,textureStar1,textureStar2,textureStar3, textureHome, textureLevels,textureNext, textureRestart;
    public Font fontPricedown;
    public GUIStyle gsTime, gsHome, gsRestart, gsNext, gsLevels, gsStar1,gsStar2, gsStar3,gsTry;
    public Texture2D egBackgroundTexture;
    public float timeWidth = 70, timeHeight = 70, homeWidth = 80, homeHeight = 80, restartWidth = 80, restartHeight = 80, nextWidth = 80, nextHeight = 80, levelsWidth = 80, levelsHeight = 80;
    float egBackgroundWidth = 480, egBackgroundHeight = 450;
    public float starWidth = 129, starHeight = 40;
    Rect timePosition, homePosition, restartPosition, nextPosition, levelsPosition, egBackgroundPosition,starPosition;
	float proxDegree=1.3f;
	public static bool EndGameState,IsComplete;
    public static int currentLevel= 0;
    bool StateNext;
    public static bool ReklamLoad;
    /// <summary>
    /// Being static, this counts ended rounds across scene loads, so the ad cadence in OnGUI spans
    /// levels.
    /// </summary>
    static int reklamCountNew;
    bool reklamContEs;

    static bool bannerLoadCont;

    public Texture2D soundOn, soundOff;
    public GUIStyle gsSound;
    public string lvlName;
    /// <summary>
    /// The level number must be the second space-separated word of the scene name, so "Level 7"
    /// gives 7. Awake runs before any Start in the scene, so LevelControl reads currentLevel only
    /// after it is set.
    /// </summary>
    void Awake()
    {
        lvlName = Application.loadedLevelName;
        string[] words = lvlName.Split(' ');
        currentLevel = int.Parse(words[1]);
    }
	void GuiStyleConfig()
    {
        gsTime.normal.background = textureTime;
        gsTime.fontSize = 35;
        gsTime.font = fontPricedown;
        gsTime.alignment = TextAnchor.MiddleCenter;
        gsTime.normal.textColor = Color.white;

        gsHome.normal.background = textureHome;
        gsRestart.normal.background = textureRestart;
        gsLevels.normal.background = textureLevels;
        gsNext.normal.background = textureNext;

        gsStar1.normal.background = textureStar1;
        gsStar2.normal.background = textureStar2;
        gsStar3.normal.background = textureStar3;

        gsTry.font = fontPricedown;
        gsTry.alignment = TextAnchor.MiddleCenter;
        gsTry.normal.textColor = Color.white;
        gsTry.fontSize = 60;
        
        if(Menu.soundState)
        {
            gsSound.normal.background = soundOn;
        }else
        {
            gsSound.normal.background = soundOff;
        }
    }
	void Start () {
        reklamContEs = false;
	    car  = GameObject.Find("Car").transform;
		park = GameObject.Find("Park").transform;
        GuiStyleConfig();
        // Any exception from the ad load is swallowed so the round still starts.
        try
        {
            StartApp.StartAppWrapper.loadAd();//Start app
        }
        catch { }
        if (Menu.soundState)
        {
            GameObject.Find("Car").transform.audio.volume = 1;
            GameObject.Find("CrashSound").transform.audio.volume = 1;
        }
        else
        {
            GameObject.Find("Car").transform.audio.volume = 0;
            GameObject.Find("CrashSound").transform.audio.volume = 0;
        }
        EndGameState = false;
        IsComplete = false; 
		startTime = Time.time;
        // The time limit is stored under the level number as its key, "3" for level 3, and
        // defaults to 50 seconds when absent.
        topTime = PlayerPrefs.GetInt(currentLevel + "",50);
        
        timeWidth = timeWidth * Screen.width / Menu.scrWidth;
        timeHeight = timeHeight * Screen.height / Menu.scrHeight;
        timePosition = new Rect(Screen.width - timeWidth - 10, 10, timeWidth, timeHeight);

        homeWidth = homeWidth * Screen.width / Menu.scrWidth;
        homeHeight = homeHeight * Screen.height / Menu.scrHeight;

        nextWidth = nextWidth * Screen.width / Menu.scrWidth;
        nextHeight = nextHeight * Screen.height / Menu.scrHeight;

        restartWidth = restartWidth * Screen.width / Menu.scrWidth;
        restartHeight = restartHeight * Screen.height / Menu.scrHeight;

        levelsWidth = levelsWidth * Screen.width / Menu.scrWidth;
        levelsHeight = levelsHeight * Screen.height / Menu.scrHeight;

        egBackgroundWidth = egBackgroundWidth * Screen.width / Menu.scrWidth;
        egBackgroundHeight = egBackgroundHeight * Screen.height / Menu.scrHeight;

        starWidth = starWidth * Screen.width / Menu.scrWidth;
        starHeight = starHeight * Screen.height / Menu.scrHeight;

        reklam_width = reklam_width * Screen.width / Menu.scrWidth;
        reklam_height = reklam_height * Screen.height / Menu.scrHeight;

        // The four end buttons sit in a row at Screen.height / 1.4 in the order home, levels,
        // restart, next, each 3 px after the previous one. The row starts half the summed widths
        // left of centre.
        homePosition = new Rect(Screen.width/2 - (homeWidth + restartWidth + nextWidth + levelsWidth)/2, Screen.height/1.4f, homeWidth, homeHeight);
        levelsPosition = new Rect(Screen.width / 2 - (homeWidth + restartWidth + nextWidth + levelsWidth) / 2 + homeWidth + 3, Screen.height / 1.4f, levelsWidth, levelsHeight);
        restartPosition = new Rect(Screen.width / 2 - (homeWidth + restartWidth + nextWidth + levelsWidth) / 2 + homeWidth + levelsWidth + 6, Screen.height / 1.4f, restartWidth, restartHeight);
        nextPosition = new Rect(Screen.width / 2 - (homeWidth + restartWidth + nextWidth + levelsWidth) / 2 + homeWidth + restartWidth + levelsWidth + 9, Screen.height / 1.4f, nextWidth, nextHeight);
        egBackgroundPosition = new Rect(Screen.width / 2-egBackgroundWidth/2+5, Screen.height / 2 - egBackgroundHeight / 2, egBackgroundWidth, egBackgroundHeight);
        starPosition = new Rect(Screen.width / 2 - starWidth / 2, Screen.height / 2 - 3 * starHeight, starWidth, starHeight);
        rect_reklam = new Rect(Screen.width / 2  - reklam_width / 2, Screen.height / 2.55f, reklam_width, reklam_height);
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape)) 
        {
            Application.LoadLevel(0);
        }    
            timer += Time.deltaTime;
		if(!EndGameState)
        {
		    // Counts whole elapsed seconds down from the limit and freezes once the round ends.
		    // With a limit of 50 and 12.7 s elapsed, rTime is 50 - 12 = 38.
		    rTime =  topTime -(int)(Time.time-startTime);
		}

        // With a limit of 50, rTime first goes negative at 51 elapsed seconds, which ends the
        // round as a failure. Clamping to 0 keeps the display and the star checks from seeing a
        // negative value.
        if(rTime < 0)
        {
            EndGameState = true;
            IsComplete = false;
            rTime = 0;
        }
        FinishControl();
	}
	void FinishControl()
    {
		// proxY holds the z gap because the car moves on the x-z ground plane. Both gaps must be
		// under 1.3, which makes a square zone around the spot rather than a circle.
		float proxX = Mathf.Abs(car.position.x-park.position.x);
		float proxY = Mathf.Abs(car.position.z-park.position.z);
		if(proxX < proxDegree && proxY < proxDegree)
        {
			// Completion also requires at least 4 whole seconds to have elapsed since the round
			// began, and a round not already ended by a crash or the time running out.
			if(Mathf.Abs(car.rigidbody.velocity.magnitude) < 1 && topTime - rTime > 3 && !EndGameState)
            {
				IsComplete = true;
                EndGameState = true;
			}
		}
	}
    void OnGUI()
    {
        // The timer is drawn as a button only to use gsTime; its click is ignored.
        GUI.Button(timePosition,rTime + "", gsTime);
        // The sound toggle takes the timer's size at the top-left corner and switches
        // Menu.soundState, the two audio sources and its own icon together.
        if (GUI.Button(new Rect(10,10, timeWidth,timeHeight),string.Empty ,gsSound))
        {
            if(Menu.soundState)
            {
                Menu.soundState = false;
                GameObject.Find("Car").transform.audio.volume = 0;
                GameObject.Find("CrashSound").transform.audio.volume = 0;
                gsSound.normal.background = soundOff;
            }else
            {
                Menu.soundState = true;
                GameObject.Find("Car").transform.audio.volume = 1;
                GameObject.Find("CrashSound").transform.audio.volume = 1;
                gsSound.normal.background = soundOn;
            }
        }

        if (EndGameState)
        {
            // reklamContEs makes this block run once per ended round. Tracing reklamCountNew from
            // 0: the first two ended rounds only raise it to 1 and 2, and the third calls showAd
            // and leaves it at 1, so ads then follow every second round.
            if(!reklamContEs)
            {
                if (reklamCountNew > 1)//start app ekleme
                {
                    StartApp.StartAppWrapper.showAd();
                    reklamCountNew = 0;
                }



                reklamCountNew++;
                reklamContEs = true;
            }
           
        GUI.DrawTexture(egBackgroundPosition,egBackgroundTexture);

        // Each braceless if guards only the GUI.Button call after it. Stars come from the seconds
        // left, using integer thirds: with a limit of 50, topTime/3 is 16, so under 16 left gives
        // one star, 16 to 31 gives two, and 32 or more gives three.
        if (IsComplete && rTime < topTime/3)

        if (GUI.Button (starPosition, string.Empty, gsStar1))
                {

                }

        if (IsComplete && rTime >= topTime/3 && rTime < topTime/3 *2)

        if (GUI.Button (starPosition, string.Empty, gsStar2))
                {

                }
        if(IsComplete && rTime >= topTime/3 *2)

        if (GUI.Button (starPosition, string.Empty, gsStar3))
                {

                }
        if(!IsComplete)

        if (GUI.Button (starPosition, "Try again", gsTry))
                {

                }

        if( GUI.Button(rect_reklam,string.Empty ,gs_reklam))
        {
                    string code = "market://details?id=com.jalnolor.policecardriver";
                    Application.OpenURL(code);

        }

        // Home and levels both load build index 0, while restart reloads the current scene by
        // name.
        if (GUI.Button (homePosition,string.Empty ,gsHome))
                {
                        Application.LoadLevel(0);		            
		}
        
        if (GUI.Button (restartPosition, string.Empty, gsRestart))
                {
            Application.LoadLevel(Application.loadedLevelName);      
        }

        
        if (GUI.Button (levelsPosition,string.Empty ,gsLevels))
                {
                  Application.LoadLevel(0);
        }
        
        // The gray tint applies to the Next button drawn after it, and that button does nothing
        // unless the round was completed.
        if (!IsComplete)
        {
            GUI.backgroundColor = Color.gray;
        }

        if (GUI.Button (nextPosition, string.Empty, gsNext))
            {   
                     if(IsComplete == true)
                     {
                        // The next level is loaded by build index currentLevel + 1, so level N
                        // must sit at index N, after the menu at 0. The statics are cleared first
                        // because they survive the load.
                        MadLevelManager.MadLevel.currentLevelName = "Level " + (currentLevel+1);
                        EndGameState = false;
                        IsComplete = false;
                        currentLevel++;
                        Application.LoadLevel(currentLevel);
                     }
            }
            





        // StateNext makes saving happen once per scene. The key currentLevel + "d" holds the star
        // count from 1 to 3. The first two branches skip writing when a higher count is already
        // stored, and three stars always writes, so this code never lowers a stored count.
        if(IsComplete && !StateNext)
        {
            if(IsComplete && rTime < topTime/3 && PlayerPrefs.GetInt(currentLevel+"d") != 2 && PlayerPrefs.GetInt(currentLevel + "d") != 3)
            {
                EarnStar("star_1");
                PlayerPrefs.SetInt(currentLevel + "d", 1);
                MarkLevelCompleted();
                StateNext = true;
            }

            if(IsComplete && rTime >= topTime/3 && rTime < topTime/3 *2 && PlayerPrefs.GetInt(currentLevel+"d") != 3)
            {
                EarnStar("star_1");
                EarnStar("star_2");
                PlayerPrefs.SetInt(currentLevel + "d", 2);
                MarkLevelCompleted();
                StateNext = true;
            }
            if(IsComplete && rTime >=  topTime/3*2)
            {
                EarnStar("star_1");
                EarnStar("star_2");
                EarnStar("star_3");
                PlayerPrefs.SetInt(currentLevel + "d", 3);
                MarkLevelCompleted();
                StateNext = true;
            }
            

        }
        }}

        /// <summary>
        /// Sets the named flag to true for the profile entry named by MadLevel.currentLevelName.
        /// </summary>
        void EarnStar(string name)
        {
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, name, true);
        }

        void MarkLevelCompleted()//level tamamlandiktan sonra
        {
            MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
            // The next level opens (4) while it is still locked (0).
            if (PlayerPrefs.GetInt((currentLevel + 1) + "d") == 0)
            {
                PlayerPrefs.SetInt((currentLevel + 1) + "d", 4);
            }
        }
    
            

}

/*
 * Drives the main menu: on start it caps the frame rate, applies the saved car colour, control
 * scheme and steering-wheel side, fills each world's progress display and resets the daily skip
 * counter. The setting methods double as button handlers: an id is saved and then applied, while
 * -1 reads the saved value instead. Control choices go into the shared RCC settings object, and
 * world, level and steering side into StaticVariables, which StartGame carries into the loaded
 * scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FGMenu : MonoBehaviour
{
	public World[] worlds;
	public GameObject[] cars;
	public int defaultCarColorId;
	public Material[] materialColors;
	public int bodyMaterialIndex, doorMaterialIndex;
	public bool isHaveRightDoor;
	public Slider sliderSensitivity;
	public Text textSliderSensitivityRate;
	public Image imageSteer, imageButton, imageSensor, imageSteerLeft, imageSteerRight;
	public GameObject panelOptions;
	public GameObject panelMain;
	public GameObject panelLoading;
	public Color colorGreen, colorGrey;

	// Cache the prefabs' RCC Settings script for fast reference.
	RCC_Settings RCCSettingsInstance;
	RCC_Settings RCCSettings
	{
		get
		{
			if (RCCSettingsInstance == null)
				RCCSettingsInstance = RCC_Settings.Instance;

			return RCCSettingsInstance;
		}
	}
	// Use this for initialization
	void Start()
	{
		// The target frame rate is only honoured with vSync off, so vSync is cleared first.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		Init();

		LoadSkip();
	}

	void Init()
	{
		AudioListener.volume = 1;

		CarColorSettings(-1);
		CarControlSettings(-1);
		SteerPositionSettings(-1);
		LoadWorlds();
	}

	public void StartGame(int worldId)
	{
		panelMain.SetActive(false);
		panelLoading.SetActive(true);
		StaticVariables.currentWorld = worldId;
		StaticVariables.currentLevel = PlayerPrefs.GetInt("currentLevel" + worldId, 0);

		// Scenes follow the menu in world order, so world 0 loads scene 1 and world 2 loads scene
		// 3.
		SceneManager.LoadScene(1+worldId);
	}
	private void LoadWorlds()
	{
		// The index counts every world, locked or not, so it matches the array position used in
		// the PlayerPrefs key.
		int wId = 0;
		foreach(World w in worlds){
			if(w.active){
				int currentLevel = PlayerPrefs.GetInt("currentLevel" + wId, 0);
				// Shows the level being played, one past the saved index: a saved 4 in a 30-level
				// world gives "LEVEL 5/30" and about 0.17 on the slider.
				w.progressSlider.value = (float)(currentLevel + 1) / w.levelCount;
				w.levelText.text = "LEVEL " + (currentLevel + 1) + "/" + w.levelCount;
			}else{
				w.lockedIcon.SetActive(true);
				w.levelText.text = "COMPLETE 30 LEVEL";
			}
			wId += 1;
		}
	}
	private void LoadSkip()
	{
		// Only the day of the month is compared, so any change in that number resets the count, as
		// does the first run, where 0 is read.
		if (PlayerPrefs.GetInt("day") != DateTime.Today.Day) {
			PlayerPrefs.SetInt("skipCount", 0);
			PlayerPrefs.SetInt("day", DateTime.Today.Day);
		}
	}

	public void CarColorSettings(int colorId = -1)
	{
		// On the first run the default colour is saved once, guarded by the SetDefaultColor flag.
		if (PlayerPrefs.GetInt("SetDefaultColor", 0) == 0)
		{
			PlayerPrefs.SetInt("CarColorSelected", defaultCarColorId);
			PlayerPrefs.SetInt("SetDefaultColor", 1);
		}

		// Read before any new choice is saved, so it names the swatch to shrink further down.
		int colorSelected = PlayerPrefs.GetInt("CarColorSelected", defaultCarColorId);
		
		if(colorId == -1){
			colorId = PlayerPrefs.GetInt("CarColorSelected", defaultCarColorId);
		}else{
			PlayerPrefs.SetInt("CarColorSelected", colorId);
		}

		GameObject body = GameObject.Find("body");
		// Renderer.materials returns a copy of the array, so the slots are copied out, one is
		// replaced and the whole array is assigned back.
		Material[] allBodyMaterials = new Material[body.GetComponent<Renderer>().materials.Length];
		for (int i = 0; i < body.GetComponent<Renderer>().materials.Length; i++) {
			allBodyMaterials[i] = body.GetComponent<Renderer>().materials[i];
        }
		allBodyMaterials[bodyMaterialIndex] = materialColors[colorId];
        body.GetComponent<Renderer>().materials = allBodyMaterials;

		GameObject doorLeft = GameObject.Find("doorLeft");
		Material[] allMaterialsLeft = new Material[doorLeft.GetComponent<Renderer>().materials.Length];
	    for (int j = 0; j < doorLeft.GetComponent<Renderer>().materials.Length; j++) {
    	    allMaterialsLeft[j] = doorLeft.GetComponent<Renderer>().materials[j];
        }
        allMaterialsLeft[doorMaterialIndex] = materialColors[colorId];
        doorLeft.GetComponent<Renderer>().materials = allMaterialsLeft;
        if(isHaveRightDoor){
	        GameObject doorRight = GameObject.Find("doorRight");
	        Material[] allMaterials = new Material[doorRight.GetComponent<Renderer>().materials.Length];
	        for (int k = 0; k < doorRight.GetComponent<Renderer>().materials.Length; k++) {
	            allMaterials[k] = doorRight.GetComponent<Renderer>().materials[k];
	        }
	        allMaterials[doorMaterialIndex] = materialColors[colorId];
	        doorRight.GetComponent<Renderer>().materials = allMaterials;
        }
        FGEngine.bodyMaterialIndex = bodyMaterialIndex;
        FGEngine.doorMaterialIndex = doorMaterialIndex;
        FGEngine.isHaveRightDoor = isHaveRightDoor;

		// The old swatch shrinks to 40 and the chosen one grows to 66; with colorId -1 both
		// lookups find the same swatch, so it ends at 66.
		GameObject.Find("ImageC"+colorSelected).GetComponent<RectTransform>().sizeDelta = new Vector2(40f,40f);
		GameObject.Find("ImageC"+colorId).GetComponent<RectTransform>().sizeDelta = new Vector2(66f,66f);
	}

	public void ChangeGyroSensitivity()
	{
		RCCSettings.gyroSensitivity = sliderSensitivity.value;
		// The ".0" format keeps one decimal and drops a leading zero: 2 shows as "2.0" and 0.5 as
		// ".5".
		textSliderSensitivityRate.text = sliderSensitivity.value.ToString(".0");
	}

	void ChangeControl(int index)
	{
		// 0 steers by accelerometer, 2 by the on-screen wheel and 1 by neither; any other index
		// leaves both flags as they were.
		switch (index)
		{
			case 0:
				RCCSettings.useAccelerometerForSteering = true;
				RCCSettings.useSteeringWheelForSteering = false;
				break;
			case 1:
				RCCSettings.useAccelerometerForSteering = false;
				RCCSettings.useSteeringWheelForSteering = false;
				break;
			case 2:
				RCCSettings.useAccelerometerForSteering = false;
				RCCSettings.useSteeringWheelForSteering = true;
				break;
		}
	}

	public void SteerPositionSettings(int steerPosition = -1)
	{
		if(steerPosition == -1){
			StaticVariables.steerPosition = PlayerPrefs.GetInt("steerPosition", 0);
		}else{
			PlayerPrefs.SetInt("steerPosition", steerPosition);
			StaticVariables.steerPosition = steerPosition;
		}

		// Only positions 0 and 1 light an icon; any other value leaves both grey.
		imageSteerLeft.color = colorGrey;
		imageSteerRight.color = colorGrey;

		if(StaticVariables.steerPosition == 0){
			imageSteerLeft.color = colorGreen;
		}
		if(StaticVariables.steerPosition == 1){
			imageSteerRight.color = colorGreen;
		}
	}

	public void CarControlSettings(int controlId = -1)
	{
		RCCSettings.behaviorType = RCC_Settings.BehaviorType.Custom;

		int currentCtrl = 2;
		if (controlId == -1)
		{
			currentCtrl = PlayerPrefs.GetInt("Control", 2);
		}
		else
		{
			currentCtrl = controlId;
			PlayerPrefs.SetInt("Control", controlId);
		}

		imageSensor.color = colorGrey;
		imageButton.color = colorGrey;
		imageSteer.color = colorGrey;

		if(currentCtrl == 0){
			imageSensor.color = colorGreen;
		}
		if(currentCtrl == 1){
			imageButton.color = colorGreen;
		}
		if(currentCtrl == 2){
			imageSteer.color = colorGreen;
		}

		ChangeControl(currentCtrl);
	}

	public void OpenClosePanelOptions()
	{
		if(panelOptions.activeInHierarchy){
			panelOptions.SetActive(false);
			panelMain.SetActive(true);
		}else{
			panelOptions.SetActive(true);
			panelMain.SetActive(false);
		}
	}

	public void ButtonOtherGame(string otherGameUrl)
	{
		Application.OpenURL(otherGameUrl);
	}
}

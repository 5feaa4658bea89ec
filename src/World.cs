using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One world of the car menu: whether it is open, its level count and the UI that shows its
/// progress or its lock.
/// </summary>
[System.Serializable]
public class World {

	public bool active;
	public int levelCount;
	public Slider progressSlider;
	public Text levelText;
	public GameObject lockedIcon;
}

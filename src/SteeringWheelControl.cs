using UnityEngine;

/// <summary>
/// On-screen steering wheel at the bottom left. CarControl reads wheelAngle and wheelSizeCon.
/// </summary>
public class SteeringWheelControl : MonoBehaviour {

	public Texture2D wheelTexture;
	// The wheel's size on the Menu.scrWidth by Menu.scrHeight reference screen.
	public float wheelSize = 150f;

	// These are static so CarControl can read them.
	public static float wheelAngle = 0f;
	public static float wheelSizeCon = 150f;
	Rect wheelPosition;

	void Start () {
		// Statics outlive a scene load, so this scales from the reference size, not the last value.
		wheelSizeCon = wheelSize * Screen.height / Menu.scrHeight;
		wheelPosition = new Rect(10, Screen.height - wheelSizeCon - 10, wheelSizeCon, wheelSizeCon);
	}

	void Update () {
		// With no finger on the wheel, it is back at 0.
		wheelAngle = 0;
		foreach (Touch t in Input.touches)
		{
			if ((t.position.x > 10) && (t.position.x < wheelSizeCon + 10) &&
			    (t.position.y > 10) && (t.position.y < wheelSizeCon + 10) &&
			    (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved))
			{
				// The finger's offset from the centre over half the width gives up to ±360. Right of
				// centre turns right, so the angle is negative there.
				wheelAngle = -(t.position.x - (10 + wheelSizeCon / 2)) / (wheelSizeCon / 2) * 360;
			}
		}
	}

	void OnGUI () {
		// GUI angles turn clockwise, and a positive wheelAngle turns left.
		GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = Matrix4x4.identity;
	}
}

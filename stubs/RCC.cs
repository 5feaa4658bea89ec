// Stand-in for the car physics package: its settings asset and its car controller, with only the
// members that FGMenu and FGPlayerCar use. A car physics controller is not rebuilt.
using UnityEngine;

public class RCC_Settings
{
    public enum BehaviorType { Custom }

    public static readonly RCC_Settings Instance = new RCC_Settings();

    public float gyroSensitivity;
    public bool useAccelerometerForSteering, useSteeringWheelForSteering;
    public BehaviorType behaviorType;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    // Set by its owner.
    public float brakeInput;

    public float speed => GetComponent<Rigidbody>().velocity.magnitude;
}

/// <summary>
/// Values that outlive a scene load: the chosen world and level, the steering side, and how the
/// last run ended.
/// </summary>
public class StaticVariables {

	public static int currentWorld, currentLevel, steerPosition;
	public static bool crashed, parked;
}

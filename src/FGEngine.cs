/// <summary>
/// The car's material slot layout, set by FGMenu. Static, so it outlives the menu scene.
/// </summary>
public class FGEngine {

	public static int bodyMaterialIndex, doorMaterialIndex;
	public static bool isHaveRightDoor;
}

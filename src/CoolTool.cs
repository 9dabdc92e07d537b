/// <summary>
/// Build switches. The cheat panel is allowed in this build; it stays hidden until unlocked by taps.
/// </summary>
public static class CoolTool
{
	public static bool cheats = true;
}

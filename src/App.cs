/// <summary>
/// Static quality switch; LevelFog starts true and is shared by every level.
/// </summary>
public static class App {

	public static class Quality {
		public static bool LevelFog = true;
	}
}

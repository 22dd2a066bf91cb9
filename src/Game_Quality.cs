/// <summary>
/// Draw-quality state: stop is set once the user picks a draw quality, so nothing changes it on
/// its own after that.
/// </summary>
public static class Game_Quality
{
	public static bool stop = false;
}

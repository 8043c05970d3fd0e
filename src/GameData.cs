/// <summary>
/// Holds the volume that MySoundManager applies whenever a sound starts.
/// </summary>
public static class GameData
{
    public static float soundValue = 1f;     //音量
}

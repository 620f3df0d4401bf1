/// <summary>
/// Registers every scene and prefab the scripts load; each part of the game adds its own.
/// </summary>
public static partial class scenes
{
    public static void register_all()
    {
        register_home();
        register_shop();
        register_race();
    }
}

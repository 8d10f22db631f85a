/*
 * Names the two installed parts whose versions are tracked separately.
 */
namespace Launcher.Scripts
{
    public enum GameType
    {
        Launcher,
        Game
    }
}

/// <summary>
/// The game's shared state: the game state, the trailer flag, the parking scene names, the current
/// level and the chosen car.
/// </summary>
public class AppManager
{
    public enum GameState
    {
        PLAYING,
        PAUSED,
        CRASHED,
        COMPLETED
    }

    public static GameState GState;
    public static bool IS_Trailer_Playing = false;

    public static string Cars_Value = "Cars";
    public static string Plaza_Value = "Plaza";

    // Set by the levels menu, which is not part of this project.
    public static int CurrentLevel = 1;

    // Set by the car-selection screen when a car is played.
    public static int SelectedCarIdx = 0;

    // In left-to-right order of the car-selection scene; also the cars' tags.
    public static string[] CarNames = { "Eagle Eye", "German Shepherd", "Leopoard", "Lioness", "Monkey", "Ostrich", "Police Chaser", "Snow Leopoard", "Tiger" };

    public static int getCurrentLevel()
    {
        return CurrentLevel;
    }

    public static string getCarName(int idx)
    {
        return CarNames[idx];
    }

    public static string getCarTag()
    {
        return CarNames[SelectedCarIdx];
    }
}

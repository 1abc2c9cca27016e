using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

// Plays the host's part in tests: loads a scene, clicks, and listens to what the stand-in prints.
static class Host
{
    static StringWriter output;

    public static void Load(string scene)
    {
        output = new StringWriter();
        Console.SetOut(output);
        AppManager.GState = AppManager.GameState.PLAYING;
        AppManager.IS_Trailer_Playing = false;
        MainMenu.IsSoundOn = true;
        Application.LoadLevel(scene);
    }

    // A parking level as the host builds it: the chosen car, tagged with getCarTag(), at the point.
    public static GameObject Level(string scene, Vector3 carPosition)
    {
        Load(scene);
        GameObject car = new GameObject("car") { tag = AppManager.getCarTag() };
        car.transform.position = carPosition;
        return car;
    }

    // How many printed lines so far contain the text.
    public static int Printed(string text)
    {
        return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
    }

    // Clicks at a point given as fractions of the screen, then runs that frame and the next, which
    // shows the result.
    public static void Click(float x, float y)
    {
        GUI.Click(x * Screen.width, y * Screen.height);
        Application.RunFrames(2);
    }
}

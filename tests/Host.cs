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
        Application.LoadLevel(scene);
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

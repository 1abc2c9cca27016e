using UnityEngine;

/// <summary>
/// The main menu; only its sound setting is part of this project.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public static bool IsSoundOn = true;
}

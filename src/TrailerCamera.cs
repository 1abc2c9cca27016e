/*
 * After a crash or completion, moves the camera once to a point ahead of and above the player car,
 * then drifts it sideways every frame while keeping it aimed at the car. OnGUI shows a dialog with
 * the state name and two buttons, one to reload the scene and one to go to the levels menu. The
 * target car is found lazily by the tag from AppManager, and IsCameraReset makes the jump happen
 * only once per scene.
 */
using UnityEngine;

public class TrailerCamera : MonoBehaviour
{
    Transform target;

    public GUIStyle LabelStyle;
    public GUIStyle RestartButtonStyle;
    public GUIStyle LevelsButtonStyle;
    public Texture2D LevelDialogTexture;

    Rect TitleRect;

    bool IsCameraReset;

    int h;
    int w;

    // Use this for initialization
    void Start()
    {
        h = Screen.height;
        w = Screen.width;

        IsCameraReset = false;

        // Fonts and textures are loaded from Resources by name, and the results replace whatever
        // was assigned in the inspector.
        LabelStyle.font = (Font)Resources.Load("28 Days Later_0");
        LabelStyle.fontStyle = FontStyle.Bold;
        LabelStyle.normal.textColor = Color.yellow;
        LabelStyle.fontSize = 50;

        LevelDialogTexture = (Texture2D)Resources.Load("frame_new");

        RestartButtonStyle.normal.background = (Texture2D)Resources.Load("restart-btn-off");
        RestartButtonStyle.hover.background = (Texture2D)Resources.Load("restart-btn-on");
        RestartButtonStyle.active.background = (Texture2D)Resources.Load("restart-btn-on");

        LevelsButtonStyle.normal.background = (Texture2D)Resources.Load("main-menu-btn-off");
        LevelsButtonStyle.hover.background = (Texture2D)Resources.Load("main-menu-btn-on");
        LevelsButtonStyle.active.background = (Texture2D)Resources.Load("main-menu-btn-on");

        TitleRect = new Rect(Screen.width * 0.37f, 0, Screen.width * 0.5f, Screen.height * 0.15f);


    }

    // Update is called once per frame
    void Update()
    {
        // Finds the car on the first frame it is needed; the lookup is repeated only while target
        // is null.
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag(AppManager.getCarTag()).transform;
        }

        if (AppManager.GState == AppManager.GameState.CRASHED || AppManager.GState == AppManager.GameState.COMPLETED)
        {
            if (!IsCameraReset)
            {
                // The camera is placed 12 units ahead of the car and 12 above it; a car at the
                // origin facing +z puts the camera at (0, 12, 12).
                transform.position = target.position + target.forward * 12 + target.up * 12;

                transform.eulerAngles = new Vector3(9, target.eulerAngles.y, 0);
                IsCameraReset = true;
            }

            // Translate moves along the camera's own right axis at 2 units per second. Because
            // LookAt re-aims the camera after every step, the repeated sideways moves trace a slow
            // arc around the car.
            transform.Translate(Vector3.right * (Time.deltaTime * 2));

            transform.LookAt(target);

        }

    }

    public void OnGUI()
    {
        if (AppManager.GState == AppManager.GameState.CRASHED || AppManager.GState == AppManager.GameState.COMPLETED)
        {
            GUI.DrawTexture(new Rect(0.25f * w, 0.15f * h, 0.5f * w, 0.7f * h), LevelDialogTexture);
            // Shows the enum name itself as the title, for example "CRASHED" or "COMPLETED".
            GUI.Label(TitleRect, AppManager.GState.ToString(), LabelStyle);

            // Both buttons set the state back to playing, so the next scene does not start crashed.
            if (GUI.Button(new Rect(0.3f * w, 0.6f * h, 0.15f * w, 0.15f * h), string.Empty, RestartButtonStyle))
            {
                AppManager.GState = AppManager.GameState.PLAYING;
                // Reloading the current scene by name restarts the same level.
                Application.LoadLevel(Application.loadedLevelName);
            }

            if (GUI.Button(new Rect(0.55f * w, 0.6f * h, 0.15f * w, 0.15f * h), string.Empty, LevelsButtonStyle))
            {
                AppManager.GState = AppManager.GameState.PLAYING;
                Application.LoadLevel("LevelsMenu");
            }
        }
    }

}

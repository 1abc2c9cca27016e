// The start: plays the engine's part. It builds the scenes in code as a scene file would lay them out,
// with the real scripts as components, runs frames with the stand-in's loop, gives the input a player
// would and prints what each script does. Arguments: the parking scene and level, "Cars" and 1 if none.
using System;
using UnityEngine;

class Program
{
    /// <summary>
    /// CarSelection runs first because it sets the chosen car, which ParkingLevel reads through
    /// getCarTag for its car's tag. CurrentLevel is set before the level loads. With no arguments
    /// this plays "Cars" at level 1; a second argument that is not a number makes int.Parse throw.
    /// </summary>
    static void Main(string[] args)
    {
        CarSelection();
        AppManager.CurrentLevel = args.Length > 1 ? int.Parse(args[1]) : 1;
        ParkingLevel(args.Length > 0 ? args[0] : AppManager.Cars_Value);
    }

    static void Music()
    {
        GameObject music = new GameObject("music");
        music.AddComponent<AudioSource>();
        music.AddComponent<GamesSounds>().mClips = new[] { new AudioClip { name = "music_0" }, new AudioClip { name = "music_1" }, new AudioClip { name = "music_2" } };
    }

    static GameObject MainCamera()
    {
        GameObject camera = new GameObject("camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        return camera;
    }

    // Clicks at a point given as fractions of the screen, then runs that frame and a second more.
    static void Click(string button, float x, float y)
    {
        Console.WriteLine("-- click " + button);
        GUI.Click(x * Screen.width, y * Screen.height);
        Application.RunFrames(1);
        Show();
    }

    static void Show()
    {
        // Fifty frames of 0.02 s make one second, which gives the selection camera time to settle
        // before the label and camera position are printed.
        Application.RunFrames(50);
        // When nothing was drawn in the last frame there is no label to print, and indexing would
        // throw.
        if (GUI.drawn.Count > 0)
            Console.WriteLine("label: " + GUI.drawn[0] + ", camera at " + Camera.main.transform.position);
    }

    static void CarSelection()
    {
        Application.LoadLevel("Car-Selection");
        for (int i = 0; i < 3; i++)
        {
            // Cars are named and placed left to right, so the label shown for each matches its
            // index in CarNames. The tests check that three nexts return to the first car and a
            // prev then wraps to the last, so "Leopoard" is chosen here.
            GameObject car = new GameObject(AppManager.getCarName(i)) { tag = "ObjectOfInterest" };
            car.transform.position = new Vector3(10 * i, 0, 0);
            car.AddComponent<Renderer>().bounds = new Bounds(new Vector3(2, 1.5f, 4 + i));
        }
        MainCamera();
        GameObject selection = new GameObject("selection");
        selection.AddComponent<AudioSource>();
        selection.AddComponent<CarsSelection>();
        Music();
        Show();
        Click("next", 0.94f, 0.58f);
        Click("next", 0.94f, 0.58f);
        Click("next", 0.94f, 0.58f);
        Click("prev", 0.05f, 0.58f);
        Click("play", 0.93f, 0.9f);
        Console.WriteLine("chosen car tag: " + AppManager.getCarTag());
    }

    static void ParkingLevel(string scene)
    {
        Console.WriteLine();
        // Loading clears every object of the selection screen. The static values in AppManager
        // survive the load.
        Application.LoadLevel(scene);
        Console.WriteLine("level " + AppManager.getCurrentLevel() + ", car " + AppManager.getCarTag());
        // Scripts that find the car by tag rely on this tag matching getCarTag.
        GameObject car = new GameObject("car") { tag = AppManager.getCarTag() };
        WheelCollider[] wheels = new WheelCollider[4];
        for (int i = 0; i < 4; i++) wheels[i] = car.AddComponent<WheelCollider>();
        // The car controller's own values, kept for a car that PhysicsEngine does not name.
        float torque = 600, minRPM = 400, maxRPM = 3000, slip = 0;
        new PhysicsEngine().AdjustWCFriction(ref wheels, ref torque, ref minRPM, ref maxRPM, ref slip);
        Console.WriteLine("wheel slip " + wheels[0].forwardFriction.extremumSlip + ", torque " + torque + ", RPM " + minRPM + " to " + maxRPM);

        Music();
        GameObject gate = new GameObject("gate");
        gate.transform.position = new Vector3(0, 0, 40);
        gate.AddComponent<GateScript>().angle = 90;
        GameObject pole = new GameObject("pole");
        pole.transform.position = new Vector3(3, 0, 60);
        pole.AddComponent<PoleScript>();
        GameObject light = new GameObject("light");
        // The material is kept so the drive loop can watch the light's colour change.
        Material lamp = light.AddComponent<Renderer>().material;
        light.AddComponent<BlinkScript>();
        GameObject board = new GameObject("billboard");
        Material picture = board.AddComponent<Renderer>().material;
        board.AddComponent<CarBoard>().Cars = new[] { new Texture2D { name = "picture_1" }, new Texture2D { name = "picture_2" }, new Texture2D { name = "picture_3" }, new Texture2D { name = "picture_4" } };
        GameObject camera = MainCamera();
        camera.AddComponent<TrailerCamera>();

        // Drives the car at 10 units a second through the gate and past the pole.
        Color colour = default;
        Texture shown = null;
        // 500 frames of 0.2 units take the car from z 0 to z 100 over ten seconds.
        for (int frame = 1; frame <= 500; frame++)
        {
            // The car moves before the frame runs, so the scripts see its new position in that
            // frame.
            car.transform.position = car.transform.position + new Vector3(0, 0, 0.2f);
            Application.RunFrames(1);
            // The assignment inside the message records the new colour, so each change prints
            // once. The first white prints because default starts at all zeros.
            if (lamp.color != colour) Console.WriteLine("light turns " + (colour = lamp.color));
            if (picture.mainTexture != shown) Console.WriteLine("billboard shows " + (shown = picture.mainTexture).name);
            // This prints once a second, every 10 units of travel.
            if (frame % 50 == 0)
                Console.WriteLine("car at z " + car.transform.position.z.ToString("0") + ": gate at " + gate.transform.eulerAngles.y.ToString("0") + " degrees, pole at " + pole.transform.eulerAngles.x.ToString("0"));
        }

        Console.WriteLine("-- the car crashes");
        AppManager.GState = AppManager.GameState.CRASHED;
        for (int i = 0; i < 4; i++)
        {
            // Each pass runs one second of the trailer camera. The tests expect it to stay about
            // 17 units from the car and to face it, so the two printed directions should match.
            Application.RunFrames(50);
            Vector3 toCar = car.transform.position - camera.transform.position;
            Console.WriteLine("camera at " + camera.transform.position + ", " + toCar.magnitude.ToString("0.0") + " from the car, forward " + camera.transform.forward + " toward it " + toCar * (1 / toCar.magnitude));
        }
        Console.WriteLine("dialog: " + string.Join(", ", GUI.drawn));
        // The restart button sits at (448, 468). The tests show it sets PLAYING and loads the
        // level again, which clears this scene.
        Click("restart", 0.35f, 0.65f);
        Console.WriteLine("game state " + AppManager.GState);
    }
}

using UnityEngine;
using Xunit;

public class LevelScriptsTests
{
    static AudioSource Sounds(string scene)
    {
        Host.Level(scene, new Vector3(0, 0, 0));
        GameObject music = new GameObject("music");
        AudioSource audio = music.AddComponent<AudioSource>();
        audio.clip = new AudioClip { name = "kept" };
        music.AddComponent<GamesSounds>().mClips = new[] { new AudioClip { name = "0" }, new AudioClip { name = "1" }, new AudioClip { name = "2" } };
        Application.RunFrames(1);
        return audio;
    }

    [Theory]
    [InlineData("MainMenu", "2")]
    [InlineData("Car-Selection", "0")]
    [InlineData("Cars", "012")]
    [InlineData("LevelsMenu", "kept")]
    public void MusicFollowsTheScene(string scene, string clips)
    {
        AudioSource audio = Sounds(scene);
        // The string overload of Assert.Contains checks for a substring, so "012" accepts any of
        // the three clips and "kept" means the clip was left as set.
        Assert.Contains(audio.clip.name, clips);
        Assert.True(audio.isPlaying && audio.loop);
    }

    [Fact]
    public void MusicIsMutedWhenSoundIsOffATrailerPlaysOrPaused()
    {
        AudioSource audio = Sounds("Cars");
        Assert.False(audio.mute);
        MainMenu.IsSoundOn = false;
        Application.RunFrames(1);
        Assert.True(audio.mute);
        MainMenu.IsSoundOn = true;
        AppManager.IS_Trailer_Playing = true;
        Application.RunFrames(1);
        Assert.True(audio.mute);
        AppManager.IS_Trailer_Playing = false;
        AppManager.GState = AppManager.GameState.PAUSED;
        Application.RunFrames(1);
        // Pausing mutes the music but keeps it playing.
        Assert.True(audio.mute && audio.isPlaying);
        AppManager.GState = AppManager.GameState.PLAYING;
        Application.RunFrames(1);
        Assert.False(audio.mute);
    }

    [Theory]
    [InlineData("Cars", AppManager.GameState.CRASHED, "crash_sound", "cheering_sound", 1)]
    [InlineData("Plaza", AppManager.GameState.COMPLETED, "cheering_sound", "crash_sound", 1)]
    [InlineData("ParkingMode", AppManager.GameState.CRASHED, "crash_sound", "cheering_sound", 0)]
    public void CrashOrCheerPlaysOnceOnParkingLevels(string scene, AppManager.GameState state, string sound, string other, int times)
    {
        AudioSource audio = Sounds(scene);
        AppManager.GState = state;
        // Switching to the other state after three frames checks that the first sound plays only
        // once and the second never follows.
        Application.RunFrames(3);
        AppManager.GState = state == AppManager.GameState.CRASHED ? AppManager.GameState.COMPLETED : AppManager.GameState.CRASHED;
        Application.RunFrames(3);
        Assert.Equal(times, Host.Printed("plays " + sound));
        Assert.Equal(0, Host.Printed("plays " + other));
        // On Cars and Plaza the music stops when the sound plays; on ParkingMode nothing plays and
        // the music goes on.
        Assert.Equal(times == 0, audio.isPlaying);
    }

    [Fact]
    public void GateSwingsOpenNearTheCarAndBackWhenFar()
    {
        GameObject car = Host.Level("Cars", new Vector3(0, 0, 100));
        GameObject gate = new GameObject("gate");
        gate.transform.eulerAngles = new Vector3(0, 10, 0);
        gate.AddComponent<GateScript>().angle = 90;
        Application.RunFrames(10);
        // With the car 100 units away, the gate keeps its starting 10 degrees.
        Assert.InRange(gate.transform.eulerAngles.y, 10, 10.01f);
        // At 14 units the gate opens to about 90 within 200 frames (4 s); at 16 units it swings
        // back to its starting 10.
        car.transform.position = new Vector3(0, 0, 14);
        Application.RunFrames(200);
        Assert.InRange(gate.transform.eulerAngles.y, 85, 90);
        car.transform.position = new Vector3(0, 0, 16);
        Application.RunFrames(300);
        Assert.InRange(gate.transform.eulerAngles.y, 10, 11);
    }

    [Fact]
    public void GateWithANegativeAngleSwingsTheShortWayAndStays()
    {
        Host.Level("Cars", new Vector3(0, 0, 0));
        GameObject gate = new GameObject("gate");
        gate.AddComponent<GateScript>().angle = -90;
        Application.RunFrames(200);
        // Euler angles read back in [0, 360), so -90 shows as 270. Staying between 270 and 272
        // shows the gate passed below 360 rather than up through 180.
        Assert.InRange(gate.transform.eulerAngles.y, 270, 272);
        Application.RunFrames(200);
        Assert.InRange(gate.transform.eulerAngles.y, 270, 270.1f);
    }

    [Theory]
    [InlineData("ParkingMode", 0)]
    [InlineData("Cars", 0)]
    [InlineData("Cars", -5)]
    public void PoleTipsNearTheCarAndBackWhenFar(string scene, int tilt)
    {
        GameObject car = Host.Level(scene, new Vector3(0, 0, 9));
        GameObject pole = new GameObject("pole");
        // A tilt of -5 reads back as 355, so (355 + 5) % 360 gives 0 for the final check.
        pole.transform.eulerAngles = new Vector3(tilt, 0, 0);
        PoleScript script = pole.AddComponent<PoleScript>();
        // In ParkingMode only the Player field can find the car.
        if (scene == "ParkingMode")
        {
            car.tag = "Untagged";
            script.Player = car;
        }
        // With the car 9 units away the pole tips to nearly 90; at 11 units it returns to its
        // tilt.
        Application.RunFrames(200);
        Assert.InRange(pole.transform.eulerAngles.x, 85, 90);
        car.transform.position = new Vector3(0, 0, 11);
        Application.RunFrames(300);
        Assert.InRange((pole.transform.eulerAngles.x - tilt) % 360, 0, 1);
    }

    [Fact]
    public void LightBlinksByFrameCount()
    {
        Host.Load("Cars");
        GameObject light = new GameObject("light");
        Renderer renderer = light.AddComponent<Renderer>();
        light.AddComponent<BlinkScript>();
        // Each span's first and last frame, then the frame that starts over, then white again.
        (int, Color)[] spans = { (1, Color.white), (49, Color.white), (1, Color.yellow), (49, Color.yellow), (1, Color.green), (99, Color.green), (1, Color.red), (49, Color.red), (1, Color.red), (1, Color.white) };
        foreach ((int frames, Color color) in spans)
        {
            Application.RunFrames(frames);
            Assert.Equal(color, renderer.material.color);
        }
    }

    [Fact]
    public void BillboardShowsACarAndChangesItAfterItsTimer()
    {
        Host.Load("Cars");
        GameObject board = new GameObject("board");
        Renderer renderer = board.AddComponent<Renderer>();
        // Four distinct textures, so Contains compares by reference against exactly these.
        Texture2D[] cars = { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
        board.AddComponent<CarBoard>().Cars = cars;
        Application.RunFrames(1);
        Assert.Contains(renderer.material.mainTexture, cars);
        // Clearing the texture shows when the script sets one again.
        renderer.material.mainTexture = null;
        // The first timer runs 4 to 9 seconds.
        Application.RunFrames(195);
        Assert.Null(renderer.material.mainTexture);
        Application.RunFrames(300);
        Assert.Contains(renderer.material.mainTexture, cars);
    }

    [Fact]
    public void TrailerCameraCirclesTheCrashedCarAndRestarts()
    {
        GameObject car = Host.Level("Cars", new Vector3(5, 0, 5));
        GameObject camera = new GameObject("camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 2, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<TrailerCamera>();
        Application.RunFrames(5);
        Assert.Equal(new Vector3(0, 2, -10), camera.transform.position);
        // Before a crash the camera is left where it was and nothing is drawn.
        Assert.Empty(GUI.drawn);

        AppManager.GState = AppManager.GameState.CRASHED;
        Application.RunFrames(1);
        // One frame after the crash the camera sits 12 up and 12 behind the car at (5, 0, 5),
        // which is √288 ≈ 16.97 away.
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(5, 12, 17)) < 0.1f);
        Application.RunFrames(100);
        Vector3 toCar = car.transform.position - camera.transform.position;
        // After two more seconds it has moved off that point but keeps the same distance and looks
        // straight at the car.
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(5, 12, 17)) > 3);
        Assert.InRange(toCar.magnitude, 16.9f, 17.1f);
        Assert.True(Vector3.Distance(camera.transform.forward, toCar * (1 / toCar.magnitude)) < 0.001f);
        Assert.Equal(new[] { "frame_new", "CRASHED" }, GUI.drawn);

        // The restart click at (448, 468) sets PLAYING and reloads Cars, and the reload clears the
        // scene, so no main camera is left.
        Host.Click(0.35f, 0.65f);
        Assert.Equal(AppManager.GameState.PLAYING, AppManager.GState);
        Assert.Equal(2, Host.Printed("loads level Cars"));
        Assert.Null(Camera.main);
    }
}

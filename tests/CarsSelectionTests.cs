using UnityEngine;
using Xunit;

public class CarsSelectionTests
{
    static GameObject[] BuildScreen()
    {
        Host.Load("Car-Selection");
        GameObject[] cars = new GameObject[3];
        // Creation order differs from screen order, so car1 at x -10 is the first car shown and
        // car0 at 10 the last.
        float[] xs = { 10, -10, 0 };
        for (int i = 0; i < 3; i++)
        {
            cars[i] = new GameObject("car" + i) { tag = "ObjectOfInterest" };
            cars[i].transform.position = new Vector3(xs[i], 0, 0);
            cars[i].AddComponent<Renderer>().bounds = new Bounds(new Vector3(3, 4, i - 1));
        }
        new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject screen = new GameObject("selection");
        screen.AddComponent<AudioSource>();
        screen.AddComponent<CarsSelection>();
        Application.RunFrames(1);
        return cars;
    }

    [Fact]
    public void PicksACarAndHandsItToTheLevels()
    {
        GameObject[] cars = BuildScreen();
        // Leftmost first: car1 at x -10, whose bounds 3x4x0 put the camera 5 behind it.
        Assert.Equal("Eagle Eye", GUI.drawn[0]);
        Application.RunFrames(100);
        // Only the shown car turns; the others stay at identity.
        Assert.NotEqual(Quaternion.identity, cars[1].transform.rotation);
        Assert.Equal(Quaternion.identity, cars[0].transform.rotation);
        Assert.True(Vector3.Distance(Camera.main.transform.position, new Vector3(-10, 1, -5)) < 0.01f);

        // A prev from the first car wraps to the third, "Leopoard", and the car that was shown
        // goes back to identity.
        Host.Click(0.05f, 0.58f);
        Assert.Equal("Leopoard", GUI.drawn[0]);
        Assert.Equal(Quaternion.identity, cars[1].transform.rotation);
        Host.Click(0.94f, 0.58f);
        Assert.Equal("Eagle Eye", GUI.drawn[0]);
        Host.Click(0.94f, 0.58f);
        Assert.Equal("German Shepherd", GUI.drawn[0]);
        Assert.NotEqual(Quaternion.identity, cars[2].transform.rotation);

        Host.Click(0.93f, 0.9f);
        Assert.Equal("LevelsMenu", Application.loadedLevelName);
        Assert.Equal("German Shepherd", AppManager.getCarTag());
        // Printed counts only since the last Load, so these totals cover this first pass alone.
        Assert.Equal(1, Host.Printed("[ads]"));
        Assert.Equal(4, Host.Printed("plays menu_click"));

        BuildScreen();
        Host.Click(0.93f, 0.9f);
        Assert.Equal("Eagle Eye", AppManager.getCarTag());
        Assert.Equal(0, Host.Printed("[ads]"));

        BuildScreen();
        Input.Press(KeyCode.Escape);
        Application.RunFrames(1);
        Assert.Equal("ParkingModes", Application.loadedLevelName);
        // Escape leaves for ParkingModes, and its single click sound is the only one printed since
        // this BuildScreen.
        Assert.Equal(1, Host.Printed("plays menu_click"));
    }
}

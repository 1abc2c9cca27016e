/*
 * Tests that PhysicsEngine.AdjustWCFriction takes wheel slip from the loaded scene and current
 * level, and torque and RPM limits from the selected car. Every case goes through Adjust, which
 * sets the shared AppManager state, adds four wheels to a new object and checks that each wheel
 * got the slip the method returns.
 */
using UnityEngine;
using Xunit;

// The stand-in engine holds one global scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PhysicsEngineTests
{
    // Runs AdjustWCFriction as the car controller would, on four wheels of a car in the given level.
    static float Adjust(string scene, int level, int car, ref float torque, ref float minRPM, ref float maxRPM)
    {
        Application.LoadLevel(scene);
        AppManager.CurrentLevel = level;
        AppManager.SelectedCarIdx = car;
        GameObject go = new GameObject("car");
        WheelCollider[] wheels = new WheelCollider[4];
        for (int i = 0; i < 4; i++) wheels[i] = go.AddComponent<WheelCollider>();
        // The call overwrites -1, and the loop below compares each wheel's forward extremumSlip
        // against the result.
        float slider = -1;
        new PhysicsEngine().AdjustWCFriction(ref wheels, ref torque, ref minRPM, ref maxRPM, ref slider);
        foreach (WheelCollider wheel in wheels) Assert.Equal(slider, wheel.forwardFriction.extremumSlip);
        return slider;
    }

    [Theory]
    [InlineData("Plaza", 1, 1f)]
    [InlineData("Cars", 14, 1f)]
    [InlineData("Cars", 12, 0.4f)]
    [InlineData("Cars", 13, 0.4f)]
    public void WheelSlipFollowsSceneAndLevel(string scene, int level, float slip)
    {
        float torque = 0, minRPM = 0, maxRPM = 0;
        // Car 0 only fills the call. Levels 12 and 13 in "Cars" expect 0.4, while level 14 or
        // "Plaza" expect 1.
        Assert.Equal(slip, Adjust(scene, level, 0, ref torque, ref minRPM, ref maxRPM));
    }

    [Theory]
    [InlineData(0, 800, 500, 4000)]
    [InlineData(1, 1200, 300, 2500)]
    [InlineData(2, 1500, 200, 4000)]
    [InlineData(4, 800, 300, 5000)]
    public void EngineLimitsFollowChosenCar(int car, float torque, float minRPM, float maxRPM)
    {
        float t = 0, min = 0, max = 0;
        Adjust("Cars", 1, car, ref t, ref min, ref max);
        Assert.Equal((torque, minRPM, maxRPM), (t, min, max));
    }

    [Fact]
    public void TagThatNoBranchNamesKeepsCallersLimits()
    {
        float torque = 1, minRPM = 2, maxRPM = 3;
        // CarNames is static and shared, so the finally block restores entry 8 even if Adjust
        // throws, and later tests see their usual names.
        AppManager.CarNames[8] = "Truck";
        try
        {
            Adjust("Cars", 1, 8, ref torque, ref minRPM, ref maxRPM);
        }
        finally
        {
            AppManager.CarNames[8] = "Tiger";
        }
        // The limits stay at the caller's 1, 2 and 3, so an unmatched name leaves them unchanged.
        Assert.Equal((1f, 2f, 3f), (torque, minRPM, maxRPM));
    }
}

/*
 * Sets the forward friction extremumSlip on every wheel collider according to the loaded scene and
 * level, then sets engine torque and RPM limits according to the selected car's tag. All outputs
 * go back through ref parameters, including the chosen slip value in sSliderValue, so the caller's
 * fields are updated in place. If the car tag matches no branch, the three engine values keep
 * whatever the caller passed in.
 */
using System;
using UnityEngine;

public class PhysicsEngine
{
    /// <summary>
    /// WheelFrictionCurve is a struct, so each wheel's curve is copied, edited and assigned back;
    /// changing a field on wh.forwardFriction directly would not affect the collider.
    /// </summary>
    WheelFrictionCurve frictionCurve;

    public void AdjustWCFriction(ref WheelCollider[] WC, ref float EngineTorque, ref float MinEngineRPM, ref float MaxEngineRPM, ref float sSliderValue)
    {

        try
        {

            // Only Plaza, and Cars levels above 13, get a slip of 1. Cars level 13 matches neither
            // Cars branch and falls through to the final else, which gives 0.4 like the
            // level-below-13 case.
            if (Application.loadedLevelName.Equals(AppManager.Plaza_Value))
            {
                sSliderValue = 1;
                foreach (WheelCollider wh in WC)
                {
                    frictionCurve = wh.forwardFriction;
                    frictionCurve.extremumSlip = sSliderValue;
                    wh.forwardFriction = frictionCurve;
                }
            }
            else if (Application.loadedLevelName.Equals(AppManager.Cars_Value) && AppManager.getCurrentLevel() > 13)
            {
                sSliderValue = 1;
                foreach (WheelCollider wh in WC)
                {
                    frictionCurve = wh.forwardFriction;
                    frictionCurve.extremumSlip = sSliderValue;
                    wh.forwardFriction = frictionCurve;
                }
            }
            else if (Application.loadedLevelName.Equals(AppManager.Cars_Value) && AppManager.getCurrentLevel() < 13)
            {
                sSliderValue = 0.4f;
                foreach (WheelCollider wh in WC)
                {
                    frictionCurve = wh.forwardFriction;
                    frictionCurve.extremumSlip = sSliderValue;
                    wh.forwardFriction = frictionCurve;
                }
            }
            else
            {
                sSliderValue = 0.4f;
                foreach (WheelCollider wh in WC)
                {
                    frictionCurve = wh.forwardFriction;
                    frictionCurve.extremumSlip = sSliderValue;
                    wh.forwardFriction = frictionCurve;
                }
            }

            // Tags are compared as exact strings, so the car objects' tags must match these
            // literals character for character.
            if (AppManager.getCarTag().Equals("Eagle Eye"))
            {
                EngineTorque = 800;
                MaxEngineRPM = 4000;
                MinEngineRPM = 500;
            }
            else if (AppManager.getCarTag().Equals("German Shepherd"))
            {
                EngineTorque = 1200;
                MaxEngineRPM = 2500;
                MinEngineRPM = 300;
            }
            else if (AppManager.getCarTag().Equals("Leopoard"))
            {

                EngineTorque = 1500;
                MaxEngineRPM = 4000;
                MinEngineRPM = 200;
            }
            else if (AppManager.getCarTag().Equals("Lioness"))
            {
                EngineTorque = 800;
                MaxEngineRPM = 4000;
                MinEngineRPM = 300;
            }
            else if (AppManager.getCarTag().Equals("Monkey"))
            {
                EngineTorque = 800;
                MaxEngineRPM = 5000;
                MinEngineRPM = 300;
            }
            else if (AppManager.getCarTag().Equals("Ostrich"))
            {
                EngineTorque = 800;
                MaxEngineRPM = 4000;
                MinEngineRPM = 300;
            }
            else if (AppManager.getCarTag().Equals("Police Chaser"))
            {
                EngineTorque = 800;
                MaxEngineRPM = 4000;
                MinEngineRPM = 300;
            }
            else if (AppManager.getCarTag().Equals("Snow Leopoard"))
            {
                EngineTorque = 800;
                MaxEngineRPM = 4000;
                MinEngineRPM = 300;
            }
            else if (AppManager.getCarTag().Equals("Tiger"))
            {
                EngineTorque = 800;
                MaxEngineRPM = 4000;
                MinEngineRPM = 300;
            }
        }
        catch (UnityException)
        {

        }
    }
}

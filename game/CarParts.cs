/*
 * Serializable settings and small per-frame helpers for a wheeled vehicle run by a CarController:
 * axle and wheel data, engine and gear values, a turbine whose speed follows engine rpm, fuel that
 * drains with rpm, and tail lights driven by gear and brake. The helpers read the controller's
 * engine, transmission, fuel, brake flag and axle list, and write results back into those objects.
 * TruckUpgrades reads saved upgrade levels for the selected truck and scales power, rpm limits,
 * fuel use, tank size, wheel slip and body mass in place.
 */
using UnityEngine;

[System.Serializable]
public class AxleInfo {
	public WheelInfo leftWheel;
	public WheelInfo rightWheel;
	[Tooltip ( "Does this axle steer?" )]
	public bool steering;
	[Tooltip ( "Does this axle recieve torque?" )]
	public bool motor = true;
	[Tooltip ( "Multiplies stering angle by this. Used for multi wheel steering. Negative for rear wheel steer." )]
	public float steerCoeff;
	[HideInInspector]
	public float torque;
	[HideInInspector]
	public float axleRpm;
	[HideInInspector]
	public bool axleSlip;
}

[System.Serializable]
public class WheelInfo {
	[Tooltip ( "Wheel collider corresponding to the wheel. One of the parents has to have Rigidbody for it to work!" )]
	public WheelCollider collider;
	[Tooltip ( "Visual wheel transform corresponding to the wheel" )]
	public Transform visual;
	[HideInInspector]
	public float torque;
	[HideInInspector]
	public float brakeTorque;
	[HideInInspector]
	public bool slip;
}

/* ================ */
/*      Engine      */
/* ================ */
[System.Serializable]
public class Engine {
	[Tooltip ( "Engine rpm without throttle." )]
	public float minRpm = 800;
	[Tooltip ( "Engine rpm at full throttle." )]
	public float maxRpm = 3000;
	[Tooltip ( "Power from 0 rpm up to maxRpm, in even steps." )]
	public float[] powerArray;
	[HideInInspector]
	public float currentRpm;
}

/* ================ */
/*   Transmission   */
/* ================ */
[System.Serializable]
public class Transmission {
	[Tooltip ( "Above 0 forward, below 0 reverse." )]
	public int gear = 1;
}

/* ================ */
/*      Turbine     */
/* ================ */
[System.Serializable]
public class Turbine {
	[Tooltip ( "RPM of the engine that the turbine will start spinning up at." )]
	public float startRpm;
	[Tooltip ( "Regulates speed of turbine spinning up. Try 0.2-2" )]
	public float spinupSpeedMod = 0.5f;
	[Tooltip ( "Turbine max rpm." )]
	public float maxRpm = 100000;
	[Tooltip ( "Engine power multiplier at full turbine RPM, try 0.05-1" )]
	public float powerModifier = 0.3f;
	[Tooltip ( "Sound to use." )]
	public AudioSource sound;
	public float rpm;

	//main
	public void Main ( Engine engine ) {
	
		if ( engine.currentRpm > startRpm ) {
			// The target speed maps engine rpm onto turbine rpm, so engine maxRpm gives turbine
			// maxRpm. For example, 1500 of 3000 engine rpm with a 100000 turbine maximum gives
			// 50000. The lerp step is deltaTime times spinupSpeedMod, so rpm approaches the target
			// gradually.
			rpm = Mathf.Lerp( rpm, engine.currentRpm * ( maxRpm/engine.maxRpm ), Time.deltaTime * spinupSpeedMod );
			if ( rpm > maxRpm )	rpm = maxRpm;
		}
		else {
			// At or below startRpm the turbine stops at once rather than spinning down.
			rpm = 0;
		}
	}
}

/* ===============*/
/*      Fuel      */
/* ===============*/
[System.Serializable]
public class Fuel
{
    public float MaxFuelValue = 100;
    public float FuelProzent;
    public float CurrentFuelValue;
    public float FuelUsingProRPM = 0.33f;
    public float FuelAWDMultiplicator = 1.3f;
    
    float lastConsumption;
    
    //main
    public void StartValue(Fuel fuel)
    {
        // Fills the tank passed in, not necessarily this one. FuelProzent is one percent of
        // capacity, so a 100 tank gives 1.
        fuel.FuelProzent = fuel.MaxFuelValue / 100;
        fuel.CurrentFuelValue = fuel.MaxFuelValue;
    }
    
    public void UpdateConsumption(CarController carController)
    {
        float consumption = 0;
        if (carController.awd)
        {
            // Drain per call is (rpm / 60) times (FuelUsingProRPM / 60). For example, 1800 rpm at
            // 0.33 gives 30 × 0.0055 = 0.165 units. AWD first multiplies rpm by
            // FuelAWDMultiplicator.
            consumption = (carController.engine.currentRpm * FuelAWDMultiplicator / 60) * (FuelUsingProRPM / 60);
        }else{
			consumption = (carController.engine.currentRpm / 60) * (FuelUsingProRPM / 60);
        }

        CurrentFuelValue = Mathf.Clamp(CurrentFuelValue - consumption, 0, MaxFuelValue);
        // Dividing by one percent of capacity and then by 100 gives current over maximum as a 0 to
        // 1 fraction. For example, 50 of 100 gives 0.5.
        float fillFraction = CurrentFuelValue / FuelProzent / 100;
        // The second value is the mean of this call's drain and the previous call's, which smooths
        // the reported rate.
        Controller_UI_Fuel.changeFuelStatus(fillFraction, (lastConsumption + consumption) / 2);
        lastConsumption = consumption;
    }
}

[System.Serializable]
public class Lighting {
	[Tooltip ( "Point source of light at the position of left rear tail light.[optional]" )]
	public Light rearLeft;
	[Tooltip ( "Point source of light at the position of right rear tail light.[optional]" )]
	public Light rearRight;

	//Main
	public void Main (CarController controller) {
		if ( rearLeft != null && rearRight != null ) {
			// Lights are off only when driving forward without braking. Reverse, neutral (gear 0)
			// and braking all set intensity 8.
			if (controller.transmission.gear > 0 && !controller.brake) {
				rearLeft.intensity = 0;
				rearRight.intensity = 0;
			} else {
				rearLeft.intensity = 8;
				rearRight.intensity = 8;
			}
		}
	}
}

[System.Serializable]
public class TruckUpgrades
{
    private int TruckID = 0;
    private Rigidbody RBody;

    public void Main(CarController controller)
    {
        // Upgrade levels are stored under keys built from this truck id and the part name. A
        // missing key reads as level 0, which leaves that part unchanged.
        TruckID = PlayerPrefs.GetInt("SelectedTruckID", 0);
        // Fetched before the updates run because UpdateWeight uses it. Each update multiplies the
        // current values, so calling Main again compounds the upgrades.
        RBody = controller.gameObject.GetComponent<Rigidbody>();
        UpdateEngine(controller.engine);
        UpdateTransmission(controller.transmission, controller.fuel);
        UpdateWheels(controller.axleInfos);
        UpdateFuelTank(controller.fuel);
        UpdateWeight();
    }

    private void UpdateEngine(Engine engine)
    {
        int lvl = PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Upgrade_" + TruckUpgradeParts.UpgradeParts.ENGINE, 0);
        if (lvl > 0)
        {
            // Each level adds 3 percent to every positive power entry. Level 2 turns 100 into 106.
            // Zero or negative entries stay as they are.
            float add = lvl * 3f / 100f;
            int count = 0;
            foreach (float val in engine.powerArray)
            {
                if (val > 0)
                {
                    engine.powerArray[count] = val + (val * add);
                }

                count++;
            }
        }

        // Runs even at level 0, where both factors are 0 and the rpm limits do not change. Each
        // level raises maxRpm by 2 percent and minRpm by 4 percent.
        float addMaxRPM = lvl * 2f / 100f;
        float addMinRPM = lvl * 4f / 100f;

        engine.maxRpm = engine.maxRpm + (engine.maxRpm * addMaxRPM);
        engine.minRpm = engine.minRpm + (engine.minRpm * addMinRPM);
    }

    private void UpdateTransmission(Transmission transmission, Fuel fuel)
    {
        int lvl = PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Upgrade_" + TruckUpgradeParts.UpgradeParts.TRANSMISSION, 0);
        if(lvl > 0)
        {
            float add = lvl * 1f / 100f;
            // Each level cuts both the base use rate and the AWD multiplier by 1 percent.
            fuel.FuelUsingProRPM = fuel.FuelUsingProRPM - (fuel.FuelUsingProRPM * add);
            fuel.FuelAWDMultiplicator = fuel.FuelAWDMultiplicator - (fuel.FuelAWDMultiplicator * add);
        }
    }

    private void UpdateWheels(System.Collections.Generic.List<AxleInfo> axleInfos)
    {
        int lvl = PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Upgrade_" + TruckUpgradeParts.UpgradeParts.WHEELS, 0);
        if(lvl > 0)
        {
            int count = 0;
            foreach (AxleInfo axleInfo in axleInfos)
            {
                WheelInfo leftWheel = axleInfo.leftWheel;
                WheelInfo rightWheel = axleInfo.rightWheel;

                WheelCollider leftCollider = leftWheel.collider;
                // WheelFrictionCurve is a struct, so the scaled copy has to be assigned back to
                // forwardFriction to take effect.
                WheelFrictionCurve leftFriction = leftCollider.forwardFriction;
                leftFriction.extremumSlip = leftFriction.extremumSlip * Mathf.Clamp(1f - (lvl * 1f / 100f), 0.01f, 0.5f);

                leftCollider.forwardFriction = leftFriction;
                leftWheel.collider = leftCollider;

                WheelCollider rightCollider = rightWheel.collider;
                WheelFrictionCurve rightFriction = rightCollider.forwardFriction;
                rightFriction.extremumSlip = rightFriction.extremumSlip * Mathf.Clamp(1f - (lvl * 1f / 100f), 0.01f, 0.5f);
                rightCollider.forwardFriction = rightFriction;
                rightWheel.collider = rightCollider;


                axleInfos[count].leftWheel = leftWheel;
                axleInfos[count].rightWheel = rightWheel;

                count++;
            }
        }
    }

    private void UpdateFuelTank(Fuel fuel)
    {
        int lvl = PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Upgrade_" + TruckUpgradeParts.UpgradeParts.FUELTANK, 0);
        if(lvl > 0)
        {
            float add = lvl * 5f / 100f;
            // Each level enlarges the tank by 5 percent, so level 2 turns 100 into 110.
            fuel.MaxFuelValue = fuel.MaxFuelValue + (fuel.MaxFuelValue * add);
        }
    }

    private void UpdateWeight()
    {
        int lvl = PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Upgrade_" + TruckUpgradeParts.UpgradeParts.WEIGHT, 0);
        if(lvl > 0)
        {
            float add = lvl * 5f / 100f;
            // Each level removes 5 percent of the body's mass.
            RBody.mass = RBody.mass - (RBody.mass * add);
        }
    }
}

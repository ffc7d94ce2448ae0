using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the truck by the touch controls: engine rpm and turbine, torque, steering and brakes on the
/// wheel colliders, the lights, fuel once a second, and the products on its load bed trigger.
/// </summary>
public class CarController : MonoBehaviour
{
    public List<AxleInfo> axleInfos = new List<AxleInfo>();
    public Engine engine;
    public Transmission transmission;
    public Fuel fuel;
    public Turbine turbine;
    public Lighting lighting;
    public TruckUpgrades truckUpgrades;
    [Tooltip("Steering angle of the wheels at full steering input.")]
    public float maxSteeringAngle = 30;
    [Tooltip("Brake torque on each wheel while braking.")]
    public float brakeTorque = 3000;
    public bool awd;
    public bool brake;

    private Rigidbody RB;

    void Start()
    {
        RB = GetComponent<Rigidbody>();
        // Each call of Main compounds the upgrades, so it runs once, before the tank is filled.
        truckUpgrades.Main(this);
        fuel.StartValue(fuel);
        Controller_UI_Freight.FreightCount = 0;
        InvokeRepeating("UpdateFuel", 1f, 1f);
    }

    void UpdateFuel()
    {
        fuel.UpdateConsumption(this);
    }

    void FixedUpdate()
    {
        float throttle = Controller_UI_INPUT.HorizontalInput;
        awd = Controller_UI_INPUT.AWD_Active;
        brake = throttle <= 0;
        transmission.gear = GearSelect.GearType == GearSelect.GearTypes.FORWARD ? 1 : -1;
        engine.currentRpm = Mathf.Lerp(engine.minRpm, engine.maxRpm, throttle);
        turbine.Main(engine);

        // The power at this rpm, raised by the turbine as it spins up; an empty tank gives none.
        float torque = 0;
        if (fuel.CurrentFuelValue > 0 && engine.powerArray.Length > 0)
        {
            int step = (int)(engine.currentRpm / engine.maxRpm * (engine.powerArray.Length - 1) + 0.5f);
            torque = engine.powerArray[step] * throttle * (1 + turbine.powerModifier * turbine.rpm / turbine.maxRpm) * transmission.gear;
        }

        int motorAxles = 0;
        foreach (AxleInfo axleInfo in axleInfos)
        {
            if (axleInfo.motor || awd)
            {
                motorAxles++;
            }
        }

        foreach (AxleInfo axleInfo in axleInfos)
        {
            axleInfo.torque = (axleInfo.motor || awd) ? torque / motorAxles : 0;
            float steerAngle = axleInfo.steering ? Controller_UI_INPUT.VerticalInput * maxSteeringAngle * axleInfo.steerCoeff : 0;
            UpdateWheel(axleInfo.leftWheel, axleInfo.torque / 2, steerAngle);
            UpdateWheel(axleInfo.rightWheel, axleInfo.torque / 2, steerAngle);
        }

        lighting.Main(this);
        Controller_UI_Speedometer.UpdateSpeedometer(RB.velocity.magnitude);
    }

    void UpdateWheel(WheelInfo wheel, float torque, float steerAngle)
    {
        wheel.torque = torque;
        wheel.brakeTorque = brake ? brakeTorque : 0;
        wheel.collider.motorTorque = torque;
        wheel.collider.brakeTorque = wheel.brakeTorque;
        wheel.collider.steerAngle = steerAngle;
        if (wheel.visual != null)
        {
            Vector3 position;
            Quaternion rotation;
            wheel.collider.GetWorldPose(out position, out rotation);
            wheel.visual.position = position;
            wheel.visual.rotation = rotation;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Product"))
        {
            Controller_UI_Freight.FreightCount++;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Product"))
        {
            Controller_UI_Freight.FreightCount--;
        }
    }
}

// Stand-in for RCC_Settings, the settings object of the car-controller asset: one instance for
// the whole run, holding only the steering choices that the scripts set.
public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

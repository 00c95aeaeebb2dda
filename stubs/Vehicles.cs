// Stand-ins for the car kit's RCCCarControllerV2, the tank kit's RTCTankController and the follow
// camera VehicleCamera: they hold the values that the scripts set.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
}

public class RTCTankController : MonoBehaviour
{
    public bool useAccelerometerForSteer;
}

public class VehicleCamera : MonoBehaviour
{
    public float distance;
    public float height;
}

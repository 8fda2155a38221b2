// Stand-in for the RCC vehicle kit's components: plain components with the fields the game reads.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance = 10f;
    public float height = 5f;
}

public class RCCCockpitCamera : MonoBehaviour { }

public class RCCWheelCamera : MonoBehaviour { }

public class RCCCarChange : MonoBehaviour { }

public class RCCCarControllerV2 : MonoBehaviour
{
    public static RCCCarControllerV2 instance;
    public bool SteeringWheelIsTouching;
    void Awake() { instance = this; }
}

// Plain stand-in for the third-party car-physics package. It drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

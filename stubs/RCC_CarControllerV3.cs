// Stand-in for the RCC_CarControllerV3 car controller asset, not the asset: its physics would set
// speed and direction; here the example or a test sets them.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;        // km/h
    public int direction = 1;  // 1 forward, -1 reverse
}

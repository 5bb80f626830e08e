// Stand-in for the Realistic Car Controller asset: empty controllers, since the game only enables
// and destroys them.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}

public class RCC_AICarController : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Activates the car picked in the garage. Cars are inactive in the scene.
/// </summary>
public class ManagerScript : MonoBehaviour
{
    public static GameObject SelectedCar;
    public GameObject[] Cars;

    void Awake()
    {
        // SelectedVehicle is 1-based, as the garage saves it, so vehicle 1 is Cars[0].
        SelectedCar = Cars[PlayerPrefs.GetInt("SelectedVehicle") - 1];
        SelectedCar.SetActive(true);
    }
}

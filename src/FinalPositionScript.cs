/*
 * Finish-line trigger: the player or AI car that enters first decides the outcome (complete or
 * game over), and one second later both cars are frozen.
 */
using UnityEngine;
public class FinalPositionScript : MonoBehaviour {
    private bool isTrigger;
    private GameObject AICAR;
    // Use this for initialization
    void Start () {
        isTrigger = false;
        AICAR = GameObject.FindGameObjectWithTag ("AICar");
    }

    void OnTriggerEnter(Collider other)
    {
        // isTrigger latches on the first qualifying entry, so the car arriving second cannot
        // change the result.
        if (other.gameObject.tag == "Player" && isTrigger == false) {
            isTrigger = true;
            // Disabling the entrant's collider prevents repeated trigger events from it.
            other.gameObject.GetComponent<Collider>().enabled = false;
            FindObjectOfType<GamePlayScript>().ShowGameComplete();

            Invoke("StopCar", 1f);
        }
        if (other.gameObject.tag == "AICar" && isTrigger == false)
        {
            isTrigger = true;
            other.gameObject.GetComponent<Collider>().enabled = false;
            FindObjectOfType<GamePlayScript>().ShowGameOver();

            Invoke("StopCar", 1f);
        }
    }

    void StopCar()
    {
        ManagerScript.SelectedCar.GetComponent<Rigidbody> ().isKinematic = true;
        // Removing the AI's controller components stops it steering or driving itself.
        Destroy (AICAR.GetComponent<RCC_CarControllerV3> ());
        Destroy (AICAR.GetComponent<RCC_AICarController> ());
        AICAR.GetComponent<Rigidbody> ().isKinematic = true;
    }
}

/*
 * Counts the checkpoints this object passes through. On enable it caches scene objects and sounds
 * by name, and it resets the shared static over flag. Each checkpoint hit increments
 * LevelsHandlerScript.point and asks the handler to enable the next point.
 */
using UnityEngine;

public class pointScript : MonoBehaviour {
	private AudioSource winSound;
	private AudioSource loseSound;
	private int nextPoint;
	public static bool over;
	LevelsHandlerScript lv;
	GamePlayScript gm;

	void OnEnable()
	{
        lv = FindObjectOfType<LevelsHandlerScript>();
        gm = FindObjectOfType<GamePlayScript>();
        // The objects "winerSoundEffect" and "LoseAudioEffect" must exist in the scene when this
        // object is enabled.
        winSound = GameObject.Find ("winerSoundEffect").GetComponent<AudioSource> ();
		loseSound = GameObject.Find ("LoseAudioEffect").GetComponent<AudioSource> ();
		nextPoint = 0;
		over = false;
	}

	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "checkPoint") {

			// Disabling the checkpoint's collider makes each checkpoint count only once.
			other.gameObject.GetComponent<Collider>().enabled=false;
			LevelsHandlerScript.point++;
			lv.EnableNextPoint();
			
			

		}
		
	}
}

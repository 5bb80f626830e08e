/*
 * Button handlers for the end-of-level panel: each restores Time.timeScale to 1 and loads a scene,
 * and Next also increments the C_Level pref, going to MainMenu once it passes 12.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour
{
	public void NextClicked ()
	{
		Time.timeScale = 1;
		int lvl = PlayerPrefs.GetInt ("C_Level");
		lvl++;
		PlayerPrefs.SetInt ("C_Level", lvl);
		Application.LoadLevel (Application.loadedLevel);

		if (lvl > 12) {
			Application.LoadLevel ("MainMenu");
		}
	}

    public void RestartClicked()
    {
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1;
    }

    public void HomeClicked()
    {
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
    }

}

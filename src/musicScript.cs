/*
 * Keeps a single music object alive across scene loads. The first instance becomes the static
 * Instance and persists, and any later copy destroys itself before reaching DontDestroyOnLoad.
 */
using UnityEngine;

public class musicScript : MonoBehaviour {

    public static musicScript Instance
    {
        get { return instance; }
    }


    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);

    }
    static musicScript instance = null;
}

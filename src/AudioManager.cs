/*
 * Keeps one shared AudioManager, found lazily in the loaded scene and kept alive across scene
 * loads, and exposes the coin sound source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    private static AudioManager instance;

    public static AudioManager Instance
    {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            }
            return instance;
        }
    }

    public AudioSource Coin_Audio;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}

/*
 * Controls the startup scene: Awake sets the platform default frame rate and single touch, and
 * Start plays a splash animation chosen by device language. LoadMainScene switches to the Main
 * scene and sets a flag that asks for the splash to show there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class InitManager : MonoBehaviour
{
    public Animator anim;

    void Awake()
    {
        Application.targetFrameRate = -1;
        Input.multiTouchEnabled = false;
    }

    void Start()
    {
        PlaySplash();
    }

    void Update()
    {

    }

    public void LoadMainScene()
    {
        Debug.Log("load main scene");
        SceneManager.LoadScene("Main");
        PlayerPrefs.SetInt("ShowSplashInMain", 1);
    }

    public void PlaySplash()
    {
        string deviceLanguage = LanguageManager.GetDeviceLanguage();
        if (deviceLanguage == "Chinese" || deviceLanguage == "ChineseS")
            anim.Play("PlaySplash_CN");
        else
            anim.Play("PlaySplash");
    }
}

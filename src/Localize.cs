/*
 * Shows or hides two sets of scene objects according to the current language name held by
 * LanguageService. "English" shows the `en` set and hides `cn`, "Chinese" does the reverse, and
 * any other name hides both. Null entries in either array are skipped. Start applies the state
 * once and then adds this component to the service's LocalizeList.
 */
using UnityEngine;
using Language;
public class Localize : MonoBehaviour
{
    /// <summary>
    /// 中文对象组
    /// </summary>
    public GameObject[] cn;
    /// <summary>
    /// 英文对象组
    /// </summary>
    public GameObject[] en;

    void Start()
    {
        // The state is applied here on the first frame, before this component is added to the
        // service's list.
        RefreshState();

        // Registers this component in LanguageService's LocalizeList.
        LanguageService.Instance.LocalizeList.Add(GetComponent<Localize>());
    }

    public void RefreshState()
    {
        if (LanguageService.Instance.Language.Name == "English")
        {
            for (int i = 0; i < cn.Length; i++)
            {
                if (cn[i] != null)
                {
                    cn[i].SetActive(false);
                }
            }
            for (int i = 0; i < en.Length; i++)
            {
                if (en[i] != null)
                {
                    en[i].SetActive(true);
                }
            }
        }
        else if (LanguageService.Instance.Language.Name == "Chinese")
        {
            for (int i = 0; i < cn.Length; i++)
            {
                if (cn[i] != null)
                {
                    cn[i].SetActive(true);
                }
            }
            for (int i = 0; i < en.Length; i++)
            {
                if (en[i] != null)
                {
                    en[i].SetActive(false);
                }
            }
        }
        else
        {
            // Any language other than English or Chinese leaves both groups inactive, so neither
            // localized set shows.
            for (int i = 0; i < cn.Length; i++)
            {
                if (cn[i] != null)
                {
                    cn[i].SetActive(false);
                }
            }
            for (int i = 0; i < en.Length; i++)
            {
                if (en[i] != null)
                {
                    en[i].SetActive(false);
                }
            }
        }
    }
}

/*
 * Sets up shared services when a scene loads and handles the SDK's replies. Awake applies the
 * saved sound setting to the audio object. Then, only if no tagged SDK object exists yet, it
 * creates one, keeps it across scenes, binds this instance's handlers to it and starts SDK init,
 * platform sign-in, language selection and the screen-width calculation. A successful purchase
 * credits coins or unlocks characters and refreshes whatever UI it can find. Restore,
 * product-price and activity replies are routed to MainManager or UserDataManager, and
 * MiniJsonExtensions offers JSON encode and decode helpers as extension methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class InitSingleton : MonoBehaviour
{
    /// <summary>
    /// Used as a tag, not as an object name: both the existence check and the lookup after
    /// instantiation search by tag.
    /// </summary>
    private const string LEDOUSDK_DELEGATE_GAMEOBJECT_NAME = "LeDouSDK";
    private GameObject _callbackGameObject;
    public Text coinText;

    void Awake()
    {
        //play music
        GameObject audioObj = GameObject.FindGameObjectWithTag("AudioManager");
        // The audio prefab is instantiated only when no object tagged AudioManager exists, so an
        // existing one is reused, and Play is skipped while it is already playing.
        if (audioObj == null)
        {
            audioObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/AudioManager"));
        }
        AudioSource audioS = audioObj.GetComponent<AudioSource>();
        if (UserDataManager.Instance.SoundOnOff)
        {
            audioS.mute = false;
            if (!audioS.isPlaying)
                audioS.Play();
        }
        else
        {
            audioS.mute = true;
        }
        InitSDK();
    }

    void InitSDK()
    {
        GameObject ledouSDK = GameObject.FindGameObjectWithTag(LEDOUSDK_DELEGATE_GAMEOBJECT_NAME);
        // The whole setup runs only when no tagged SDK object exists; that object survives scene
        // loads, so later instances skip this block and the callbacks stay bound to the first
        // instance's methods.
        if (ledouSDK == null)
        {
            GameObject.Instantiate(Resources.Load("Prefab/LeDouSDK"));
            _callbackGameObject = GameObject.FindGameObjectWithTag(LEDOUSDK_DELEGATE_GAMEOBJECT_NAME);
            DontDestroyOnLoad(_callbackGameObject);

            // 注入回调函数
            LedouSDKCallBackListener callbackListener = _callbackGameObject.GetComponent<LedouSDKCallBackListener>();
            // Handlers are registered before LedouSDK.InitSDK is called, so its replies, starting
            // with InitSuccessful, already have somewhere to go.
            callbackListener.Setup(PurchaseSucceed, PurchaseFailed, InitSuccessful, InitFailed, RestoreSuccess, RestoreFailed, OnGetProductInfo, OnGetActivityInfos);
            Debug.Log("testlog-initSDK");
            LedouSDK.InitSDK();//登陆
            InitGameCenter();//GameCenter
            InitLanguage();//设定初始语言
            GetDeviceWidth();//获取设备宽度
        }
        // Runs on every Awake, even when setup was skipped; coinText stays null if no object
        // tagged CoinText is present.
        if (coinText == null)
        {
            Debug.Log("cointext is null");
            GameObject coinObj = GameObject.FindGameObjectWithTag("CoinText");
            if (coinObj != null)
            {
                coinText = coinObj.GetComponent<Text>();
            }
        }
    }

    //购买接口
    public void Purchase(string productid)
    {
        Debug.Log("testlog-Purchase product:" + productid);
        LedouSDK.PayProduct(productid);
    }

    //恢复接口
    public void Restore()
    {
        Debug.LogWarning("testlog-Purchase restore:");
        LedouSDK.Restore();
    }

    public void GetProductInfo()
    {
        Debug.LogWarning("testlog-get product info");
        LedouSDK.GetProductInfo();
    }

    public void GetActivityInfos()
    {
        LedouSDK.GetActivityInfos();
    }
    void InitSuccessful(string msg)
    {
        Debug.LogWarning("testlog-InitSuccessful");
        // Product info is requested only after a successful init, and its reply fills the price
        // table through OnGetProductInfo.
        GetProductInfo();
    }
    void InitFailed()
    {
        Debug.Log("testlog-InitFailed");
    }
    /// <summary>
    /// message is the purchased product id. Coin packs add a fixed amount (600, 2000, 3000 or
    /// 8000), save it and show the new total. The unlock product and the two role products update
    /// character state instead, and any other id is only logged.
    /// </summary>
    void PurchaseSucceed(string message)
    {
        Debug.Log("testlog-PurchaseSucceed,message:" + message);
        string productId = message;
        if (productId == "com.dalnorex.pritarex.skylantern.coin_80")
        {
            Debug.Log("testlog-PurchaseSucceed,case80:+600");
            // The balance is saved before the label is touched, so the credit stands even when no
            // coin label can be found.
            int coin = UserDataManager.Instance.GameCoin + 600;
            UserDataManager.Instance.GameCoin = coin;
            UserDataManager.Instance.Save();
            if (coinText == null)
            {
                Debug.Log("testlog-cointext is null!");
                GameObject coinObj = GameObject.FindGameObjectWithTag("CoinText");
                if (coinObj != null)
                {
                    coinText = coinObj.GetComponent<Text>();
                }
            }
            if (coinText != null)
            {
                coinText.text = coin.ToString();
                Debug.Log("testlog-coinText not null");
            }
        }
        else if (productId == "com.dalnorex.pritarex.skylantern.coin_260")
        {
            int coin = UserDataManager.Instance.GameCoin + 2000;
            UserDataManager.Instance.GameCoin = coin;
            UserDataManager.Instance.Save();
            if (coinText == null)
            {
                Debug.Log("testlog-cointext is null!");
                GameObject coinObj = GameObject.FindGameObjectWithTag("CoinText");
                if (coinObj != null)
                {
                    coinText = coinObj.GetComponent<Text>();
                }
            }
            if (coinText != null)
            {
                coinText.text = coin.ToString();
            }
        }
        else if (productId == "com.dalnorex.pritarex.skylantern.coin_500")
        {
            int coin = UserDataManager.Instance.GameCoin + 3000;
            UserDataManager.Instance.GameCoin = coin;
            UserDataManager.Instance.Save();
            if (coinText == null)
            {
                Debug.Log("testlog-cointext is null!");
                GameObject coinObj = GameObject.FindGameObjectWithTag("CoinText");
                if (coinObj != null)
                {
                    coinText = coinObj.GetComponent<Text>();
                }
            }
            if (coinText != null)
            {
                coinText.text = coin.ToString();
            }
        }
        else if (productId == "com.dalnorex.pritarex.skylantern.coin_1200")
        {
            int coin = UserDataManager.Instance.GameCoin + 8000;
            UserDataManager.Instance.GameCoin = coin;
            UserDataManager.Instance.Save();
            if (coinText == null)
            {
                Debug.Log("testlog-cointext is null!");
                GameObject coinObj = GameObject.FindGameObjectWithTag("CoinText");
                if (coinObj != null)
                {
                    coinText = coinObj.GetComponent<Text>();
                }
            }
            if (coinText != null)
            {
                coinText.text = coin.ToString();
            }
        }
        else if (productId == "com.dalnorex.pritarex.skylantern.unlockallcharacters")
        {
            // The PlayerPrefs flag and the dimmed, non-interactable buttons (label alpha 0.5) mark
            // the unlock as bought. The MainManager on the UICamera then reloads its role list and
            // sets the scroll's IsMove flag.
            PlayerPrefs.SetInt("UnlockAllRoleButtonState", 1);
            UserDataManager.Instance.UnlockAllRole();
            if (MainManager.Instance.button_unlockAllRole != null)
            {
                MainManager.Instance.button_unlockAllRole.interactable = false;
                MainManager.Instance.button_unlockAllRole.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 0.5f);
            }
            if (GameManager.Instance != null)
            {
                GameManager.Instance.button_unlockAllRole.interactable = false;
                GameManager.Instance.button_unlockAllRole.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 0.5f);
            }
            GameObject uiCamera = GameObject.FindGameObjectWithTag("UICamera");
            if (uiCamera != null)
            {
                MainManager mainManager = uiCamera.GetComponent<MainManager>();
                if (mainManager != null)
                {
                    mainManager.RoleList = UserDataManager.Instance.GetUnlockRoleList();
                    ScrollMoveCenter move = mainManager.ScrollMoveCenter.GetComponent<ScrollMoveCenter>();
                    if (move != null)
                    {
                        move.IsMove = true;
                    }
                }
            }
            MainManager.Instance.SetRoleNumText();
        }
        else if(productId == "com.dalnorex.pritarex.skylantern.role_1")
        {
            // Role purchases are handed to MainManager together with the product id; nothing
            // happens when no MainManager instance exists.
            if (MainManager.Instance != null)
            {
                MainManager.Instance.OnPurchaseRoleSuccess(productId);
            }
        }
        else if(productId == "com.dalnorex.pritarex.skylantern.role_2")
        {
            if (MainManager.Instance != null)
            {
                MainManager.Instance.OnPurchaseRoleSuccess(productId);
            }
        }
        else
        {
            Debug.Log("testlog-no such product!");
        }

    }
    void PurchaseFailed(string message)
    {
        Debug.Log("testlog-PurchaseFailed");
        if(MainManager.Instance != null)
            MainManager.Instance.OnRestore(null);
    }
    void RestoreSuccess(string productsStr)
    {
        // The restored products string goes to MainManager unparsed and is dropped when no
        // MainManager instance exists.
        Debug.LogWarning("testlog-restoresuccess,productStr:"+productsStr);
        if (MainManager.Instance != null)
        {
            MainManager.Instance.OnRestore(productsStr);
        }
    }
    void RestoreFailed(string msg)
    {

    }
    void OnGetProductInfo(string msg)
    {
        Debug.LogWarning("testlog-OnGetProductInfo");
        // msg must be a JSON array of objects with productId and price fields; each price is
        // stored as a string keyed by its product id. A null or empty msg leaves the table
        // unchanged.
        if (!String.IsNullOrEmpty(msg))
        {
            ArrayList list = (ArrayList)MiniJSON.jsonDecode(msg);

            for (int i = 0; i < list.Count; i++)
            {
                Hashtable productInfo = (Hashtable)list[i];
                UserDataManager.DictProductInfo.Add(productInfo["productId"].ToString(), productInfo["price"].ToString());
            }
        }
    }
    void OnGetActivityInfos(string data)
    {
        Debug.Log("返回JSON数据:" + data);
        Debug.LogWarning("返回JSON数据:" + data);
        // A reply that does not decode to a JSON object becomes an empty table, so the loop does
        // nothing. Of all the keys only mrpAd is used, and its value has to parse as an integer.
        Hashtable res = MiniJSON.jsonDecode(data) as Hashtable ?? new Hashtable();
        foreach(DictionaryEntry kv in res)
        {
            string key = kv.Key.ToString();
            string value = Convert.ToString(kv.Value);
            Debug.Log("KEY:" + key + " VALUE:" + value);
            if(key=="mrpAd")
            {
                UserDataManager.Instance.mrpAd = int.Parse(value);
            }
        }
    }
    //GameCenter
    void InitGameCenter()
    {
        Debug.Log("TestLog-InitGameCenter");
        // Sign-in reports back through HandleAuthenticated, which then loads the friend list.
        Social.localUser.Authenticate(HandleAuthenticated);
    }
    public void ReportScore(string leaderboardId, long score)
    {
        // Scores reported while signed out are dropped with no retry and no message.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardId, HandleScoreReported);
        }
    }
    public void ShowLeaderboard()
    {
        Debug.Log("testlog-ShowLeaderboard");
        if (Social.localUser.authenticated == false)
        {
            // Signs in first and opens the leaderboard only if that sign-in succeeds.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success) Social.ShowLeaderboardUI();
            });
        }
        else
        {
            Social.ShowLeaderboardUI();//显示排行榜
        }
    }
    void HandleAuthenticated(bool success)
    {
        Debug.Log("testlog-HandleAuthenticated: success = " + success);
        if (success)
        {
            Social.localUser.LoadFriends(HandleFriendsLoaded);
        }
    }

    void HandleFriendsLoaded(bool success)
    {
        Debug.Log("testlog-HandleFriendsLoaded: success = " + success);
        // Logs the friend list whether or not loading succeeded.
        foreach (UnityEngine.SocialPlatforms.IUserProfile friend in Social.localUser.friends)
        {
            Debug.Log("testlog-friend = " + friend);
        }
    }
    public void HandleScoreReported(bool success)
    {
        Debug.Log("testlog-HandleScoreReported: success = " + success);
    }
    /// <summary>
    /// 初始化语言方法
    /// </summary>
    public void InitLanguage()
    {
        Debug.LogWarning("UnityLog-initLanguage");
        // Fresh lists replace any earlier ones, so texts registered before this call are no longer
        // tracked.
        Language.LanguageService.Instance.TextList = new List<Text>();
        Language.LanguageService.Instance.LocalizeList = new List<Localize>();
        // On a first run no language is saved: the device language is used and its name is stored,
        // so later runs keep that choice.
        if (string.IsNullOrEmpty(UserDataManager.Instance.Language))
        {
            Language.LanguageService.Instance.Language = new Language.LanguageInfo(LanguageManager.GetDeviceLanguage());
            UserDataManager.Instance.Language = Language.LanguageService.Instance.Language.Name;
        }
        else
        {
            Language.LanguageService.Instance.Language = new Language.LanguageInfo(UserDataManager.Instance.Language);
        }
    }
    public void GetDeviceWidth()
    {
        // Screens as narrow as 320:568 or narrower keep 640; wider ones get 1136 times their
        // aspect ratio. A 768x1024 screen gives 0.75 > 0.563, so width is 852; a 1080x1920 screen
        // gives 0.5625, so width stays 640.
        float width = 640.0f;
        float curRate = (float)Screen.width / Screen.height;
        float fixRate = 320.0f / 568.0f;
        if (curRate > fixRate)
        {
            width = 1136.0f * curRate;
        }
        UserDataManager.width = width;
    }
}

/// <summary>
/// Thin wrappers over MiniJSON; the two decode helpers return null when the top level of the JSON
/// is not the requested type.
/// </summary>
public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    public static string toJson(this Dictionary<string, string> obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    public static ArrayList arrayListFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as ArrayList;
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as Hashtable;
    }
}

/*
 * Runs the main menu scene. Start fills the score, coin and role-progress labels from
 * UserDataManager and sets the record buttons and the sound knob. It also loads the daily
 * rewarded-ad counter, sets image transparency for the language and may play an opening slide.
 * Panels open through animator states, and AndroidBack records which panel is open so the Android
 * Escape key in Update can close it. While no rewarded ad is ready, the ad button is disabled and
 * re-checked about every 3 seconds through a timer that Update advances. Roles are unlocked either
 * with coins or, for prices of 10000 and above, through an in-app purchase whose product id maps
 * back to a role index.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Language;
using System.Linq;
public class MainManager : MonoBehaviour {
	private static MainManager instance;
	public Text txtLastScore;
	public Text txtGameCount;
	public Text txtMaxScore;
	public Text txtGameCoin;
    public Text txtADGameCoin;
	public Text txtRoleProgress;
    public Animator UIAnim;
    public GameObject StartRecord;
    public GameObject StopRecord;
    public GameObject bot_choose;
    public GameObject bot_unlock;
	public GameObject ScrollMoveCenter;
    public GameObject ImgAudio;
    public GameObject AdGetGameCoin;
    public GameObject AdMax;
    public GameObject StartBGLeft;
    public GameObject StartBGRight;
    public GameObject LackCoin;
    public Transform LanguageSetting;
    public Button button_unlockAllRole;
    public Image[] LocalizeImgHide;
    [HideInInspector]
    public int CurrentRole;
	[HideInInspector]
	public List<int> RoleList;
    /// <summary>
    /// Resting local position of the sound toggle knob, taken in Start; the "off" position is 54
    /// units to its left.
    /// </summary>
    private Vector3 ImgAudioLocalV3;
    /// <summary>
    /// Coin reward for each ad, indexed by how many ads were already watched today; the ten entries
    /// match the daily cap of 10, so the third ad (count 2) pays 35.
    /// </summary>
    private int[] ADCoin = new int[] { 25,30,35,40,45,50,55,60,65,70 };
    private int ClickCount = 0;
    public LSApi lsapi;
    private AudioSource bg_Audio;
    /// <summary>
    /// Seconds to wait before asking the ad service again whether an ad is playable.
    /// </summary>
    private double timeout = 3;
    /// <summary>
    /// Set by RefreshQuestState or StopTimer to ask Update for one more ad-state check.
    /// </summary>
    private bool canRequestAdState = false;
    private bool isAdReady = false;
    public Button lookAdButton;
    [HideInInspector]
    public bool isSplashPlay = false;
    public GameObject loadingLeft;
    public GameObject loadingRight;
    public InitSingleton initSingleton;
    /// <summary>
    /// The timer sums real elapsed seconds between frames in elapsedTime, measured from lasttime.
    /// </summary>
    private bool isTimerActive = false;
    private double elapsedTime;
    private double lasttime;

    public GameObject restoreTips;

    public RoleCreate roleCreate;
    /// <summary>
    /// True while no coin-shortage or restore fade is running; CharacterUnLock starts a new
    /// shortage fade only when it is true, so repeated taps don't stack fades.
    /// </summary>
    private bool DOTweenFlag = true;

    public GameObject[] tipTextObj;
    public Font cntFont;
    public Font SkyLanternFont;

    /// <summary>
    /// Open panel for the Escape key: 0 none, 1 credits, 2 settings, 3 roles, 4 shop, 5 language, 6
    /// game starting.
    /// </summary>
    private int AndroidBack = 0;
    /// <summary>
    /// Lazily finds the scene's MainManager with FindObjectOfType the first time it is asked for;
    /// it returns null if none exists.
    /// </summary>
    public static MainManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MainManager)) as MainManager;
            }
            return instance;
        }
    }

    /// <summary>
    /// Reads the unlocked roles and the current role in Awake, so both are set before any Start
    /// method in the scene runs.
    /// </summary>
    void Awake()
    {
		RoleList = UserDataManager.Instance.GetUnlockRoleList();
		CurrentRole = UserDataManager.Instance.CurrentRole;
	}

	// Use this for initialization
	void Start () {
		txtLastScore.text = UserDataManager.Instance.LastScore.ToString();
        txtGameCount.text = UserDataManager.Instance.GameCount.ToString();
        txtMaxScore.text = UserDataManager.Instance.MaxScore.ToString();
		txtGameCoin.text = UserDataManager.Instance.GameCoin.ToString();
		int TotalRoleCount = UserDataManager.RoleCoin.Length;
		// Progress reads unlocked count over total, for example "3/12" when 3 of 12 roles are
		// unlocked.
		txtRoleProgress.text = RoleList.Count + "/" + TotalRoleCount;

        if (ReplayManager.IsSupportReplay())
        {
            if (ReplayManager.RecordState == false)//开始录像
            {
                StartRecord.SetActive(true);
                StopRecord.SetActive(false);
            }
            else //正在录像
            {
                StartRecord.SetActive(false);
                StopRecord.SetActive(true);
            }
        }
        else
        {
            StartRecord.SetActive(false);
            StopRecord.SetActive(false);
        }

        ImgAudioLocalV3 = ImgAudio.GetComponent<Transform>().localPosition;
       
        // With sound off, the knob starts at the left position that SetAudio also uses.
        if (!UserDataManager.Instance.SoundOnOff)
        {
            ImgAudio.GetComponent<Transform>().localPosition = new Vector3(ImgAudioLocalV3.x - 54, ImgAudioLocalV3.y, ImgAudioLocalV3.z);
        }

        // ADTime holds today's date as an int; a stored value from another day resets the daily
        // count to 0 and saves it.
        int adCount = 0;
        int adTime = TimeTools.ConvertDateTimeInt(DateTime.Now.Date);
        if (UserDataManager.Instance.ADTime != adTime)
        {
            UserDataManager.Instance.ADCount = 0;
            UserDataManager.Instance.ADTime = adTime;
            UserDataManager.Instance.Save();
        }
        else {

            adCount = UserDataManager.Instance.ADCount;
        }

        // At the cap, the reward button is swapped for the max marker; below it, the label shows
        // the next reward, for example 25 when no ad has been watched today.
        if (adCount >= 10)
        {
            AdGetGameCoin.SetActive(false);
            AdMax.SetActive(true);
        }
        else
        {
            txtADGameCoin.text = ADCoin[adCount].ToString();
        }

        lsapi.InitSdk();

        // For any language but Chinese, these images become fully transparent rather than
        // inactive; SelectLanguage uses the same alpha rule.
        if (LanguageService.Instance.Language.Name != "Chinese")
        {
            for (int i = 0; i < LocalizeImgHide.Length; i++) {
                LocalizeImgHide[i].color = new Color(1f, 1f, 1f, 0);
            }
        }
        GameObject _audioManager = GameObject.FindGameObjectWithTag("AudioManager");
        if (_audioManager != null)
        {
            bg_Audio = _audioManager.GetComponent<AudioSource>();
        }

        //开场动画
        if (PlayerPrefs.GetInt("ShowSplashInMain", 0)==1) {
            var sequence = DOTween.Sequence();
            float width = UserDataManager.width;
            loadingLeft.SetActive(true);
            loadingRight.SetActive(true);
            sequence.OnStart(() => {
                loadingLeft.SetActive(true);
                loadingRight.SetActive(true);
                PlayerPrefs.SetInt("ShowSplashInMain", 0);
            });
            sequence.AppendInterval(.5f);
            sequence.Insert(1f, loadingLeft.transform.DOLocalMoveX(-width / 2, .5f));
            sequence.Insert(1f, loadingRight.transform.DOLocalMoveX(width / 2, .5f));
        }
        // Clears the ad polling and back-key state, so no ad check runs until RefreshQuestState,
        // ShowShop or an ad callback asks for one.
        isTimerActive = false;
        canRequestAdState = false;
        isAdReady = false;
        AndroidBack = 0;
    }

    void Update()
    {
        // The timer is advanced first, so an expiry on this frame can set canRequestAdState before
        // the check below.
        CheckTimer();
        if (!isAdReady && canRequestAdState == true)
        {
            // The flag is cleared before checking, so each request leads to exactly one ad-state
            // check.
            canRequestAdState = false;
            CheckAdStateAndSetButton();
        }

        //android 的返回键
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            switch (AndroidBack) { 
                case 1:
                    HideCredits();
                    break;
                case 2:
                    HideSetting();
                    break;
                case 3:
                    HideRole();
                    break;
                case 4:
                    HideShop();
                    break;
                case 5:
                    HideLanguage();
                    // While the game scene is loading, Escape does nothing.
                    break;
                case 6:
                    break;
                default:
                    // With no panel open, Escape shows the SDK's exit prompt.
                    PrironorSDK.ShowGameExit();
                    break;
            }
        }
    }
    
    /// <summary>
    /// Asks the ad service about ad slot 1. If no ad is playable, the button is disabled and the
    /// timer starts. If one is playable, the button is enabled and StopTimer runs; its re-check
    /// request is not acted on by Update because isAdReady is now true.
    /// </summary>
    private void CheckAdStateAndSetButton()
    {
        //check广告状态
        isAdReady = lsapi.isAdPlayable(1);
        if (!isAdReady)
        {
            lookAdButton.interactable = false;
            StartTimer();
        }
        else
        {
            lookAdButton.interactable = true;
            StopTimer();
        }
    }

    public void RefreshQuestState()
    {
        canRequestAdState = true;
    }

    /// <summary>
    /// Measures time as total seconds since DateTime.MinValue, so the difference between two
    /// readings gives elapsed seconds.
    /// </summary>
    private void StartTimer()
    {
        elapsedTime = 0;
        lasttime = DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds;
        isTimerActive = true;
    }

    private void StopTimer()
    {
        elapsedTime = 0;
        isTimerActive = false;
        RefreshQuestState();
    }

    /// <summary>
    /// Adds the real time since the last frame while active. Once more than 3 seconds have built
    /// up, StopTimer resets the count and requests a re-check. While no ad is playable, this cycle
    /// repeats about every 3 seconds.
    /// </summary>
    private void CheckTimer()
    {
        if (isTimerActive)
        {
            elapsedTime = elapsedTime + (DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds - lasttime);
            lasttime = DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds;
        }

        if (elapsedTime > timeout)
        {
            StopTimer();
        }
    }

    /// <summary>
    /// Slides both start panels to the centre over 0.5 s, then loads the Game scene 1.5 s after the
    /// slide ends. Invoke finds LoadGameScene by its string name, so renaming that method breaks
    /// the load.
    /// </summary>
    public void StartGame()
    {
        AndroidBack = 6;
        Debug.Log("StartGame");
        var startSequence = DOTween.Sequence();
        //开始游戏的动画
        startSequence.Insert(0, StartBGLeft.transform.DOLocalMoveX(0, .5f));
        startSequence.Insert(0, StartBGRight.transform.DOLocalMoveX(0, .5f));
        startSequence.OnComplete(() => {
            Invoke("LoadGameScene", 1.5f);
        });
        // Sets GameManager.IsOpenAnim before the scene loads.
        GameManager.IsOpenAnim = true;
    }
    public void LoadGameScene()
    {
        SceneManager.LoadScene("Game");
    }
    public void ShowShop()
    {
        AndroidBack = 4;
        // Checks ad state as soon as the shop opens, which starts polling if no ad is playable.
        CheckAdStateAndSetButton();
        UIAnim.Play("ShowShop");
    }
    public void HideShop()
    {
        AndroidBack = 0;
        UIAnim.Play("HideShop");
        // StopTimer sets canRequestAdState to true, so it must be cleared on the next line, after
        // the call, to stop polling while the shop is closed.
        StopTimer();
        canRequestAdState = false;
    }
    public void ShowRole()
    {
        AndroidBack = 3;
        UIAnim.Play("ShowRole");
    }
    public void HideRole()
    {
        AndroidBack = 0;
        UIAnim.Play("HideRole");
    }
    public void ShowRank()
    {        
        UIAnim.Play("ShowRank");
    }
    public void HideRank()
    {       
        UIAnim.Play("HideRank");
    }
    public void ShowSetting()
    {
        AndroidBack = 2;
        UIAnim.Play("ShowSetting");
    }
    public void HideSetting()
    {
        AndroidBack = 0;
        UIAnim.Play("HideSetting");
    }
    public void ShowCredits()
    {
        AndroidBack = 1;
        UIAnim.Play("ShowCredits");
    }
    /// <summary>
    /// Closing credits goes back to the settings panel by showing it again, which also sets the
    /// back state to 2.
    /// </summary>
    public void HideCredits()
    {       
        ShowSetting();
    }
    public void ShowLanguage()
    {
        AndroidBack = 5;
        LanguageSetting.DOLocalMoveY(0, .3f);
    }
    public void HideLanguage()
    {
        AndroidBack = 2;
        // Moves the language panel 1136 units down, off-screen, and returns the back state to
        // settings.
        LanguageSetting.DOLocalMoveY(-1136, .3f);
    }
    public void PlaySplash()
    {
        PlayerPrefs.SetInt("ShowSplashInMain", 0);
        UIAnim.Play("SplashInMain");
    }
    public void SetAudio()
    {

        AudioSource backsound = AudioManager.Instance.GetComponent<AudioSource>();

        Transform tran = ImgAudio.GetComponent<Transform>();
        // The knob's x position decides the toggle: x ≥ 82 counts as on, so sound is muted and the
        // knob slides 54 units left. Otherwise sound is restored and the knob returns to its
        // recorded position. The choice is saved.
        if (tran.localPosition.x >= 82)
        {
            backsound.mute = true;
            UserDataManager.Instance.SoundOnOff = false;
            tran.DOLocalMoveX(ImgAudioLocalV3.x - 54, .2f, true);
        }
        else {
            backsound.mute = false;
            UserDataManager.Instance.SoundOnOff = true;
            tran.DOLocalMoveX(ImgAudioLocalV3.x, .2f, true);
        }
        UserDataManager.Instance.Save();
    }

    public void StartRecording()
    {
        if (ReplayManager.RecordState == false) {
            ReplayManager.StartRecording();

        }
    }
    public void StopRecording()
    {
        if (ReplayManager.RecordState)
        {
            ReplayManager.StopRecording();
        }
            
    }
	public void CharacterChoose()
	{

        ScrollMoveCenter Scroll = ScrollMoveCenter.GetComponent<ScrollMoveCenter>();
        UserDataManager.Instance.CurrentRole = Scroll.GetRoleID();
        UserDataManager.Instance.Save();
        CurrentRole = Scroll.GetRoleID();
        Scroll.IsMove = true;
	}

	/// <summary>
	/// Role prices below 10000 are coin costs. A price of 10000 or more stands for a store product
	/// whose number is the price mod 10000, so a price of 10003 buys product number 3. Without
	/// enough coins, the lack-coin notice fades in over 0.5 s, holds for 1 s and fades out over 0.5
	/// s.
	/// </summary>
	public void CharacterUnLock()
	{
		ScrollMoveCenter Scroll = ScrollMoveCenter.GetComponent<ScrollMoveCenter>();
		int GameCoin = UserDataManager.Instance.GameCoin;

        if (UserDataManager.Instance.GetRoleCoin(Scroll.GetRoleID()) < 10000)
        {
            if (GameCoin < UserDataManager.Instance.GetRoleCoin(Scroll.GetRoleID()))
            {
                if (DOTweenFlag)
                {
                    var sequence = DOTween.Sequence();
                    sequence.OnStart(() =>
                    {
                        DOTweenFlag = false;
                    });
                    sequence.Append(LackCoin.GetComponent<CanvasGroup>().DOFade(1, .5f));
                    sequence.AppendInterval(1f);
                    sequence.Append(LackCoin.GetComponent<CanvasGroup>().DOFade(0, .5f));
                    sequence.OnComplete(() =>
                    {
                        DOTweenFlag = true;
                    });
                }

                return;
            }
            // Spends the coins, unlocks and saves the role, then reloads the role list and
            // refreshes the labels.
            GameCoin = GameCoin - UserDataManager.Instance.GetRoleCoin(Scroll.GetRoleID());
            UserDataManager.Instance.UnlockRole(Scroll.GetRoleID());

            UserDataManager.Instance.GameCoin = GameCoin;
            UserDataManager.Instance.Save();
            RoleList = UserDataManager.Instance.GetUnlockRoleList();
            txtGameCoin.text = GameCoin.ToString();

            int TotalRoleCount = UserDataManager.RoleCoin.Length;
            txtRoleProgress.text = RoleList.Count + "/" + TotalRoleCount;
            Scroll.IsMove = true;
        }
        else
        {

            //>10000   start with product ID
            int curIndex = UserDataManager.Instance.GetRoleCoin(Scroll.GetRoleID())%10000;
            string curRoleId = "com.dalnorex.pritarex.skylantern.role_" + curIndex;
            
            initSingleton.Purchase(curRoleId);
        }
      
    }
    /// <summary>
    /// 内购成功监听
    /// </summary>
    public void OnPurchaseRoleSuccess(string purRoleId)
    {
        // Role indexes are 1-based, so the role UI list is read at roleIndex - 1. An index of 0
        // means the id matched no role, and the purchase is ignored.
        int roleIndex = GetRoleIndexByProductId(purRoleId);
        if (roleIndex != 0)
        {
            UserDataManager.Instance.UnlockRole(roleIndex);
            RoleList = UserDataManager.Instance.GetUnlockRoleList();
            roleCreate.RoleGameObjList[roleIndex - 1].GetComponent<RoleUIShow>().SetShowState();
            int TotalRoleCount = UserDataManager.RoleCoin.Length;
            txtRoleProgress.text = RoleList.Count + "/" + TotalRoleCount;
            bot_choose.GetComponent<Button>().interactable = true;
            bot_unlock.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// If the stored date is not today, the count resets and the ad is offered; on the same day, it
    /// is offered only below 10 views. Music stops only when an ad can actually play, and the
    /// reward callbacks are set after the show call.
    /// </summary>
    public void LookAD()
	{
        int adTime = TimeTools.ConvertDateTimeInt(DateTime.Now.Date);
        if (UserDataManager.Instance.ADTime == adTime)
        {
            int adCount = UserDataManager.Instance.ADCount;
            if (adCount < 10)
            {
                if (bg_Audio != null && lsapi.isAdPlayable(1)) {
                    bg_Audio.Stop();

                }
                ShowVideoAd();

                lsapi.SetRewardCallback(OnAdRewardCallback);
                lsapi.SetRewardFalseCallback(OnAdRewardFalseCallback);
            }
        }
        else
        {
            UserDataManager.Instance.ADCount = 0;
            UserDataManager.Instance.ADTime = adTime;
            UserDataManager.Instance.Save();
            if (bg_Audio != null && lsapi.isAdPlayable(1))
            {
                bg_Audio.Stop();

            }
            ShowVideoAd();

            lsapi.SetRewardCallback(OnAdRewardCallback);
            lsapi.SetRewardFalseCallback(OnAdRewardFalseCallback);
        }
    }

    private void ShowVideoAd()
    {
        if (lsapi.isAdPlayable(1))
        {
            lsapi.ShowVideoAd(1);
        }
    }

    /// <summary>
    /// The reward is read at the count before the increment: with a count of 4, 45 coins are added,
    /// the count becomes 5 and the label shows 50. At 10, the button is hidden and polling stops.
    /// </summary>
    private void OnVideoAdWatched()
    {
        if (bg_Audio != null)
        {
            bg_Audio.Play();
        }
        int adCount = UserDataManager.Instance.ADCount;
        int coin = UserDataManager.Instance.GameCoin;
        coin += ADCoin[adCount];
        adCount++;
        UserDataManager.Instance.ADCount = adCount;
        UserDataManager.Instance.GameCoin = coin;
        UserDataManager.Instance.Save();
        txtGameCoin.text = coin.ToString();

        if (adCount >= 10)
        {
            txtADGameCoin.text = ADCoin[0].ToString();
            AdGetGameCoin.SetActive(false);
            AdMax.SetActive(true);
            StopTimer();
            canRequestAdState = false;
        }
        else
        {
            txtADGameCoin.text = ADCoin[adCount].ToString();
        }
    }

    /// <summary>
    /// Hidden bonus that works only while the "GAME_SURPRISE" pref is 0. The tenth click adds 10000
    /// coins, unlocks three achievements and sets step progress on three more, then sets the pref
    /// to 1 so it can't repeat. ClickCount is not saved, so it starts from 0 on each new
    /// MainManager instance.
    /// </summary>
    public void OnClickYakumo() {
        Debug.Log("on Click Yakumo" + ClickCount);
        int isTopLayer = PlayerPrefs.GetInt("GAME_SURPRISE", 0);

        if (isTopLayer == 0) {

              ClickCount++;
            if (ClickCount==10) {
                int coin = UserDataManager.Instance.GameCoin;
                coin += 10000;
                UserDataManager.Instance.GameCoin = coin;
                UserDataManager.Instance.Save();
                txtGameCoin.text = coin.ToString();

                string[] achievements = { "ACHIEVEMENT_ID_PROTECT_2", "ACHIEVEMENT_ID_YAKUMO_2", "ACHIEVEMENT_ID_OPEN_3D_LAYER", "ACHIEVEMENT_ID_PASS_4_LAYER", "ACHIEVEMENT_ID_ROCK_PROTECT_2", "ACHIEVEMENT_ID_ROCK_YAKUMO_2" };

                PrironorSDK.UnlockAchievements(achievements[0]); //protect2
                PrironorSDK.UnlockAchievements(achievements[1]); //yakumo2
                PrironorSDK.UnlockAchievements(achievements[2]); //open3dlayer

                PrironorSDK.UnlockAchievementsSteps(achievements[3], 4); //pass4Layer
                PrironorSDK.UnlockAchievementsSteps(achievements[4], 2); //rock protect2
                PrironorSDK.UnlockAchievementsSteps(achievements[5], 2); //rock yakumo2

                PlayerPrefs.SetInt("GAME_SURPRISE", 1);
            }
        }
 
    }

    public void ShowSupportPage() {

        string url = "https://apps.example/developer/studio/id000000000";
        
        Application.OpenURL(url);
    }

    /// <summary>
    /// Saves the language to PlayerPrefs and to UserDataManager and installs a new LanguageInfo. It
    /// then refreshes texts and fonts and sets the images' alpha to 1 for Chinese and 0 otherwise.
    /// </summary>
    public void SelectLanguage(string name)
    {
        PlayerPrefs.SetString("CurrentLang", name);
        UserDataManager.Instance.Language = name;
        UserDataManager.Instance.Save();
        LanguageService.Instance.Language = new LanguageInfo(name);
        LanguageService.Instance.RefreshText();
        LanguageService.Instance.RefreshFont();
        if (LanguageService.Instance.Language.Name != "Chinese")
        {
            for (int i = 0; i < LocalizeImgHide.Length; i++)
            {
                LocalizeImgHide[i].color = new Color(1f, 1f, 1f, 0);
            }            
        }
        else
        {
            for (int i = 0; i < LocalizeImgHide.Length; i++)
            {
                LocalizeImgHide[i].color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Shows the full role count on both sides, for example "12/12", for use after all roles are
    /// unlocked.
    /// </summary>
    public void SetRoleNumText() {
        int TotalRoleCount = UserDataManager.RoleCoin.Length;
        txtRoleProgress.text = TotalRoleCount.ToString() + "/" + TotalRoleCount.ToString();
    }

    /// <summary>
    /// A null product list shows the failure tip (index 1); otherwise the success tip (index 0)
    /// shows and the ids, split on ';', are processed. If the unlock-all product is among them,
    /// every role is unlocked and the button is disabled with its text at half alpha. If not, each
    /// non-empty id is mapped to a role and unlocked.
    /// </summary>
    public void OnRestore(string productsStr) {
        if (productsStr == null)
        {
            if (tipTextObj != null)
            {
                tipTextObj[0].gameObject.SetActive(false);
                tipTextObj[1].gameObject.SetActive(true);
            }
        }
        else {

            if (tipTextObj != null)
            {
                tipTextObj[0].gameObject.SetActive(true);
                tipTextObj[1].gameObject.SetActive(false);
            }

            string[] productIds = productsStr.Split(';');
            bool restoreAll = false;
            //解锁所有角色产品
            foreach (string id in productIds)
            {
               if ("com.dalnorex.pritarex.skylantern.unlockallcharacters".Equals(id))
               {
                    restoreAll = true;
                    break;
               }
            }
            if (restoreAll)
            {
                PlayerPrefs.SetInt("UnlockAllRoleButtonState", 1);
                UserDataManager.Instance.UnlockAllRole();
                if (button_unlockAllRole != null)
                {
                    button_unlockAllRole.interactable = false;
                    //置灰
                    button_unlockAllRole.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 0.5f);
                }
                RoleList = UserDataManager.Instance.GetUnlockRoleList();
                ScrollMoveCenter Scroll = ScrollMoveCenter.GetComponent<ScrollMoveCenter>();
                if (Scroll != null)
                {
                    Scroll.IsMove = true;
                }
                //刷新角色人数显示
                SetRoleNumText();
            }
            else
            {
                foreach (string id in productIds)
                {
                    if (id != string.Empty)
                    {
                        int roleIndex = GetRoleIndexByProductId(id);
                        if (roleIndex != 0)
                        {
                            UserDataManager.Instance.UnlockRole(roleIndex);
                            RoleList = UserDataManager.Instance.GetUnlockRoleList();
                            roleCreate.RoleGameObjList[roleIndex - 1].GetComponent<RoleUIShow>().SetShowState();
                        }
                    }
                }
            }
        }
        // The restore notice fades in and out for both outcomes.
        var sequence = DOTween.Sequence();
        sequence.OnStart(() => {
            DOTweenFlag = false;
        });
        sequence.Append(restoreTips.GetComponent<CanvasGroup>().DOFade(1f, 0.5f));
        sequence.AppendInterval(1f);
        sequence.Append(restoreTips.GetComponent<CanvasGroup>().DOFade(0f, 0.5f));
        sequence.OnComplete(() =>
        {
            DOTweenFlag = true;
        });
    }

    /// <summary>
    /// 根据商品id获取解锁角色的索引
    /// </summary>
    /// <param name="productid">商品id</param>
    /// <returns>角色对应的索引，获取失败则返回0</returns>
    private int GetRoleIndexByProductId(string productid)
    {
        int itemid = 0;
        string[] productIdStr = productid.Split('_');
        if (productIdStr.Length > 1) {
            itemid = int.Parse(productIdStr[1]);
        }
        int paycoin = itemid + 10000;
        int roleCoinLength = UserDataManager.RoleCoin.Length;
        for (int i = 0; i < roleCoinLength; i++)
        {
            if (UserDataManager.RoleCoin[i] == paycoin)
            {
                return i + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Pays the reward, then checks ad state at once, which re-enables the button or restarts
    /// polling.
    /// </summary>
    void OnAdRewardCallback()
    {
        OnVideoAdWatched();
        canRequestAdState = false;
        CheckAdStateAndSetButton();
    }

    /// <summary>
    /// A failed or skipped ad only restarts the music and pays nothing.
    /// </summary>
    void OnAdRewardFalseCallback()
    {
        if (bg_Audio != null)
        {
            bg_Audio.Play();
        }
    }

    public void ShowGPLeaderBoards() {
        PrironorSDK.ShowLeaderBoard();
    }

    public void ShowAchievements() {
        PrironorSDK.ShowAchievements();
    }
}

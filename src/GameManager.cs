/*
 * Runs one play session of a vertical climbing game. Start spawns the selected role and a random
 * first level segment. While input is held, FixedUpdate applies thrust. LateUpdate keeps adding
 * segments and backgrounds above the player as the score grows, and does the one-time end-of-run
 * bookkeeping. Death processing freezes time and records results; Update then shows the death UI
 * after a real-time delay. Revives, paid or ad-rewarded, and resuming from pause all go through
 * the same countdown sequence, whose completion branches on resetState. AndroidBack is shared by
 * nearly every screen handler and decides what the Android back key does.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Cached singleton, filled lazily by the Instance getter.
    /// </summary>
    private static GameManager instance = null;

    /// <summary>
    /// Horizontal range that LateUpdate clamps the player's x position into, every frame.
    /// </summary>
    public Boundary boundary;

    /// <summary>
    /// OnEnter uses this as the x component of the thrust; its sign comes from dir.
    /// </summary>
    public float VPower = 10f;

    /// <summary>
    /// OnEnter uses this as the y component of the thrust, upward in both directions.
    /// </summary>
    public float HPower = 10f;

    /// <summary>
    /// Multiplies the player's x velocity to get a z rotation, which is clamped to ±45 degrees. For
    /// example, vx 3 with Tilt 1 gives -3 degrees.
    /// </summary>
    public float Tilt = 1f;

    [HideInInspector]
    public Rigidbody2D Player;

    [HideInInspector]
    public Animator Player_Anim;

    public Transform Ground;

    [HideInInspector]
    public AudioSource death_Audio;

    public Text txtGameCoin;

    public RectTransform Panel_Shop;

    public GameObject AdGetGameCoin;

    public GameObject AdMax;

    public Text txtADGameCoin;

    public Text txtGameScore;

    public Text txtLvInfo;

    public Text txtDeathScore;

    public Text txtPayRevive;

    public GameObject btnRevive;

    /// <summary>
    /// Static, so it survives scene reloads; Start and ReviveGame reset it to false.
    /// </summary>
    public static bool isOver = false;

    public GameObject StartRecord;

    public GameObject StopRecord;

    public GameObject Panel_Game;

    public GameObject Panel_Pause;

    public GameObject Panel_Death;

    public GameObject IsMaxScore;

    /// <summary>
    /// Thrust direction; true pushes right. OnUp flips it on every release, so consecutive taps
    /// alternate sides.
    /// </summary>
    private bool dir = false;

    /// <summary>
    /// Set by OnDown and cleared by OnUp; while it is true, FixedUpdate calls OnEnter every physics
    /// step.
    /// </summary>
    private bool hold = false;

    /// <summary>
    /// Highest height reached this run. It never decreases, so falling back down does not lower it.
    /// </summary>
    public int score = 0;

    /// <summary>
    /// Coins for the current run. Death processing adds them to the saved GameCoin and then zeroes
    /// them.
    /// </summary>
    public static int coin = 0;

    /// <summary>
    /// Shown to the player as "LvNum-ChildLvNum" in txtLvInfo each time a segment is spawned.
    /// </summary>
    private int LvNum = 0;

    private int ChildLvNum = 0;

    public GameObject StartBGLeft;

    public GameObject StartBGRight;

    public GameObject[] LevelArray;

    public GameObject[] LevelBG;

    /// <summary>
    /// Player y plus 5, truncated toward zero by the int cast. For example, y 12.7 gives 17.
    /// </summary>
    private int height = 0;

    /// <summary>
    /// Arms the death block in LateUpdate so it runs once per death; ReviveGame re-arms it.
    /// </summary>
    private bool OverOp = false;

    /// <summary>
    /// Set when death processing finishes. Update waits 1.5 seconds of real time after TempTime and
    /// then shows the death UI. Real time is needed because timeScale is 0 by then.
    /// </summary>
    private bool Recovery = false;

    private float TempTime = 0;

    /// <summary>
    /// Level segments in spawn order. When a fourth is added, the oldest is destroyed after a 5
    /// second delay. Start seeds it with the scene's LV_0, so that object counts toward the cap.
    /// </summary>
    private Queue<GameObject> objLvQueue = new Queue<GameObject>();

    /// <summary>
    /// Background objects, capped at three like the segment queue. The oldest is destroyed after 3
    /// seconds.
    /// </summary>
    private Queue<GameObject> objLvBGQueue = new Queue<GameObject>();

    /// <summary>
    /// LevelArray indices of spawned segments, not counting index 4. At death, every entry except
    /// the last is passed to UnlockAchievement.
    /// </summary>
    private ArrayList objPassLvNum = new ArrayList();

    private AudioSource bg_Audio;

    public static bool IsOpenAnim = false;

    public LSApi lsapi;

    /// <summary>
    /// Readiness of ad placement 0, which backs the free revive button.
    /// </summary>
    private bool isAdReady = false;

    /// <summary>
    /// Set by RefreshQuestState when the retry timer runs out. Update consumes it to check ad
    /// readiness once more.
    /// </summary>
    private bool canRequestAdState = false;

    public Button freeReviveButton;

    public Button lookAdButton;

    [HideInInspector]
    public string blockid = string.Empty;

    private bool isShopAdReady = false;

    /// <summary>
    /// Seconds of wall-clock time CheckTimer waits before it allows another ad readiness check.
    /// </summary>
    private double timeout = 3f;

    private bool isSharePanelShowing = false;

    public Text shareText;

    /// <summary>
    /// Chooses which ad placement Update polls (REBORN for 0, SHOP for 1). It also decides whether
    /// a finished countdown resumes from pause or revives.
    /// </summary>
    private ResetState resetState;

    /// <summary>
    /// Countdown images faded in turn by PlayCountDown; indices 0 to 2 are used.
    /// </summary>
    public Image[] obj_CountDown;

    private Sequence countdownSeq;

    public Button button_unlockAllRole;

    public GameObject ObjBox;

    public Text txtBoxProgress;

    public Image ImgBoxProgress;

    public Image ImgBox;

    public GameObject BoxPanel;

    public GameObject BoxPanelImgBox;

    public GameObject BoxPanelImgBoxOpen;

    public GameObject BoxPanelImgBoxOpenBG;

    public GameObject BoxPanelImgBoxOpen_Coin;

    public GameObject BoxPanelImgBoxOpen_Role;

    public Text BoxPanelBoxCoin;

    /// <summary>
    /// Height each LevelArray index adds to LvIndex, using the same indices as LevelArray. For
    /// example, index 1 advances the next spawn point by 154.
    /// </summary>
    private int[] LvLength = { 156, 154, 160, 153, 12, 150, 150, 117, 119 };

    /// <summary>
    /// Part of this run's score already credited to OpenBoxScore. Each death after a revive
    /// therefore credits only the new gain.
    /// </summary>
    private int BoxScore = 0;

    /// <summary>
    /// Back-key mode. 0 pauses, 1 returns to the main scene, 2 hides the shop, 3 hides the box
    /// panel and 4 starts the countdown. Any other value, such as the starting 5 or 5 during the
    /// countdown, does nothing.
    /// </summary>
    private int AndroidBack = 5;

    /// <summary>
    /// The first three entries are unlocked at score thresholds of 500, 1000 and 2000. The last
    /// three receive step counts for the three groups of passed segments.
    /// </summary>
    private string[] AIds = { 
                                     "<achievement-id-1>",
                                     "<achievement-id-2>",
                                     "<achievement-id-3>",
                                     "<achievement-id-4>",
                                     "<achievement-id-5>",
                                     "<achievement-id-6>" };

    /// <summary>
    /// Y position where the next segment is placed. A new segment spawns once score exceeds LvIndex
    /// - 11.
    /// </summary>
    public int LvIndex = 156;

    /// <summary>
    /// Cycles 1, 2, 3 and then the default branch, which resets it so that ++ gives 1 again.
    /// Together with LateUpdate this forms a four-segment loop: index 4 on background 1, index 5 or
    /// 6 on background 2, index 7 or 8 on background 3, then index 0 to 3 on background 0.
    /// </summary>
    public int LvType = 1;

    private bool isTimerActive = false;

    /// <summary>
    /// Wall-clock seconds accumulated by CheckTimer since StartTimer.
    /// </summary>
    private double elapsedTime = 0; //BETWEEN TIMERS

    /// <summary>
    /// Absolute clock reading, in seconds since DateTime.MinValue, from the previous CheckTimer
    /// call.
    /// </summary>
    private double lasttime = 0; //DETERMINES LAST TIME RECORDED

    /// <summary>
    /// Tag used by CheckObstacleSound to find obstacles whose audio must be paused.
    /// </summary>
    public string currentMonsterName;

    public GameObject mrgMan;

    public GameObject mrgAd;

    public Font cntFont;

    public Font SkyLanternFont;

    private GameObject wind;

    /// <summary>
    /// Coin cost of the nth paid revive, indexed by ReviveIndex. For example, the first costs 10
    /// and the third costs 40. After all ten are used, the revive button is disabled.
    /// </summary>
    private int[] ReviveCoin = { 10, 20, 40, 80, 100, 100, 100, 100, 100, 100 };

    /// <summary>
    /// Coins granted for the nth shop ad watched today, indexed by the saved ADCount. There are at
    /// most ten per day.
    /// </summary>
    private int[] ADCoin = { 25, 30, 35, 40, 45, 50, 55, 60, 65, 70 };

    /// <summary>
    /// Obstacle sources paused by CheckObstacleSound; TryPlayMonsterAudio resumes them after the
    /// countdown.
    /// </summary>
    private List<AudioSource> moveObstacleAudioPlayingArray = new List<AudioSource>();

    /// <summary>
    /// Ignores repeated OnDown calls until OnUp releases it, so a press is handled only once.
    /// </summary>
    private bool OpLock;

    /// <summary>
    /// Number of paid revives used this run. It selects the cost from ReviveCoin.
    /// </summary>
    private int ReviveIndex;

    /// <summary>
    /// Returns the cached instance or searches the scene once. The result stays null if no
    /// GameManager exists.
    /// </summary>
    public static GameManager Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            return instance;
        }
    }

    private void StartTimer()
    {
        // Clears the accumulated time before reading the clock, so the timeout counts from this
        // call.
        elapsedTime = 0;
        // Uses DateTime rather than Unity's Time so the timer keeps running while timeScale is 0.
        lasttime = System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds;
        isTimerActive = true;
    }

    private void StopTimer() {
        elapsedTime = 0;
        isTimerActive = false;
        // Ending the timer sets canRequestAdState, which makes Update re-check ad readiness on a
        // later frame.
        RefreshQuestState();
    }

    private void CheckTimer()
    {
        if (isTimerActive)
        {
            // Adds the wall-clock time since the previous call. For example, calls 0.016 s apart
            // add 0.016 each frame until elapsedTime passes 3.
            elapsedTime += System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds - lasttime;
            lasttime = System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds;
        }

        // When the timer is inactive, elapsedTime stays 0 and this never fires. An ad that is not
        // ready is therefore re-polled about every 3 seconds: StartTimer, timeout, StopTimer,
        // flag, Update re-check, StartTimer again.
        if (elapsedTime > timeout)
        {
            StopTimer();
        }
    }

    void Start() {
        // Loads the role prefab named after the saved CurrentRole. The player's Rigidbody2D,
        // Animator and AudioSource all come from this instance.
        GameObject CurrentRole = Instantiate(Resources.Load("Prefab/Player/Role_"+UserDataManager.Instance.CurrentRole)) as GameObject;
        // The first segment is drawn only from indices 0, 1 and 3, and LvIndex is set to its
        // length. For example, 3 gives LvIndex 153.
        int[] Level = { 0, 1, 3 };
        int number = Level[Random.Range(0, Level.Length)];
        if (LevelArray.Length > 0 && LevelBG.Length > 0) {
            Instantiate(LevelArray[number], Vector3.zero, Quaternion.identity);
            LvIndex = LvLength[number];
            objPassLvNum.Add(number);
        }
        Player = CurrentRole.GetComponent<Rigidbody2D>();
        Player_Anim = CurrentRole.GetComponentInChildren<Animator>();
        death_Audio = CurrentRole.GetComponent<AudioSource>();
        // Static state carries over from the previous scene, so it is reset here.
        isOver = false;
        OverOp = true;
        Recovery = false;
        coin = 0;
        // Shows the saved coin total. The per-run coin counter starts at zero.
        txtGameCoin.text = UserDataManager.Instance.GameCoin.ToString();

        GameObject objBG = GameObject.FindGameObjectWithTag("AudioManager");
        if (objBG != null) {
            bg_Audio = objBG.GetComponent<AudioSource>();
        }

        // Shows the start or stop record button to match the current recording state. Both are
        // hidden when replay is not supported.
        if (ReplayManager.IsSupportReplay()) {
            if (!ReplayManager.RecordState) {
                StartRecord.SetActive(true);
                StopRecord.SetActive(false);
            }
            else {
                StartRecord.SetActive(false);
                StopRecord.SetActive(true);
            }
        }
        else {
            StartRecord.SetActive(false);
            StopRecord.SetActive(false);
        }
        Debug.Log("StartGame");

        if (IsOpenAnim) {
            StartBGLeft.SetActive(true);
            StartBGRight.SetActive(true);
            Sequence sequence = DOTween.Sequence();
            // Each start panel slides out sideways by three quarters of the screen width plus 10.
            // For example, width 640 gives 490. The back key stays disabled (AndroidBack 5) until
            // the slide completes.
            float distance = (UserDataManager.width / 4f) * 3 + 10;
            sequence.Insert(0, StartBGLeft.transform.DOLocalMoveX(-distance, 0.5f));
            sequence.Insert(0, StartBGRight.transform.DOLocalMoveX(distance, 0.5f));
            sequence.OnComplete(() => {
                AndroidBack = 0;
            }
            );
        }
        else {
            StartBGLeft.SetActive(false);
            StartBGRight.SetActive(false);
            AndroidBack = 0;
        }

        int ADCount = 0;
        // Today's date as an int. A mismatch with the saved ADTime means a new day, so the ad
        // count is reset.
        int ADTime = TimeTools.ConvertDateTimeInt(System.DateTime.Now.Date);
        if (UserDataManager.Instance.ADTime != ADTime) {
            UserDataManager.Instance.ADCount = 0;
            UserDataManager.Instance.ADTime = ADTime;
            UserDataManager.Instance.Save();
        }
        else {
            ADCount = UserDataManager.Instance.ADCount;
        }

        // After ten ads today the ad button is replaced by the max notice. Otherwise it shows the
        // reward for the next ad, such as 25 for the first.
        if (ADCount >= 10) {
            AdGetGameCoin.SetActive(false);
            AdMax.SetActive(true);
        }
        else {
            txtADGameCoin.text = ADCoin[ADCount].ToString();
        }
        // Box progress restarts at the first box on each new day.
        if (UserDataManager.Instance.LastOpenBoxTime != ADTime) {
            UserDataManager.Instance.OpenBoxIndex = 0;
            UserDataManager.Instance.LastOpenBoxTime = ADTime;
            UserDataManager.Instance.Save();
        }
        objLvQueue.Enqueue(GameObject.Find("LV_0"));
        objLvBGQueue.Enqueue(GameObject.Find("LV_A_BG"));

        // Preloads placement 0 (pause and death) and placement 1 (shop).
        if (lsapi != null) {
            lsapi.PreloadInterstitialAd(0);
            lsapi.PreloadInterstitialAd(1);
        }

        isTimerActive = false;
        // Labels start at 1-1. The default branch in LateUpdate bumps LvNum when the four-segment
        // loop wraps.
        LvNum = 1;
        ChildLvNum = 1;
        InitMrpAd();
    }

    void Update() {
        // Waits 1.5 s of real time after death processing before opening the death UI, then clears
        // Recovery so it opens only once.
        if (Recovery && Time.realtimeSinceStartup - TempTime > 1.5f) {
            Recovery = false;
            ShowDeathUI();
        }

        // Re-checks revive ad readiness only on the death screen, and only after the retry timer
        // has set the flag.
        if (resetState == ResetState.REBORN && !isAdReady && canRequestAdState) {
            canRequestAdState = false;
            CheckAdStateAndSetButton();
        }

        CheckTimer();

        // The same retry handshake as above, for the shop's ad placement.
        if (resetState == ResetState.SHOP && !isShopAdReady && canRequestAdState) {
            canRequestAdState = false;
            CheckShopAdStateAndSetButton();
        }

        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // Each screen that opens sets AndroidBack, so the back key always closes or leaves
                // the topmost screen.
                switch (AndroidBack) {
                    case 0:
                        PauseGame();
                        break;
                    case 1:
                        BackMain();
                        break;
                    case 2:
                        HideShop();
                        break;
                    case 3:
                        HideBoxPanel();
                        break;
                    case 4:
                        PlayCountDown();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void CheckAdStateAndSetButton()
    {
        // Placement 0 backs the free revive. The timer re-polls it until it becomes ready.
        isAdReady = lsapi.isAdPlayable(0);
        if (!isAdReady) {
            freeReviveButton.interactable = false;
            StartTimer();
        } else{
            freeReviveButton.interactable = true;
            StopTimer();
        }
    }

    private void CheckShopAdStateAndSetButton() {
        // Placement 1 backs the shop's coin ad. Once it is ready, the button is enabled and
        // polling stops.
        isShopAdReady = lsapi.isAdPlayable(1);
        if (!isShopAdReady) {
            StartTimer();
        } else {
            lookAdButton.interactable = true;
            StopTimer();
        }
    }

    public void RefreshQuestState()
    {
        // Update consumes this flag to run exactly one readiness check.
        canRequestAdState = true;
    }

    void FixedUpdate() {
        // Thrust is applied in physics steps so it is independent of frame rate while the button
        // is held.
        if (hold) {
            OnEnter();
        }
    }

    void LateUpdate() {
        // Keeps the player within the horizontal boundary before the score, spawning and camera
        // use its position.
        Player.transform.position = new Vector3(Mathf.Clamp(Player.transform.position.x, boundary.xMin, boundary.xMax), Player.transform.position.y, Player.transform.position.z);
        height = (int)Player.transform.position.y + 5;
        if (height > score) {
            score = height;
            txtGameScore.text = score.ToString();
        }
        // Spawns at most one segment per frame, once score is within 11 of the next spawn point.
        // For example, LvIndex 154 triggers at score 144.
        if (score > LvIndex - 11) {
            int LvRand;
            switch (LvType) {
                case 1:
                    // Index 4 is the short 12-unit segment, and it is never added to objPassLvNum.
                    LvRand = 4;
                    break;
                case 2:
                    LvRand = Random.Range(5, 7);
                    ChildLvNum++;
                    break;
                case 3:
                    LvRand = Random.Range(7, 9);
                    ChildLvNum++;
                    break;
                default:
                    // Setting 0 here and incrementing below leaves LvType at 1 for the next spawn.
                    // LvNum advances and ChildLvNum starts again at 1.
                    LvType = 0;
                    LvRand = Random.Range(0, 4);
                    LvNum++;
                    ChildLvNum = 1;
                    break;
            }
            if (LevelArray.Length > 0) {
                objLvQueue.Enqueue(Instantiate(LevelArray[LvRand], new Vector3(0, LvIndex, 0), Quaternion.identity));
                if (LvRand != 4) {
                    objPassLvNum.Add(LvRand);
                }

                if (objLvQueue.Count > 3) {
                    Destroy(objLvQueue.Dequeue(), 5);
                }
            }

            if (LevelBG.Length > 0) {
                // LvType is read here before it is incremented, so the background index matches
                // the case that chose LvRand.
                GameObject NewLevelBG = Instantiate(LevelBG[LvType], new Vector3(0, LvIndex, 0), Quaternion.identity);
                objLvBGQueue.Enqueue(NewLevelBG);
                BGManager newLevelManager = NewLevelBG.GetComponent<BGManager>();
                // The background spans from this spawn point to 11.36 below the next one. For
                // example, with LvIndex 154 and index 4 (length 12), MinY is 154 and MaxY is
                // 154.64.
                newLevelManager.MinY = LvIndex;
                LvType++;
                LvIndex += LvLength[LvRand];
                newLevelManager.MaxY = LvIndex - 11.36f;

                if (objLvBGQueue.Count > 3) {
                    Destroy(objLvBGQueue.Dequeue(), 3);
                }
            }

            txtLvInfo.text = LvNum +"-"+ ChildLvNum;
        }

        // Runs once per death: isOver starts it, and OverOp is cleared at the end of this block.
        if (isOver && OverOp) {
            if (UserDataManager.Instance.SoundOnOff) {
                death_Audio.mute = false;
                death_Audio.Play();
            }
            if (bg_Audio != null) {
                bg_Audio.Stop();
            }
            TempTime = Time.realtimeSinceStartup;
            txtDeathScore.text = score.ToString();

            ReportScore("com.example.darkknight.skylantern.leaderboard", score);

            // Freezing time stops physics and scaled tweens. The death UI timing above relies on
            // realtimeSinceStartup for this reason.
            Time.timeScale = 0f;
            Player_Anim.SetTrigger("Death");

            int MaxScore = UserDataManager.Instance.MaxScore;
            // Adds the run's coins to the saved total. The run counter is cleared so they cannot
            // be added twice.
            int GameCoin = UserDataManager.Instance.GameCoin+ coin;
            coin = 0;

            //////play games services
            if (score >= 500)
            {
                PrironorSDK.UnlockAchievements(AIds[0]);
            }

            if (score >= 1000)
            {
                PrironorSDK.UnlockAchievements(AIds[1]);
            }

            if (score >= 2000)
            {
                PrironorSDK.UnlockAchievements(AIds[2]);
            }

            // The most recently spawned entry is left out. Each returned index is counted into one
            // of three groups: below 4, 5 or 6, and 7 or 8.
            if (objPassLvNum.Count > 1)
            {
                ArrayList lvNumArray = new ArrayList();
                for (int i = 0; i < objPassLvNum.Count - 1; i++)
                {
                    lvNumArray.Add(objPassLvNum[i]);
                }
                ArrayList passLevelArray = UserDataManager.Instance.UnlockAchievement(lvNumArray);
                if (passLevelArray != null)
                {
                    int count1 = 0;
                    int count2 = 0;
                    int count3 = 0;
                    for (int i = 0; i < passLevelArray.Count; i++)
                    {
                        if((int)passLevelArray[i]<4){
                            count1++;
                        }
                        else if ((int)passLevelArray[i] == 5||(int)passLevelArray[i] == 6)
                        {
                            count2++;
                        }
                        else if ((int)passLevelArray[i] == 7 || (int)passLevelArray[i] == 8)
                        {
                            count3++;
                        }
                    }

                    if(count1 > 0){
                        PrironorSDK.UnlockAchievementsSteps(AIds[3],count1);
                    }
                    if (count2 > 0)
                    {
                        PrironorSDK.UnlockAchievementsSteps(AIds[4], count2);
                    }
                    if (count3 > 0)
                    {
                        PrironorSDK.UnlockAchievementsSteps(AIds[5], count3);
                    }
                }
            }

            // A new best score is saved and submitted. Otherwise the best-score marker is hidden.
            if (score > MaxScore) {
                IsMaxScore.SetActive(true);
                UserDataManager.Instance.MaxScore = score;
                PrironorSDK.CommitScoreLeaderBoard(score);
            }
            else {
                IsMaxScore.SetActive(false);
            }

            UserDataManager.Instance.LastScore = score;
            UserDataManager.Instance.GameCoin = GameCoin;
            UserDataManager.Instance.GameCount++;
            UserDataManager.Instance.Save();
            OverOp = false;
            Recovery = true;

            // Pauses looping obstacle sounds so they stay silent while the game is frozen.
            CheckObstacleSound();
        }
        // Tilts the player against its horizontal velocity, limited to ±45 degrees.
        Player.transform.rotation = Quaternion.Euler(0, 0, Mathf.Clamp(Player.velocity.x * -Tilt, -45, 45));
        // The camera follows the player but never drops below y 0. Past score 15, the ground is
        // moved up to 20.67 below the score.
        if (Player.position.y > 0) {
            Camera.main.transform.position = new Vector3(Player.position.x, Player.position.y, Camera.main.transform.position.z);
            if (score > 15) {
                Ground.position = new Vector3(0, score - 20.67f, 0);
            }
        }
        else {
            Camera.main.transform.position = new Vector3(Player.position.x, 0, Camera.main.transform.position.z);
        }
    }

    private void CheckObstacleSound()
    {
        // The list holds only the sources paused by the latest call.
        moveObstacleAudioPlayingArray.Clear();

        if (!string.IsNullOrEmpty(currentMonsterName))
        {
            UnityEngine.Debug.Log("monstername:" + currentMonsterName);
            GameObject[] objs = GameObject.FindGameObjectsWithTag(currentMonsterName);

            if (objs != null)
            {
                foreach (GameObject obj in objs)
                {
                    AudioSource audio = obj.GetComponent<AudioSource>();
                    // Only sources that are playing are paused and recorded, so
                    // TryPlayMonsterAudio restarts only what was audible.
                    if (audio != null && audio.isPlaying)
                    {
                        moveObstacleAudioPlayingArray.Add(audio);
                        audio.Pause();
                    }
                }
            }
        }
    }

    public void ShowFall() {
        Time.timeScale = 1;
    }

    public void ShowDeathUI() {
        AndroidBack = 1;
        // Clamps the index so the label can still show a cost after all paid revives are used. For
        // example, ReviveIndex 12 shows 100, and the condition below disables the button.
        int CoinIndex = ReviveIndex >= ReviveCoin.Length ? ReviveCoin.Length - 1 : ReviveIndex;

        txtPayRevive.text = ReviveCoin[CoinIndex].ToString();
        if (UserDataManager.Instance.GameCoin < ReviveCoin[CoinIndex] || ReviveIndex >= ReviveCoin.Length) {
            btnRevive.GetComponent<Button>().interactable = false;
            btnRevive.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.5f);
        }
        else {
            btnRevive.GetComponent<Button>().interactable = true;
            btnRevive.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1);
        }

        GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        Panel_Game.SetActive(false);
        Panel_Pause.SetActive(false);
        Panel_Death.SetActive(true);

        // Credits only the score gained since the last credit. For example, dying at 300 adds 300;
        // reviving and dying at 450 adds 150 more.
        UserDataManager.Instance.OpenBoxScore += score - BoxScore;
        BoxScore = score;

        if (UserDataManager.Instance.OpenBoxIndex < UserDataManager.Instance.boxAwaredList.Count) {
            // Looks up the box whose Id equals the saved OpenBoxIndex.
            BoxAward DataOfOpenBox = UserDataManager.Instance.boxAwaredList.Find(p => p.Id == UserDataManager.Instance.OpenBoxIndex);

            // The shown progress is capped at the box's target. For example, 180 of 150 shows as
            // 150/150.
            txtBoxProgress.text = DataOfOpenBox.Score < UserDataManager.Instance.OpenBoxScore ? DataOfOpenBox.Score + "/" + DataOfOpenBox.Score : UserDataManager.Instance.OpenBoxScore + "/" + DataOfOpenBox.Score;
            ImgBoxProgress.fillAmount = (float)UserDataManager.Instance.OpenBoxScore / DataOfOpenBox.Score;
            if (ImgBoxProgress.fillAmount >= 1)
            {
                // Once full, the box shakes endlessly. SetUpdate(true) lets the shake run while
                // timeScale is 0.
                ImgBox.transform.DOShakePosition(1, new Vector3(0, 5, 0), 10, 90, false).SetEase(Ease.Linear).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
            }
        }
        else {
            ObjBox.SetActive(false);
        }

        if (isSharePanelShowing) 
        {
            HideSharePanel();
        }

        lsapi.ShowInterstitialAd(1);

        // Switches Update's polling to the revive ad. If the ad is not ready yet, the timer
        // starts.
        resetState = ResetState.REBORN;
        isAdReady = lsapi.isAdPlayable(0);
        if (isAdReady) {
            freeReviveButton.interactable = true;
        } else {
            freeReviveButton.interactable = false;
            StartTimer();
        }
    }

    public void OnDown() {
        if (OpLock) {
            return;
        }
        // The lock is taken before the isOver check, so OnUp must run to clear it even after
        // death.
        OpLock = true;
        if (isOver) {
            return;
        }
        // Zeroes momentum so each press starts its push from rest.
        Player.velocity = new Vector2(0, 0);
        Player.angularVelocity = 0;
        hold = true;
        UVScroller.tempTime = Time.time;

        if (wind != null)
        {
            Destroy(wind);
        }

        // Replaces any previous wind effect with a new one 1.2 units below the player, on the side
        // matching dir.
        if (dir) {
           wind=Instantiate(Resources.Load("Prefab/WindRight")) as GameObject;
           wind.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y - 1.2f, Player.transform.position.z);
        }
        else {
            wind = Instantiate(Resources.Load("Prefab/WindLeft")) as GameObject;
            wind.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y - 1.2f, Player.transform.position.z);
        }
    }

    public void OnEnter() {
        if (isOver) {
            return;
        }
        // Thrust is applied only while both velocity components stay below 4, which caps the
        // speed. For example, vx 4.2 stops the push until friction or gravity slows the player.
        if (Mathf.Abs(Player.velocity.x) < 4) {
            if (Mathf.Abs(Player.velocity.y) < 4) {
                if (dir) {
                    Player.AddForce(new Vector2(VPower, HPower));

                }
                else {
                    Player.AddForce(new Vector2(-VPower, HPower));

                }
            }
        }
    }

    public void OnUp() {
        OpLock = false;
        if (isOver) {
            return;
        }
        // Each release reverses the next push, so taps alternate left and right.
        dir = !dir;
        hold = false;
    }

    public void PauseGame() {
        // Acts only during play (AndroidBack 0), so focus changes or back presses on other screens
        // do not reopen the pause menu.
        if (AndroidBack == 0) {
            CheckObstacleSound();

            if (countdownSeq != null)
            {
                // Pausing during a countdown cancels it and hides the digits. A revive countdown
                // keeps REBORN, so resuming still ends in ReviveGame and not ContinueGame.
                if (countdownSeq.IsPlaying())
                {
                    countdownSeq.Kill();
                    foreach (Image item in obj_CountDown)
                    {
                        item.color = new Color(255, 255, 255, 0);
                    }

                    if (resetState == ResetState.REBORN)
                        resetState = ResetState.REBORN;
                    else
                        resetState = ResetState.PAUSE;
                }
                else
                {
                    resetState = ResetState.PAUSE;
                }
            }
            else
            {
                resetState = ResetState.PAUSE;
            }

            Panel_Game.SetActive(false);
            Panel_Pause.SetActive(true);
            Panel_Death.SetActive(false);
            GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
            Debug.Log("PauseGame");
            Time.timeScale = 0;
            // While paused, the back key starts the resume countdown.
            AndroidBack = 4;

            lsapi.ShowInterstitialAd(0);
        }
    }

    public void ContinueGame() {
        Debug.Log("ContinueGame");
        // Restores normal time and returns the back key to pause mode.
        Time.timeScale = 1;
        AndroidBack = 0;
    }

    /// <summary>
    /// Revive the game without pay
    /// </summary>
    public void FreeReviveGame() {
        // The back key is set to the countdown before showing the ad. If no ad can play, it is set
        // back to the death screen's mode.
        AndroidBack = 4;
        Debug.Log("testlog-call showvideoAd");
        if (lsapi.isAdPlayable(0))
        {
            // Registers the death-screen callbacks, so a reward starts the countdown and a failed
            // reward returns to the death screen.
            lsapi.SetRewardCallback(OnAdRewardCallbackInDeathPanel);
            lsapi.SetRewardFalseCallback(OnAdRewardFalseCallbackInDeathPanel);

            blockid = lsapi.ShowVideoAd(0);
        }
        else
        {
            AndroidBack = 1;
        }
    }

    public void PayReviveGame() {
        // The cost is read before ReviveIndex is incremented. For example, the first paid revive
        // costs 10 and the next costs 20. The coin balance is not checked here; the button state
        // set by ShowDeathUI and IsShowRevive gates it.
        AndroidBack = 4;

        if (ReviveIndex >= ReviveCoin.Length)
            return;

        int GameCoin = UserDataManager.Instance.GameCoin - ReviveCoin[ReviveIndex];
        ReviveIndex++;
        UserDataManager.Instance.GameCoin = GameCoin;
        txtGameCoin.text = GameCoin.ToString();
        UserDataManager.Instance.Save();

        PlayCountDown();
    }

    private void ReviveGame() {
        Debug.Log("ReviveGame");
        isOver = false;
        // Makes the player invulnerable. GodUndo clears this after 3 seconds of scaled time, which
        // runs because timeScale is set to 1 below.
        Player.GetComponentInChildren<PlayerManager>().God = true;
        // Re-arms the death block in LateUpdate for the next death.
        OverOp = true;
        Recovery = false;
        Player_Anim.SetTrigger("Revive");
        if (bg_Audio != null) {
            bg_Audio.Play();
        }
        Player.velocity = new Vector2(0, 0);
        Player.angularVelocity = 0;
        hold = false;
        Time.timeScale = 1;
        AndroidBack = 0;

        Invoke("GodUndo", 3);
    }

    public void GodUndo() {
        Player.GetComponentInChildren<PlayerManager>().God = false;
    }

    public void ResetGame() {
        Debug.Log("ResetGame");
        Time.timeScale = 1;
        // Clears the static flag so the reloaded scene skips the start-panel slide.
        IsOpenAnim = false;
        SceneManager.LoadScene("Game");
    }

    public void BackMain() {
        Debug.Log("BackMain");
        Time.timeScale = 1;
        SceneManager.LoadScene("Main");
    }

    public void StartRecording() {
        if (!ReplayManager.RecordState) {
            ReplayManager.StartRecording();
        }
    }

    public void StopRecording() {
        if (ReplayManager.RecordState) {
            ReplayManager.StopRecording();
        }
    }

    public void ShowShop() {
        // Polling moves to the shop ad placement while the shop is open.
        AndroidBack = 2;
        resetState = ResetState.SHOP;
        isShopAdReady = lsapi.isAdPlayable(1);
        if (!isShopAdReady) {
            StartTimer();
        } else {
            lookAdButton.interactable = true;
        }

        Panel_Shop.gameObject.SetActive(true);
        // SetUpdate(true) lets the slide run while time is frozen on the death screen.
        Panel_Shop.DOLocalMoveY(0, 0.1f).SetUpdate(true);
    }

    public void HideShop() {
        AndroidBack = 1;
        // Returns polling to the revive ad and slides the shop off screen, deactivating it when
        // the slide finishes.
        resetState = ResetState.REBORN;
        Panel_Shop.DOLocalMoveY(-1136, 0.1f).SetUpdate(true).OnComplete(() => {
            Panel_Shop.gameObject.SetActive(false);
        });
    }

    public void LookAD() {
        int ADTime = TimeTools.ConvertDateTimeInt(System.DateTime.Now.Date);
        // On the same day, the ad is shown only if fewer than ten were watched and placement 1 is
        // ready. On a new day the count is reset first.
        if (UserDataManager.Instance.ADTime == ADTime) {
            int ADCount = UserDataManager.Instance.ADCount;
            if (ADCount < 10 && lsapi.isAdPlayable(1)) {
                blockid = lsapi.ShowVideoAd(1);
                lsapi.SetRewardCallback(OnAdRewardCallbackInShopPanel);
                bg_Audio.Stop();
            }
            else {
            }
        }
        else {
            UserDataManager.Instance.ADCount = 0;
            UserDataManager.Instance.ADTime = ADTime;
            UserDataManager.Instance.Save();
            blockid = lsapi.ShowVideoAd(1);
            lsapi.SetRewardCallback(OnAdRewardCallbackInShopPanel);
            bg_Audio.Stop();
        }
    }

    private void OnVideoAdWatched() {
        Debug.Log("OnVideoAdWatched");
        bg_Audio.Play();
        int ADCount = UserDataManager.Instance.ADCount;
        int GameCoin = UserDataManager.Instance.GameCoin;

        // Awards the amount for this ad's position in the day, then increments the count. For
        // example, ADCount 2 gives 35.
        GameCoin += ADCoin[ADCount];

        ADCount++;
        UserDataManager.Instance.ADCount = ADCount;
        UserDataManager.Instance.GameCoin = GameCoin;
        UserDataManager.Instance.Save();
        txtGameCoin.text = GameCoin.ToString();

        // At ten ads the button is swapped for the max notice. Otherwise the label shows the next
        // ad's reward.
        if (ADCount >= 10) {
            txtADGameCoin.text = ADCoin[0].ToString();
            AdGetGameCoin.SetActive(false);
            AdMax.SetActive(true);
        }
        else {
            txtADGameCoin.text = ADCoin[ADCount].ToString();
        }

        // The coin balance has changed, so whether a paid revive is affordable is re-evaluated.
        IsShowRevive();
    }

    private void IsShowRevive() {
        // Uses the same rule as ShowDeathUI. The button is disabled when coins are short or all
        // paid revives are used.
        int CoinIndex = ReviveIndex >= ReviveCoin.Length ? ReviveCoin.Length - 1 : ReviveIndex;

        if (UserDataManager.Instance.GameCoin < ReviveCoin[CoinIndex] || ReviveIndex >= ReviveCoin.Length) {
            btnRevive.GetComponent<Button>().interactable = false;
            btnRevive.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.5f);
        }
        else {
            btnRevive.GetComponent<Button>().interactable = true;
            btnRevive.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1);
        }
    }

    void ReportScore(string leaderboardId, long score)
    {
        // Scores are reported only when the Social API's local user is signed in.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardId, HandleScoreReported);
            UnityEngine.Debug.Log("testlog-reportScore,leaderboard id:" + leaderboardId + ",score:" + score.ToString());
        }
    }

    public void HandleScoreReported(bool success)
    {
        UnityEngine.Debug.Log("testlog-HandleScoreReported: success = " + success);
    }

    public void ShowSharePanel() {
        // Shows or hides the share panel by playing a state on the death panel's first child
        // Animator. The visibility flag changes only if an Animator exists.
        Animator animator = Panel_Death.GetComponentInChildren<Animator>();
        if (animator)
        {
            Debug.Log("show share panel");
            animator.Play("ShowShare");
            isSharePanelShowing = true;
        }
    }

    public void HideSharePanel() 
    {
        Animator animator = Panel_Death.GetComponentInChildren<Animator>();
        if (animator)
        {
            Debug.Log("hide share panel");
            animator.Play("HideShare");
            isSharePanelShowing = false;
        }
    }

    public void ShareToWechat()
    {
        string shareStr = string.Empty;        
        if (shareText != null)
            shareStr = shareText.text;

        // For the three listed language names, the share text is used as a format string with
        // LastScore as argument 0. For other languages, the text is sent unformatted.
        string s = shareStr;
        string curLang = Language.LanguageService.Instance.Language.Name;
        if (curLang == "Chinese" || curLang == "ChineseS" || curLang == "English")
        {
            s = string.Format(shareStr, UserDataManager.Instance.LastScore);
        } 

        PrironorSDK.ShareWechat(s);
    }

    public void ShareToSina()
    {
        string shareStr = string.Empty;
        if (shareText != null)
            shareStr = shareText.text;

        string s = shareStr;
        string curLang = Language.LanguageService.Instance.Language.Name;
        Debug.Log("TestLog-share,language is:" + curLang);
        Debug.Log("TestLog-share,shareStr is:" + s);

        if (curLang == "Chinese" || curLang == "ChineseS" || curLang == "English")
        {
            s = string.Format(shareStr, UserDataManager.Instance.LastScore);
            Debug.Log("TestLog-share,shareStr is:" + s);
        }

        PrironorSDK.ShareSina(s);
    }

    public void ShareToFacebook()
    {
        string shareStr = string.Empty;
        if (shareText != null)
            shareStr = shareText.text;

        string s = shareStr;
        string curLang = Language.LanguageService.Instance.Language.Name;
        Debug.Log("TestLog-share,language is:" + curLang);
        Debug.Log("TestLog-share,shareStr is:" + s);

        if (curLang == "Chinese" || curLang == "ChineseS" || curLang == "English") {
            s = string.Format(shareStr, UserDataManager.Instance.LastScore);
        }

        PrironorSDK.ShareFacebook(s);
    }

    public void OnCountDownPlay()
    {
        // Puts the side ad back off screen before gameplay resumes.
        ResetMrpAd();

        // A countdown started from pause resumes play. Any other state, such as REBORN, revives
        // the player.
        if (resetState == ResetState.PAUSE)
        {
            resetState = ResetState.Normal;
            ContinueGame();
        }
        else
        {
            resetState = ResetState.Normal;
            ReviveGame();
        }

        // Restarts the obstacle sounds that were paused at death or pause, then forgets them.
        TryPlayMonsterAudio();
    }

    private void TryPlayMonsterAudio()
    {
        if (moveObstacleAudioPlayingArray.Count > 0)
        {
            foreach (AudioSource audio in moveObstacleAudioPlayingArray)
            {
                audio.Play();
            }
        }

        moveObstacleAudioPlayingArray.Clear();
    }

    public void PlayCountDown()
    {
        // AndroidBack 5 matches no back-key case, so the back key does nothing during the
        // countdown.
        AndroidBack = 5;
        Debug.Log("on playcountdown");
        countdownSeq = DOTween.Sequence();
        // Runs on unscaled time so the countdown plays while timeScale is 0.
        countdownSeq.SetUpdate(true);
        countdownSeq.OnStart(() =>
        {
            Debug.Log("on playcountdown dotween start");
            Panel_Game.SetActive(true);
            Panel_Pause.SetActive(false);
            Panel_Death.SetActive(false);
            GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
        });

        // Each digit fades in for 0.25 s, holds for 0.5 s and fades out for 0.25 s, so the three
        // digits take 3 seconds in total.
        for (int i = 0; i < 3; i++)
        {
            countdownSeq.Append(obj_CountDown[i].DOFade(1.0f, 0.25f));
            countdownSeq.AppendInterval(0.5f);
            countdownSeq.Append(obj_CountDown[i].DOFade(0, 0.25f));
        }

        // Completion hands control to OnCountDownPlay. PauseGame's Kill prevents this when the
        // countdown is cancelled.
        countdownSeq.OnComplete(() =>
        {
            Debug.Log("on playcountdown dotween complete");
            OnCountDownPlay();
        });
    }

    public void ShowBoxPanel() {
        // The back-key mode is set before the checks. The panel opens only while a box remains and
        // progress is full.
        AndroidBack = 3;
        if (UserDataManager.Instance.OpenBoxIndex >= UserDataManager.Instance.boxAwaredList.Count) {
            return;
        }
        if (ImgBoxProgress.fillAmount < 1) {
            return;
        }
        BoxPanelImgBox.SetActive(true);
        BoxPanelImgBox.transform.localRotation = Quaternion.identity;
        BoxPanelImgBoxOpen.SetActive(false);
        BoxPanel.SetActive(true);
    }

    public void HideBoxPanel() {
        AndroidBack = 1;
        BoxPanel.SetActive(false);
    }

    public void OpenBoxOp() {
        if (UserDataManager.Instance.OpenBoxIndex >= UserDataManager.Instance.boxAwaredList.Count) {
            return;
        }
        if (ImgBoxProgress.fillAmount >= 1) {
            BoxAward DataOfOpenBox = UserDataManager.Instance.boxAwaredList.Find(p => p.Id == UserDataManager.Instance.OpenBoxIndex);

            int GameCoin = UserDataManager.Instance.GameCoin;
            // The first box ever opened unlocks role 2 instead of coins. Later boxes give a random
            // amount from Min to Max inclusive, because the int Range upper bound is exclusive;
            // for example, Min 10 and Max 20 gives 10 to 20.
            if (UserDataManager.Instance.FirstOpenBox) {
                BoxPanelImgBoxOpen_Coin.SetActive(false);
                BoxPanelImgBoxOpen_Role.SetActive(true);
                UserDataManager.Instance.UnlockRole(2);
            }
            else {
                BoxPanelImgBoxOpen_Coin.SetActive(true);
                BoxPanelImgBoxOpen_Role.SetActive(false);
                int Award = UnityEngine.Random.Range(DataOfOpenBox.Min, DataOfOpenBox.Max + 1);
                GameCoin += Award;
                BoxPanelBoxCoin.text = "X" + Award;
            }

            // Moves to the next box, clears the box score and stamps today's date before saving.
            UserDataManager.Instance.FirstOpenBox = false;
            UserDataManager.Instance.OpenBoxIndex++;
            UserDataManager.Instance.OpenBoxScore = 0;
            UserDataManager.Instance.GameCoin = GameCoin;
            UserDataManager.Instance.LastOpenBoxTime = TimeTools.ConvertDateTimeInt(System.DateTime.Now.Date);
            UserDataManager.Instance.Save();
            txtGameCoin.text = GameCoin.ToString();
            // If another box remains, progress is shown from 0 toward its target. Otherwise the
            // box widget is hidden.
            if (UserDataManager.Instance.OpenBoxIndex < UserDataManager.Instance.boxAwaredList.Count) {
                BoxAward NewDataOfOpenBox = UserDataManager.Instance.boxAwaredList.Find(p => p.Id == UserDataManager.Instance.OpenBoxIndex);
                txtBoxProgress.text = 0 + "/" + NewDataOfOpenBox.Score;
                ImgBoxProgress.fillAmount = 0;
                ImgBox.transform.DOKill();
                ImgBox.transform.DOShakePosition(1, new Vector3(0, 0, 0), 10, 90, false).SetEase(Ease.Linear).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
            }
            else {
                ObjBox.SetActive(false);
            }

            BoxPanelImgBox.SetActive(false);
            BoxPanelImgBoxOpen.SetActive(true);
            // Spins the opened box's background endlessly on unscaled time.
            BoxPanelImgBoxOpenBG.transform.DOLocalRotate(new Vector3(0, 0, 360), 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetUpdate(true).SetLoops(-1);
        }
    }

    public void ShowMrpAd() {
        Debug.Log("on show mrp ad");
        float w = UserDataManager.width;

        Sequence s = DOTween.Sequence();

        s.SetUpdate(true);

        // Slides mrgMan to 80 past half the width, then slides mrgAd to the centre. Each step
        // takes 1 s on unscaled time.
        s.Append(mrgMan.GetComponent<RectTransform>().DOLocalMoveX(80 + w / 2, 1f));
        s.Append(mrgAd.GetComponent<RectTransform>().DOLocalMoveX(0f, 1f));
    }

    private void ResetMrpAd() {
        float w = UserDataManager.width;
        // Parks mrgMan at half the screen width and mrgAd a full width to the right, the positions
        // ShowMrpAd animates from.
        mrgMan.GetComponent<RectTransform>().DOLocalMoveX(w/2f, 0.1f);
        mrgAd.GetComponent<RectTransform>().DOLocalMoveX(w, 0.1f);
    }

    private void InitMrpAd() {
        bool enableMrpAd = true;
        if (!enableMrpAd) {
            mrgMan.SetActive(false);
            mrgAd.SetActive(false);
        }
        else {
            // Activates both side-ad objects and places them at their starting positions.
            mrgMan.SetActive(true);
            mrgAd.SetActive(true);
            ResetMrpAd();
        }
    }

    public void VisitUrl(string url) {
        // Null or empty URLs are ignored.
        if (!string.IsNullOrEmpty(url)) {
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// 商店中获得奖励的回调
    /// </summary>
    private void OnAdRewardCallbackInShopPanel()
    {
        // Credits the watched shop ad, then re-checks whether the shop button can offer another
        // ad.
        OnVideoAdWatched();
        CheckShopAdStateAndSetButton();
    }

    /// <summary>
    /// 死亡界面中获得奖励的回调
    /// </summary>
    private void OnAdRewardCallbackInDeathPanel()
    {
        // A rewarded death-screen ad leads into the countdown, which then revives the player.
        PlayCountDown();
        CheckAdStateAndSetButton();
    }

    /// <summary>
    /// 死亡界面中未获得奖励的回调
    /// </summary>
    private void OnAdRewardFalseCallbackInDeathPanel()
    {
        // Without a reward, the back key returns to the death screen's mode and the ad button
        // state is refreshed.
        AndroidBack = 1;
        CheckAdStateAndSetButton();
    }

    private void OnApplicationFocus()
    {
        // Unity calls this on focus changes. PauseGame acts only during play, so this has no
        // effect on other screens.
        PauseGame();
        Debug.Log("执行了OnApplicationFocus");
    }

    private void OnApplicationPause()
    {
        // Only logs; pausing on lost focus is handled by OnApplicationFocus.
        Debug.Log("执行了OnApplicationPause");
    }
}

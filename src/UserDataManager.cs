using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs.
/// </summary>
public class UserDataManager
{
    private static UserDataManager instance;

    /// <summary>
    /// Price of role id i+1 at index i. Role 1 is free; a price of 10000 or more is a store role,
    /// bought as product "...role_" + price % 10000.
    /// </summary>
    public static int[] RoleCoin = new int[] { 0, 300, 600, 10001, 1200, 10002 };
    /// <summary>
    /// Store product id -> price, as the store answers it.
    /// </summary>
    public static Dictionary<string, string> DictProductInfo = new Dictionary<string, string>();
    public static float width = 640f;

    public bool SoundOnOff;
    public int GameCoin;
    public int CurrentRole;
    public int LastScore;
    public int GameCount;
    public int MaxScore;
    public int ADTime;
    public int ADCount;
    public int LastOpenBoxTime;
    public int OpenBoxIndex;
    public int OpenBoxScore;
    public bool FirstOpenBox;
    public int mrpAd;
    public string Language;
    /// <summary>
    /// The day's boxes, opened in Id order: Score is the score that fills a box, Min..Max its coins.
    /// </summary>
    public List<BoxAward> boxAwaredList = new List<BoxAward>() {
        new BoxAward() { Id = 0, Score = 200, Min = 20, Max = 50 },
        new BoxAward() { Id = 1, Score = 500, Min = 50, Max = 100 },
        new BoxAward() { Id = 2, Score = 1000, Min = 100, Max = 200 },
    };

    private List<int> unlockRoles = new List<int>();
    private List<int> passLevels = new List<int>();

    public static UserDataManager Instance
    {
        get { return instance ?? (instance = new UserDataManager()); }
    }

    public UserDataManager() {
        SoundOnOff = PlayerPrefs.GetInt("SoundOnOff", 1) == 1;
        GameCoin = PlayerPrefs.GetInt("GameCoin", 0);
        CurrentRole = PlayerPrefs.GetInt("CurrentRole", 1);
        LastScore = PlayerPrefs.GetInt("LastScore", 0);
        GameCount = PlayerPrefs.GetInt("GameCount", 0);
        MaxScore = PlayerPrefs.GetInt("MaxScore", 0);
        ADTime = PlayerPrefs.GetInt("ADTime", 0);
        ADCount = PlayerPrefs.GetInt("ADCount", 0);
        LastOpenBoxTime = PlayerPrefs.GetInt("LastOpenBoxTime", 0);
        OpenBoxIndex = PlayerPrefs.GetInt("OpenBoxIndex", 0);
        OpenBoxScore = PlayerPrefs.GetInt("OpenBoxScore", 0);
        FirstOpenBox = PlayerPrefs.GetInt("FirstOpenBox", 1) == 1;
        mrpAd = PlayerPrefs.GetInt("mrpAd", 0);
        Language = PlayerPrefs.GetString("Language", "");
        unlockRoles = ParseInts(PlayerPrefs.GetString("UnlockRoles", "1"));
        if (!unlockRoles.Contains(1)) {
            unlockRoles.Add(1);
        }
        unlockRoles.Sort();
        passLevels = ParseInts(PlayerPrefs.GetString("PassLevels", ""));
    }

    public void Save() {
        PlayerPrefs.SetInt("SoundOnOff", SoundOnOff ? 1 : 0);
        PlayerPrefs.SetInt("GameCoin", GameCoin);
        PlayerPrefs.SetInt("CurrentRole", CurrentRole);
        PlayerPrefs.SetInt("LastScore", LastScore);
        PlayerPrefs.SetInt("GameCount", GameCount);
        PlayerPrefs.SetInt("MaxScore", MaxScore);
        PlayerPrefs.SetInt("ADTime", ADTime);
        PlayerPrefs.SetInt("ADCount", ADCount);
        PlayerPrefs.SetInt("LastOpenBoxTime", LastOpenBoxTime);
        PlayerPrefs.SetInt("OpenBoxIndex", OpenBoxIndex);
        PlayerPrefs.SetInt("OpenBoxScore", OpenBoxScore);
        PlayerPrefs.SetInt("FirstOpenBox", FirstOpenBox ? 1 : 0);
        PlayerPrefs.SetInt("mrpAd", mrpAd);
        PlayerPrefs.SetString("Language", Language ?? "");
        PlayerPrefs.SetString("UnlockRoles", string.Join(",", unlockRoles));
        PlayerPrefs.SetString("PassLevels", string.Join(",", passLevels));
    }

    public int GetRoleCoin(int id) {
        return RoleCoin[id - 1];
    }

    /// <summary>
    /// The unlocked role ids, sorted; role 1 is always among them.
    /// </summary>
    public List<int> GetUnlockRoleList() {
        return new List<int>(unlockRoles);
    }

    /// <summary>
    /// Unlocks a role and saves the unlocked set at once.
    /// </summary>
    public void UnlockRole(int id) {
        if (unlockRoles.Contains(id)) {
            return;
        }
        unlockRoles.Add(id);
        unlockRoles.Sort();
        PlayerPrefs.SetString("UnlockRoles", string.Join(",", unlockRoles));
    }

    public void UnlockAllRole() {
        for (int id = 1; id <= RoleCoin.Length; id++) {
            UnlockRole(id);
        }
    }

    /// <summary>
    /// Records the level numbers (ints) passed in a game; answers those passed for the first time
    /// ever, each once, or null when there are none.
    /// </summary>
    public ArrayList UnlockAchievement(ArrayList levels) {
        ArrayList firstPassed = new ArrayList();
        foreach (object level in levels) {
            int lv = (int)level;
            if (!passLevels.Contains(lv)) {
                passLevels.Add(lv);
                firstPassed.Add(lv);
            }
        }
        if (firstPassed.Count == 0) {
            return null;
        }
        PlayerPrefs.SetString("PassLevels", string.Join(",", passLevels));
        return firstPassed;
    }

    private static List<int> ParseInts(string text) {
        List<int> list = new List<int>();
        foreach (string s in text.Split(',')) {
            int n;
            if (int.TryParse(s, out n) && !list.Contains(n)) {
                list.Add(n);
            }
        }
        return list;
    }
}

// Stand-in for the Prironor SDK (play services achievements and leaderboard, sharing, exit dialog):
// each call prints its name and arguments. Also ReplayManager, the device's screen recorder plugin,
// which answers the "PlatformCallback" object through UnitySendMessage.
using UnityEngine;

public static class PrironorSDK
{
    public static void UnlockAchievements(string id)
    {
        Debug.Log("PrironorSDK.UnlockAchievements(" + id + ")");
    }

    public static void UnlockAchievementsSteps(string id, int steps)
    {
        Debug.Log("PrironorSDK.UnlockAchievementsSteps(" + id + ", " + steps + ")");
    }

    public static void CommitScoreLeaderBoard(int score)
    {
        Debug.Log("PrironorSDK.CommitScoreLeaderBoard(" + score + ")");
    }

    public static void ShowLeaderBoard()
    {
        Debug.Log("PrironorSDK.ShowLeaderBoard()");
    }

    public static void ShowAchievements()
    {
        Debug.Log("PrironorSDK.ShowAchievements()");
    }

    public static void ShowGameExit()
    {
        Debug.Log("PrironorSDK.ShowGameExit()");
    }

    public static void ShareWechat(string text)
    {
        Debug.Log("PrironorSDK.ShareWechat(" + text + ")");
    }

    public static void ShareSina(string text)
    {
        Debug.Log("PrironorSDK.ShareSina(" + text + ")");
    }

    public static void ShareFacebook(string text)
    {
        Debug.Log("PrironorSDK.ShareFacebook(" + text + ")");
    }
}

public static class ReplayManager
{
    // Set by the game's PlatformCallback when the recorder answers.
    public static bool RecordState;

    public static bool IsSupportReplay()
    {
        return true;
    }

    public static void StartRecording()
    {
        UnityPlayer.UnitySendMessage("PlatformCallback", "StartRecordingSuccess", "");
    }

    public static void StopRecording()
    {
        UnityPlayer.UnitySendMessage("PlatformCallback", "StopRecordingSuccess", "");
    }
}

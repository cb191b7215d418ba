// Stand-in for the leaderboard server client (TournamentHelper) and its request settings (TactileRequest).
// The server's board is held in memory; the host puts entries on it.
using System;
using System.Collections.Generic;
using System.Linq;

public class TournamentHelper
{
    public class Entry
    {
        public string uid;
        public long score;
    }

    private static TournamentHelper instance;

    public static TournamentHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TournamentHelper();
            }
            return instance;
        }
    }

    private readonly List<Entry> board = new List<Entry>();

    public void AddEntry(string uid, long score)
    {
        board.Add(new Entry { uid = uid, score = score });
    }

    // Answers the whole board, best score first (equal scores keep the order they were added in).
    public void GetBoardList(string uid, Action<List<Entry>> callback)
    {
        callback(board.OrderByDescending(e => e.score).ToList());
    }
}

public static class TactileRequest
{
    public static Func<bool> IsDebug { get; private set; }
    public static int Timeout { get; private set; }
    public static int Retries { get; private set; }

    public static void Configure(Func<bool> isDebug, int timeout, int retries)
    {
        IsDebug = isDebug;
        Timeout = timeout;
        Retries = retries;
    }
}

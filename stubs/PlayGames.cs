// Stand-in for the Play Games sign-in service behind UnityEngine.Social: it signs in, and reports
// and screens reach no server; each prints a line.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate() => Console.WriteLine("[play games] platform activated");
    }
}

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("[play games] signed in");
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        /// <summary>
        /// Both reports call back with false at once and reach no server, whereas the real service
        /// passes true for a report it accepted.
        /// </summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("[play games] achievement " + achievementID + " reported at " + progress + "%");
            callback(false);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[play games] score " + score + " reported to " + board);
            callback(false);
        }

        public static void ShowLeaderboardUI() => Console.WriteLine("[play games] leaderboard screen shown");

        public static void ShowAchievementsUI() => Console.WriteLine("[play games] achievements screen shown");
    }
}

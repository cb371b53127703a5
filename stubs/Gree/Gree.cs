// Stand-in for the GREE sign-in and social SDK (namespace Gree), written from SocialManager's
// calls: a local user logs in and out, scores and achievement progress are kept in memory on this
// machine, and the dashboard and notifications are printed. As from a network service, answers
// come back on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace Gree
{
    /// <summary>Delivers the service's answers on the next frame, through an object of its own.</summary>
    internal class Answers : UnityEngine.MonoBehaviour
    {
        static readonly Queue<Action> pending = new Queue<Action>();
        static Answers host;

        internal static void Later(Action answer)
        {
            if (host == null)
            {
                pending.Clear();
                UnityEngine.GameObject go = new UnityEngine.GameObject("GreeAnswers");
                DontDestroyOnLoad(go);
                host = go.AddComponent<Answers>();
            }
            pending.Enqueue(answer);
        }

        void Update()
        {
            for (int n = pending.Count; n > 0; n--) pending.Dequeue()();
        }
    }

    public enum WidgetPosition { TOP_LEFT, BOTTOM_LEFT, TOP_RIGHT, BOTTOM_RIGHT }

    public class User
    {
        public enum UserGrade { LIMITED, LITE, AUTHORIZED }

        public string id;
        public string nickname;

        internal static readonly User local = new User { id = "1", nickname = "Player" };

        public static void LoadUser(string userId, Action<User> onSuccess, Action<string> onFailure)
        {
            bool found = Authorizer.IsAuthorized() && userId == local.id;
            Answers.Later(() => { if (found) onSuccess(local); else onFailure("no user " + userId); });
        }
    }

    public static class Platform
    {
        public static User GetLocalUser() { return Authorizer.IsAuthorized() ? User.local : null; }

        /// <summary>The service's data for this run of the program (the host's setting): the
        /// game's registered achievements at no progress, and its leaderboards with no scores yet.</summary>
        public static void Start(IEnumerable<string> achievementIds, IEnumerable<string> leaderboardIds)
        {
            Achievement.progress.Clear();
            foreach (string id in achievementIds) Achievement.progress[id] = 0;
            Score.best.Clear();
            foreach (string id in leaderboardIds) Score.best[id] = new Dictionary<string, long>();
        }
    }

    public static class Authorizer
    {
        static bool authorized;
        public static bool IsAuthorized() { return authorized; }

        /// <summary>
        /// The grade is ignored and onFailure is never called, so a login here always succeeds on
        /// the next frame; the real service signs the user in over the network and can fail.
        /// </summary>
        public static void DirectLogin(Action<User> onSuccess, Action<string> onFailure, User.UserGrade grade)
        {
            Answers.Later(() => { authorized = true; onSuccess(User.local); });
        }

        public static void DirectLogout(Action<bool> onSuccess, Action<string> onFailure)
        {
            Answers.Later(() => { authorized = false; onSuccess(true); });
        }
    }

    public static class Widget
    {
        public static bool shown { get; private set; }
        /// <summary>
        /// Position and expandable are ignored and nothing is drawn; only visible is recorded in
        /// shown, unlike the SDK, which puts its widget on screen.
        /// </summary>
        public static void Show(WidgetPosition position, bool expandable, bool visible) { shown = visible; }
        public static void Dismiss() { shown = false; }
    }

    public static class Dashboard
    {
        public static void Launch(Hashtable parameters)
        {
            Console.Error.WriteLine("gree: dashboard " + string.Join(" ", parameters.Keys.Cast<object>().Select(k => k + "=" + parameters[k])));
        }
    }

    public static class LocalNotification
    {
        public static bool Set(Hashtable parameters, Action<string> callback)
        {
            string message = (string)parameters["message"];
            Console.Error.WriteLine("gree: notification " + message);
            Answers.Later(() => callback(message));
            return true;
        }
    }

    /// <summary>A score of the local user on a leaderboard; the best one per leaderboard is kept.</summary>
    public class Score : IScore
    {
        internal static readonly Dictionary<string, Dictionary<string, long>> best = new Dictionary<string, Dictionary<string, long>>();

        public Score(string leaderboardId, long score) { leaderboardID = leaderboardId; value = score; userID = User.local.id; }

        public string leaderboardID { get; set; }
        public long value { get; set; }
        public DateTime date { get; internal set; }
        public string formattedValue { get { return value.ToString(); } }
        public string userID { get; internal set; }
        public int rank { get; internal set; }

        public void ReportScore(Action<bool> callback)
        {
            if (!Authorizer.IsAuthorized()) { Answers.Later(() => callback(false)); return; }
            Dictionary<string, long> board;
            if (!best.TryGetValue(leaderboardID, out board)) best[leaderboardID] = board = new Dictionary<string, long>();
            long old;
            if (!board.TryGetValue(userID, out old) || value > old) board[userID] = value;
            Answers.Later(() => callback(true));
        }
    }

    public class Leaderboard : ILeaderboard
    {
        public static void LoadLeaderboards(int startIndex, int count, Action<ILeaderboard[]> callback)
        {
            ILeaderboard[] boards = Score.best.Count == 0 ? null
                : Score.best.Keys.Skip(Math.Max(0, startIndex - 1)).Take(count).Select(k => (ILeaderboard)new Leaderboard { id = k }).ToArray();
            Answers.Later(() => callback(boards));
        }

        public string id { get; set; }
        public UserScope userScope { get; set; }
        public Range range { get; set; }
        public TimeScope timeScope { get; set; }
        public IScore localUserScore { get; private set; }
        public IScore[] scores { get; private set; } = new IScore[0];

        /// <summary>The kept scores ranked from the best, the range's part of them, and the local user's own.</summary>
        public void LoadScores(Action<bool> callback)
        {
            Dictionary<string, long> board;
            Score.best.TryGetValue(id, out board);
            Score[] ranked = (board ?? new Dictionary<string, long>()).OrderByDescending(p => p.Value)
                .Select((p, i) => new Score(id, p.Value) { userID = p.Key, rank = i + 1, date = DateTime.Now }).ToArray();
            int from = Math.Max(1, range.from), count = range.count > 0 ? range.count : ranked.Length;
            scores = ranked.Skip(from - 1).Take(count).ToArray();
            localUserScore = ranked.FirstOrDefault(s => s.userID == User.local.id) ?? new Score(id, 0) { rank = 0 };
            Answers.Later(() => callback(true));
        }
    }

    /// <summary>An achievement's progress, kept per id.</summary>
    public class Achievement : IAchievement
    {
        internal static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get { return percentCompleted >= 100.0; } }
        public bool hidden { get { return false; } }
        public DateTime lastReportedDate { get; internal set; }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] kept = progress.Select(p => (IAchievement)new Achievement { id = p.Key, percentCompleted = p.Value }).ToArray();
            Answers.Later(() => callback(kept));
        }

        public void ReportProgress(Action<bool> callback)
        {
            if (!Authorizer.IsAuthorized()) { Answers.Later(() => callback(false)); return; }
            progress[id] = percentCompleted;
            lastReportedDate = DateTime.Now;
            Answers.Later(() => callback(true));
        }
    }
}

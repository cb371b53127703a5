/*
 * Offline implementations of Unity's social-platform interfaces. The achievement, score and
 * profile classes only hold values in memory, and the static LocalSocialPlatform methods mirror
 * platform calls. Nothing is stored or sent anywhere. Most methods have empty bodies, and
 * LocalScore.ReportScore is the only one that calls its callback.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class LocalAchievement : IAchievement
{
    string _id;
    double _percentCompleted;
    DateTime _lastReportedDate;
    bool _hidden;

    /// <summary>
    /// The float default converts to a double of 0. lastReportedDate stays at default(DateTime)
    /// until a caller sets it.
    /// </summary>
    public LocalAchievement(string id, double percentCompleted = 0f, bool hidden = false)
    {
        _id = id;
        _percentCompleted = percentCompleted;
        _hidden = hidden;
    }

    #region implemented abstract members of IAchievement

    public string id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public double percentCompleted
    {
        get
        {
            return _percentCompleted;
        }
        set
        {
            _percentCompleted = value;
        }
    }

    public DateTime lastReportedDate
    {
        get
        {
            return _lastReportedDate;
        }
        set
        {
            _lastReportedDate = value;
        }
    }

    public bool completed
    {
        get
        {
            // Uses exact equality, so values such as 99.9 or 100.5 report false.
            return _percentCompleted == 100.0;
        }
    }

    public bool hidden
    {
        get
        {
            return _hidden;
        }
        set
        {
            _hidden = value;
        }
    }

    /// <summary>
    /// Has an empty body: it leaves progress and date unchanged and never calls the callback.
    /// </summary>
    public void ReportProgress(Action<bool> callback)
    {

    }

    #endregion
}

public class LocalScore : IScore
{
    string _leaderboardID;
    long _value;
    DateTime _date;
    string _formattedValue;
    string _userID;
    int _rank;

    /// <summary>
    /// date is not set here and stays at default(DateTime); a score with no user has an empty
    /// userID.
    /// </summary>
    public LocalScore(string leaderboardID, long value = 0, string userID = "", int rank = 0)
    {
        _leaderboardID = leaderboardID;
        _value = value;
        _userID = userID;
        _rank = rank;
    }

    #region implemented abstract members of IScore

    public string leaderboardID
    {
        get
        {
            return _leaderboardID;
        }
        set
        {
            _leaderboardID = value;
        }
    }

    public long value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    public DateTime date
    {
        get
        {
            return _date;
        }
        set
        {
            _date = value;
        }
    }

    public string formattedValue
    {
        get
        {
            // Built from _value on every read, with no digit grouping; for example, 1500 gives
            // "1500 points".
            return _value + " points";
        }
    }

    public string userID
    {
        get
        {
            return _userID;
        }
        set
        {
            _userID = value;
        }
    }

    public int rank
    {
        get
        {
            return _rank;
        }
        set
        {
            _rank = value;
        }
    }

    /// <summary>
    /// Reports success at once. A null callback throws NullReferenceException.
    /// </summary>
    public void ReportScore(Action<bool> callback)
    {
        callback.Invoke(true);
    }

    #endregion
}

public class LocalSocialPlatform
{
    /// <summary>
    /// The new achievement has an empty id and 0 percent progress.
    /// </summary>
    public static IAchievement CreateAchievement()
    {
        return new LocalAchievement(string.Empty);
    }

    /// <summary>
    /// Always returns null, so callers must check the result before using it.
    /// </summary>
    public static ILeaderboard CreateLeaderboard()
    {
        return null;
    }

    /// <summary>
    /// This method and every static method below it have empty bodies and never call their
    /// callbacks.
    /// </summary>
    public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
    {
    }

    public static void ReportProgress(string id, double progress, Action<bool> callback)
    {
    }

    public static void LoadAchievements(Action<IAchievement[]> callback)
    {
    }

    public static void ReportScore(long score, string board, Action<bool> callback)
    {
    }

    public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
    {
    }

    public static void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
    {
    }

    public static void ShowAchievementsUI()
    {
    }

    public static void ShowLeaderboardUI()
    {
    }
}

public class LocalUserProfile : IUserProfile
{
    string _id;
    string _userName;
    bool _isFriend;
    UserState _state;
    Texture2D _image;

    /// <summary>
    /// id and userName can only be set here. state keeps the enum's default value and image stays
    /// null until assigned.
    /// </summary>
    public LocalUserProfile(string id, string userName)
    {
        _id = id;
        _userName = userName;
    }

    #region implemented abstract members of IUserProfile
    
    public string id
    {
        get
        {
            return _id;
        }
    }

    public string userName
    {
        get
        {
            return _userName;
        }
    }

    public bool isFriend
    {
        get
        {
            return _isFriend;
        }
        set
        {
            _isFriend = value;
        }
    }

    public UserState state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
        }
    }

    public Texture2D image
    {
        get
        {
            return _image;
        }
        set
        {
            _image = value;
        }
    }

    #endregion
}

/*
 * Keeps one instance across scenes that records usage figures in PlayerPrefs: the first launch
 * time, a session count, the total time spent, and whether the player rated the game. Start stores
 * the first launch time if there is none and counts one session. Losing focus adds the time since
 * the last focus gain, or since startup, to the stored total, and regaining focus restarts that
 * timer. The number of games played and whether a rating was asked today live only in memory.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Globalization;

// Analytics :
// https://docs.unity3d.com/Manual/UnityAnalyticsCustomEvents.html

public class UserIntel : MonoBehaviour {

    #region KEYS
    const string Key_FirstSessionDateTime = "FirstSessionDateTime";
    const string Key_NumberOfSessions = "NumberOfSessions";
    const string Key_TotalTimeSpent = "TotalTimeSpent";

    const string Key_AlreadyRated = "AlreadyRated";
    /// <summary>
    /// "O" is the .NET round-trip date format, and FirstSessionDateTime parses it back with the
    /// same pattern and the invariant culture.
    /// </summary>
    const string FMT = "O";
    #endregion

    // Singleton 
    public static UserIntel     Instance;

    // Local variables
    float                       m_SessionStartTime;
    int                         m_GameSinceSessionStart;

    bool askedToday = false;
    #region UNITY_METHODS

    void Awake()
    {
        // A second copy, such as one from reloading the scene that holds it, destroys its own
        // object so the first stays the only Instance.
        if( Instance == null )
        {
            Instance = this;
        }
        else 
        {
            Debug.LogWarning("[UserIntel] Another instance of Singleton already exists. Destroying this.");
            Destroy( gameObject );
            Destroy(this);
        }
    }

    // Use this for initialization
    void Start () {
        // Make this instance unique between scenes
        DontDestroyOnLoad( this );
        DontDestroyOnLoad( gameObject );

        // The first launch time is recorded here, and until then FirstSessionDateTime falls back
        // to the current time.
        RegisterFirstSessionTime();
        StartSession();

        Analytics.SetUserGender( Gender.Unknown );
    }

    void OnApplicationFocus( bool focus )
    {
        if( focus )
        {
            // Time.time counts from startup, so before any focus event the timer starts at 0.
            m_SessionStartTime = Time.time;
        }
        else
        {
            // Adds the span since the timer last started, and only the next focus gain resets the
            // timer.
            EndSession();
        }
    }
    #endregion
    
    #region UTILITY_METHOD

    void RegisterFirstSessionTime()
    {
        if( PlayerPrefs.HasKey( Key_FirstSessionDateTime ) )
        {
            Debug.Log("[UserIntel] User is a returning user.");
            // Nothing to do here, first date already recorded
        }
        else
        {

            string sTime = DateTime.Now.ToString( FMT );
            PlayerPrefs.SetString(
                Key_FirstSessionDateTime,
                sTime
            );
        }
    }

    void RegisterSession()
    {
        // Stores one more than the current count, so 4 becomes 5, and with no key yet it stores 1.
        PlayerPrefs.SetInt( Key_NumberOfSessions, SessionCount + 1 );
    }
    #endregion

    #region EXPOSED
    public void StartGameplay()
    {
        m_GameSinceSessionStart++;
    }

    void StartSession()
    {
        RegisterSession();
    }

    void EndSession()
    {
        float duration = Time.time - m_SessionStartTime;
        float oldTime = TotalTimeSpent;

        PlayerPrefs.SetFloat(
            Key_TotalTimeSpent,
            oldTime + duration
        );
    }
    #endregion

    #region ACCESSOR
    public float CurrentSessionDuration 
    { 
        get{ return Time.time - m_SessionStartTime;} 
    }

    public int GamesPlayedSinceSessionStart{
        get{ return m_GameSinceSessionStart; }
    }

    public DateTime FirstSessionDateTime
    {
        get{
            // With no stored value it uses the current time, which makes DaysSinceFirstLaunch 0.
            string sTime = PlayerPrefs.GetString( Key_FirstSessionDateTime, DateTime.Now.ToString( FMT ) );
            return DateTime.ParseExact(sTime, FMT, CultureInfo.InvariantCulture);
        }
    }

    public bool AlreadyRated
    {
        get{            
            int ratedClick = PlayerPrefs.GetInt( Key_AlreadyRated, 0 );
            if( ratedClick == 1)
                return true;
            return false;
        }
    }

    public bool AskedRateToday
    {
        get{
            return askedToday;
        }
        set{
            askedToday = value;
        }
    }

    public void PlayerRatedGame()
    {
        PlayerPrefs.SetInt( Key_AlreadyRated, 1 );
    }

    public int SessionCount
    {
        get{
    
            if( PlayerPrefs.HasKey( Key_NumberOfSessions ) )
            {
                return PlayerPrefs.GetInt( Key_NumberOfSessions, 0);
            }
            else
                return 0;
        }
    }

    public int DaysSinceFirstLaunch
    {
        get{
            // TimeSpan.Days counts only whole days, so 47 hours gives 1.
            return ( DateTime.Now - FirstSessionDateTime ).Days;
        }
    }

    public float TotalTimeSpent
    {
        get{
            return PlayerPrefs.GetFloat( Key_TotalTimeSpent, 0);
        }
    }

    public float AverageSessionTime
    {
        get{
            float totalTime = TotalTimeSpent;
            float sessions = SessionCount;
            // For example, 600 seconds over 4 sessions gives 150.
            return totalTime / sessions;
        }
    }
    #endregion
}

/*
 * When its object wakes, keeps that object across scene loads, sets up Google Play Games with
 * saved games enabled and signs the local user in. After a successful sign-in it requests
 * achievements and the scores of one leaderboard, and only logs the results. IsReady reports
 * whether a user is signed in, and ShowLeaderboard opens the platform's leaderboard screen.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class SocialManager : MonoBehaviour {

    #region UNITY_METHODS
    // Use this for initialization
    private void Awake () {
        DontDestroyOnLoad( gameObject );

        Initiate();
    }

    private void Initiate()
    {        
        var config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();

        // The configuration has to be passed before Activate, which makes Play Games the platform
        // behind the Social calls below.
        PlayGamesPlatform.InitializeInstance( config );
        // Enable debugging output
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Sign-in runs asynchronously, and ProcessAuthentication receives the outcome later.
        Social.localUser.Authenticate( ProcessAuthentication );
    }

    void ProcessAuthentication( bool success )
    {
        if( success )
        {
            Debug.Log( "Authenticated, checking leaderboards" );
            // Ping achievements
            Social.LoadAchievements( ProcessLoadedAchievements );

            Debug.Log("About to load leadeboard : " + GameConstants.LeaderboardIdAndroid );
            ILeaderboard lb = Social.Active.CreateLeaderboard();
            lb.id = GameConstants.LeaderboardIdAndroid;
            // This callback gets only a success flag, and the loaded scores are kept on lb.
            lb.LoadScores( ProcessLeaderboardsBool );
        }
        else
        {
            Debug.Log( "Failed to authenticate" );
        }
    }

    void ProcessLoadedAchievements( IAchievement[] achievements )
    {
        if( achievements.Length == 0 )
        {
            Debug.Log("Error: no achievements found");
        }
        else
            Debug.Log("Got " + achievements.Length + " achievements");
    }

    void ProcessLeaderboards( IScore[] scores )
    {
        if( scores.Length == 0 )
        {
            Debug.LogError("Error : no scores found");
        }
        else
            Debug.Log("Got " + scores.Length + " scores");
    }

    void ProcessLeaderboardsBool( bool success )
    {
        Debug.LogError("Leaderboard load success : " +  success );
    }
    #endregion

    #region UI_CALLBACKS
    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
    #endregion

    #region ACCESSOR
    public static bool IsReady
    {
        get{
            // Checks for null first, so the authenticated flag is never read from a missing user.
            return Social.localUser != null && Social.localUser.authenticated;
        }
    }
    #endregion
}

/*
 * Connects the game to Google Play Games. Start activates the platform and tries to sign the user
 * in. After that, achievements and the leaderboard score are reported only while the local user is
 * authenticated; otherwise each call does nothing. Incremental achievements advance by a count,
 * and the others are reported at progress 100. All result callbacks are empty. The leaderboard and
 * achievement screens try to sign in before opening.
 */
using UnityEngine;
using GooglePlayGames;          // Importing the google play services games library
using UnityEngine.SocialPlatforms;
using DaaDooPlanetExpress;

public class GooglePlayManager : MonoBehaviour
{
    void Start()
    {
        // подключаем плагин ...
        //включить консоль андроида adb logcat -s Unity ActivityManager PackageManager dalvikvm DEBUG
        PlayGamesPlatform.Activate();
        UserAuthentication();
    }

    //authenticate the user agains google play services
    public void UserAuthentication()
    {

        if (!Social.localUser.authenticated)
        {
            // The result callback is empty, so success or failure shows only later, through
            // Social.localUser.authenticated.
            Social.localUser.Authenticate((bool success) => {});                       
        }
    }

    public void UnlockAchievementBasedOnCrystallsCount(int Crystalls)
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
            // The value passed is the number of crystals just gained, so both incremental
            // achievements advance by that step rather than by the total.
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIDs.achievement_crystall_boss, Crystalls, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIDs.achievement_awesome_crystal_collection, Crystalls, (bool success) => {});
        }
    }

    public void UnlockAchievementBasedOnScoreCount(int Score)
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
			// This is called with the finished run's score at each game over, so progress adds up
			// scores across runs.
			PlayGamesPlatform.Instance.IncrementAchievement(GPGSIDs.achievement_sniper, Score, (bool success) => {});
        }
    }

    public void UnlockAchievementBasedOnHyperJumpCount()
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
            // Each call advances both hyperjump achievements by one.
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIDs.achievement_hyperjumped, 1, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIDs.achievement_hyperjump_god, 1, (bool success) => {});
        }
    }

    public void UnlockAchievementBasedOnFilmWatchCount()
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIDs.achievement_film_fan, 1, (bool success) => {});
        }
    }
    public void UnlockAchievementBasedOnBestScore(int BestScore)
    {       
        if ( Social.localUser.authenticated && BestScore>10)
        {
			// The thresholds are nested and strict. BestScore 60 unlocks good_start, good_one and
			// you_can_better but not best_of_the_best, and BestScore 10 unlocks none. Progress 100
			// marks an achievement complete.
			Social.ReportProgress(GPGSIDs.achievement_good_start, 100, (bool success) => {});
			if (BestScore > 30)
			{
				Social.ReportProgress(GPGSIDs.achievement_good_one, 100, (bool success) => {});
				if (BestScore > 50)
				{
					Social.ReportProgress(GPGSIDs.achievement_you_can_better, 100, (bool success) => {});
					if (BestScore > 100)
					{
						Social.ReportProgress(GPGSIDs.achievement_best_of_the_best, 100, (bool success) => {});
					}
				}
			}
			
        }
    }

   	

    public void SendBestScoreToLeaderBoard(int BestScore)
    {
        if ( Social.localUser.authenticated)
        {
            Social.ReportScore( BestScore, GPGSIDs.leaderboard_leaderboard_of_awesomeness, (bool success) => {});
        }
    }
    public void UnlockAchievementReadyToHyperjump()
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
           
            Social.ReportProgress(GPGSIDs.achievement_ready_to_hyperjump, 100, (bool success) => {});
        }
    }





    public void ShowLeaderBoard()
    {
        // It signs in first if needed; the leaderboard UI opens only if the user is authenticated
        // when the second check runs.
        if (!Social.localUser.authenticated)
        {
            UserAuthentication();
        }
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI (GPGSIDs.leaderboard_leaderboard_of_awesomeness);
        }
    }

    
    public void ShowAchivements()
    {
        if (!Social.localUser.authenticated)
        {
            UserAuthentication();
        }
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

   

}

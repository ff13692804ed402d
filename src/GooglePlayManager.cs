using UnityEngine;
using GooglePlayGames;          // Importing the google play services games library
using UnityEngine.SocialPlatforms;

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
            Social.localUser.Authenticate((bool success) => {});                       
        }
    }

    public void UnlockAchievementBasedOnCrystallsCount(int Crystalls)
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_10_crystall_2, Crystalls, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_10_crystall_3, Crystalls, (bool success) => {});
        }
    }

    public void UnlockAchievementBasedOnScoreCount(int Score)
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
			PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_10_km, Score, (bool success) => {});
        }
    }

    public void UnlockAchievementBasedOnHyperJumpCount()
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_10_hyper_jump, 1, (bool success) => {});
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_100_hyper_jump, 1, (bool success) => {});
        }
    }

    public void UnlockAchievementBasedOnFilmWatchCount()
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
            PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_10_films, 1, (bool success) => {});
        }
    }
    public void UnlockAchievementBasedOnBestScore(int BestScore)
    {       
        if ( Social.localUser.authenticated && BestScore>10)
        {
			Social.ReportProgress(GPGSIds.achievement_10_km_2, 100, (bool success) => {});
			if (BestScore > 30)
			{
				Social.ReportProgress(GPGSIds.achievement_30_km, 100, (bool success) => {});
				if (BestScore > 50)
				{
					Social.ReportProgress(GPGSIds.achievement_50_km, 100, (bool success) => {});
					if (BestScore > 100)
					{
						Social.ReportProgress(GPGSIds.achievement_100_km, 100, (bool success) => {});
					}
				}
			}
			
        }
    }

   	

    public void SendBestScoreToLeaderBoard(int BestScore)
    {
        if ( Social.localUser.authenticated)
        {
            Social.ReportScore( BestScore, GPGSIds.leaderboard_best_score_top, (bool success) => {});
        }
    }
    public void UnlockAchievementReadyToHyperjump()
    {
        //если игрок зарегестрирован в сервисе
        if (Social.localUser.authenticated )
        {
           
            Social.ReportProgress(GPGSIds.achievement_star_captain, 100, (bool success) => {});
        }
    }





    public void ShowLeaderBoard()
    {
        if (!Social.localUser.authenticated)
        {
            UserAuthentication();
        }
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI (GPGSIds.leaderboard_best_score_top);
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

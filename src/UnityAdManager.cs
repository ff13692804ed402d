/*
 * Checks and shows Unity Ads rewarded videos for zoneId. When a video is watched to the end, it
 * grants 30 crystals, advances the film-watch achievement and hides the video button; skipped or
 * failed views give nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdManager : MonoBehaviour {
    public string zoneId;


	public bool IsUnityRewardVideoReady(){
		// Empty is turned into null, so unset and empty ids pass the same argument.
		if (string.IsNullOrEmpty (zoneId)) {
			zoneId = null;
		}

		if (Advertisement.IsReady (zoneId)) {
			return true;
		} else {
			return false;
		}
	}

    //This method is called after pressing watch film button
	public void ShowRewardedAd()
	{
		if (string.IsNullOrEmpty(zoneId))
		{
			zoneId = null;
		}

		if (Advertisement.IsReady(zoneId))
		{
			var options = new ShowOptions();
			options.resultCallback = HandleShowResult;

			Advertisement.Show(zoneId, options);
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Managers.gameManager.ChangeCrystallCount(30);
			Managers.googlePlayManager.UnlockAchievementBasedOnFilmWatchCount();
			Managers.uiManager.ChangeWatchVideoButtonStatus(false);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}


}

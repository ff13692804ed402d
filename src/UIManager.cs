/*
 * Switches between the game's UI screens, shows the logo before unlocking controls, and updates
 * score, crystal and boost texts with a short scale pop. ChangeScreen activates one screen from
 * the list built in Start and deactivates the others; the logo, lock and tutorial screens are
 * outside that list and are toggled directly. Ad state, sounds, the tutorial flag and scene setup
 * are reached through Managers. The watch-video button is offered on every fifth single-player
 * game over, and only when a reward video is ready. The remove-ads button appears on game-over
 * screens while ads are not removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private GameObject GameLogoScreen, LockControlsScreen, MainGameScreen, ShopScreen, InGameScreen, GameOverScreen, 
        TwoPlayersInGameScreen, TwoPlayersGameOverScreen, TutorialScreen, TwoPlayersTutorialScreen;

    [SerializeField]
    private GameObject BoostButton, TwoPlayersBoostButton, VideoButton, RemoveAdsButton, ShareButton;

    [SerializeField]
    private Text ScoreText, TwoPlayerScoreText, GameOverScoreText, 
        TwoPlayerGameOverScoreText, GameOverBestScoreText, TwoPlayerGameOverBestScoreText, 
        CrystallsCountText, BoostCountText, TwoPlayerBoostCountText, WinnerText;

    /// <summary>
    /// Holds only the six screens added in Start; ChangeScreen leaves every other screen alone.
    /// </summary>
    private List<GameObject> ScreensList = new List<GameObject>();
    /// <summary>
    /// Counts single-player game overs since the video button was last offered; it resets at 5.
    /// </summary>
    private int GameOverCount = 0;
    private Animator ShareAnimator;
    
    private int ShowHash = Animator.StringToHash("Show");

    // Use this for initialization
    void Start()
    {
        ScreensList.Add(MainGameScreen);
        ScreensList.Add(TwoPlayersInGameScreen);
        ScreensList.Add(InGameScreen);
        ScreensList.Add(GameOverScreen);
        ScreensList.Add(TwoPlayersGameOverScreen);
        ScreensList.Add(ShopScreen);

        StartCoroutine(ShowLogo());

        // ShareButton must carry an Animator; ShowHidePhoto and UpdateGameOverScoreText drive it.
        ShareAnimator = ShareButton.GetComponent<Animator>();
    }

    private IEnumerator ShowLogo()
    {
        // The logo stays 3 s, then the lock screen stays another 0.5 s, so input is blocked until
        // 3.5 s after start.
        yield return new WaitForSeconds(3);
        GameLogoScreen.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        LockControlsScreen.SetActive(false);
    }

    public void GoToRating() {
        string url = "market://details?id=com.IxneTro.daadooplanetexpress";
        Application.OpenURL(url);
    }

    public void ToMainGameScreen()
    {
        // Hidden on every non-game-over screen; only ChangeRemoveAdsButtonStatus shows it.
        RemoveAdsButton.SetActive(false);
        Managers.gameManager.SetUpStartScene();
        ChangeScreen(MainGameScreen);
        ChangeWatchVideoButtonStatus(false);
    }

    public void ToInGameScreen()
    {
        RemoveAdsButton.SetActive(false);
        ChangeScreen(InGameScreen);
        ChangeWatchVideoButtonStatus(false);
    }

    public void EnableTutorialScreen(bool TwoPlayersMode)
    {
        StartCoroutine(EnableTutorialScreenCourutine(TwoPlayersMode));
    }

    private IEnumerator EnableTutorialScreenCourutine(bool TwoPlayersMode)
    {
        if (!TwoPlayersMode)
        {
            TutorialScreen.SetActive(true);
        }
        else
        {
            TwoPlayersTutorialScreen.SetActive(true);
        }
        // Controls stay locked for 1 s after the tutorial appears, and InTutorialScreen is set
        // only after that second.
        LockControlsScreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        LockControlsScreen.SetActive(false);
        Managers.observer.InTutorialScreen = true;
    }

    public void DisableTutorialScreen()
    {
        TutorialScreen.SetActive(false);
        // Both tutorials are hidden, so the caller need not know which mode is active.
        TwoPlayersTutorialScreen.SetActive(false);
        Managers.observer.InTutorialScreen = false;
    }

    public void ToTwoPlayerInGameScreen()
    {
        RemoveAdsButton.SetActive(false);
        ChangeScreen(TwoPlayersInGameScreen);
        ChangeWatchVideoButtonStatus(false);
    }

    public void ToGameOverScreen()
    {
        ChangeRemoveAdsButtonStatus();
        GameOverCount++;
        ChangeScreen(GameOverScreen);
        // The 5th, 10th, 15th game overs offer the video; resetting to 0 keeps the counter from
        // passing 5, and two-player game overs never count.
        if (GameOverCount == 5)
        {
            GameOverCount = 0;
            ChangeWatchVideoButtonStatus(true);
        }

        Managers.soundManager.PlaySoundSimple("GameOver");
    }

    public void ShowHidePhoto()
    {
        // Flips the Show parameter each call.
        if (ShareAnimator.GetBool(ShowHash))
        {
            ShareAnimator.SetBool(ShowHash, false);
        }
        else
        {
            ShareAnimator.SetBool(ShowHash, true);
        }
    }

    public void ToTwoPlayersGameOverScreen(bool SecondPlayerLoose = false)
    {
        ChangeRemoveAdsButtonStatus();
        string WinnerNumber;
        if (SecondPlayerLoose)
        {
            // True means the second player lost, so player 1 wins; the default false reports
            // player 2.
            WinnerNumber = "1";
        }
        else
        {
            WinnerNumber = "2";
        }
        WinnerText.text = WinnerNumber;
        ChangeScreen(TwoPlayersGameOverScreen);
        Managers.soundManager.PlaySoundSimple("GameOver");
    }

    public void ChangeWatchVideoButtonStatus(bool Enabled)
    {
        if (Enabled)
        {
            // When no ad is ready, the button keeps whatever state it had rather than being
            // hidden.
            if (Managers.unityAdManager.IsUnityRewardVideoReady())
            {
                VideoButton.SetActive(true);
            }
        }
        else
        {
            VideoButton.SetActive(false);
        }
    }

    public void ChangeRemoveAdsButtonStatus()
    {
        bool RemovedAds = Managers.adMobManager.AdsRemoved;

        if (!RemovedAds)
        {
            RemoveAdsButton.SetActive(true);
        }
        else
        {
            RemoveAdsButton.SetActive(false);
        }
    }

    public void ToShopScreen()
    {
        RemoveAdsButton.SetActive(false);
        ChangeScreen(ShopScreen);
    }

    public void UpdateScoreText(int Score)
    {
        ScoreText.text = Score.ToString();

        // A score of zero updates the text without the pop.
        if (Score > 0)
        {
            StartCoroutine(PopText(ScoreText));
        }
    }

    public void UpdateTwoPlayerScoreText(int Score)
    {
        TwoPlayerScoreText.text = Score.ToString();
        if (Score > 0)
        {
            StartCoroutine(PopText(TwoPlayerScoreText));
        }
    }

    public void UpdateGameOverScoreText(int Score)
    {
        GameOverScoreText.text = Score.ToString();
        if (Score > 0)
        {
            StartCoroutine(PopText(GameOverScoreText));

            // Sharing is offered only for positive scores; Show is set false each time, so the
            // share animator starts unshown.
            ShareButton.SetActive(true);
            ShareAnimator.SetBool(ShowHash, false);
        }
        else
        {
            ShareButton.SetActive(false);
        }
    }

    public void UpdateTwoPlayerGameOverScoreText(int Score)
    {
        TwoPlayerGameOverScoreText.text = Score.ToString();
        if (Score > 0)
        {
            StartCoroutine(PopText(TwoPlayerGameOverScoreText));
        }

    }

    public void UpdateBestScoreText(int BestScore)
    {
        GameOverBestScoreText.text = BestScore.ToString();
        // Best scores always pop, even at zero.
        StartCoroutine(PopText(GameOverBestScoreText));
    }

    public void UpdateTwoPlayerBestScoreText(int BestScore)
    {
        TwoPlayerGameOverBestScoreText.text = BestScore.ToString();
        StartCoroutine(PopText(TwoPlayerGameOverBestScoreText));
    }

    public void UpdateBoostCountText(int BoostCountScore)
    {
        // A single boost count feeds the texts of both game modes.
        BoostCountText.text = BoostCountScore.ToString();
        StartCoroutine(PopText(BoostCountText));

        TwoPlayerBoostCountText.text = BoostCountScore.ToString();
        StartCoroutine(PopText(TwoPlayerBoostCountText));
    }

    public void ChangeBoostCountButtonStatus(bool Status)
    {
        BoostButton.SetActive(Status);
        TwoPlayersBoostButton.SetActive(Status);
    }

    public void UpdateCrystallsText(int Crystalls)
    {
        CrystallsCountText.text = Crystalls.ToString();
        if (Crystalls > 0)
        {
            StartCoroutine(PopText(CrystallsCountText));
        }
    }

    private void ChangeScreen(GameObject Screen)
    {
        foreach (GameObject UIscreen in ScreensList)
        {
            // Screens are compared by reference; passing a screen that is not in the list hides
            // all six.
            if (UIscreen == Screen)
            {
                UIscreen.SetActive(true);
            }
            else
            {
                UIscreen.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Scales width, then both axes, then height, then back to normal, in steps 0.03 s apart (about
    /// 0.09 s in total). Each pop ends at scale 1, so overlapping pops on the same text still
    /// settle at normal size.
    /// </summary>
    private IEnumerator PopText(Text TextToPop)
    {
        RectTransform ScoreTextTransform = TextToPop.rectTransform;
        ScoreTextTransform.localScale = new Vector3(1.2f, 1f, 1f);

        yield return new WaitForSeconds(0.03f);

        ScoreTextTransform.localScale = new Vector3(1.2f, 1.2f, 1f);

        yield return new WaitForSeconds(0.03f);

        ScoreTextTransform.localScale = new Vector3(1f, 1.2f, 1f);

        yield return new WaitForSeconds(0.03f);

        ScoreTextTransform.localScale = new Vector3(1f, 1f, 1f);
    }
}

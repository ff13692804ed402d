/*
 * Holds the current run's score, the crystal total and the best score, and moves the game through
 * its phases by calling the other managers through Managers. Start restores saved data and sets up
 * the start scene. SetUpGame leads into PrepareToStart, StartGame begins flight, and GameOver
 * saves, reports to Google Play and handles interstitial ads. BestScore only rises, through
 * SetBestScore, which also recomputes BoostCount.
 */
using UnityEngine;
public class GameManager : MonoBehaviour
{
	
    #region PublicVar
	public int Score;
	public int Crystalls;
	public int BestScore;
    int GameOverCount;
    public int BoostCount;
    #endregion
 
	void Start()
	{
        // Saved data loads first, so Crystalls, BestScore and the current ship name are in place
        // before the shop, the UI texts and the start scene read them.
        LoadSaveManager.LoadData();
        Managers.shopManager.ChangeOrUnlockShip(Managers.shopManager.CurrentShipName);
        Managers.observer.InitializeEventManager();
        Managers.uiManager.UpdateCrystallsText(Crystalls);
        Managers.uiManager.UpdateScoreText(BestScore);
        Managers.uiManager.UpdateTwoPlayerScoreText(BestScore);
        Managers.planetManager.InitializePlanet();
        SetUpStartScene();
        Managers.soundManager.SimplePlayMusicWithReplay("SpaceCraft");
	} 

    public void SetUpStartScene()
    {
        Managers.observer.InStartMenu();
        Managers.shipManager.SetUpPlayerPosition(false);
        Managers.shipManager.ActivateShip(true,false);
        Managers.shipManager.ActivateShip(false, true);
    }

    public void ToShop()
    {
        Managers.observer.ToShop();
        Managers.uiManager.ToShopScreen();
        Managers.shipManager.ActivateShip(false, false);
    }
		
	public void AddScore(int S)
	{
		Score += S;
		Managers.uiManager.UpdateScoreText(Score);
		Managers.uiManager.UpdateTwoPlayerScoreText(Score);

	}

	public void ChangeCrystallCount(int S)
	{
		Crystalls += S;
		Managers.uiManager.UpdateCrystallsText(Crystalls);
        // S is negative when crystals are spent, so only a gain plays the sound and advances the
        // crystal achievements, by the amount just gained.
        if (S > 0)
        {
            Managers.soundManager.PlaySoundSimple("Crystal");
            Managers.googlePlayManager.UnlockAchievementBasedOnCrystallsCount(S);
        }
	}

    public void GameOver(bool TwoPlayerMode = false, bool SecondPlayerLoose = false)
    {
       
        // The best score is raised before saving, so a new record reaches the save file.
        if (Score > BestScore) {
            SetBestScore (Score);
		}
		//если вдруг не сохранится раньше
		LoadSaveManager.SaveData ();
        if (!TwoPlayerMode)
        {
            Managers.uiManager.ToGameOverScreen();         
            Managers.uiManager.UpdateGameOverScoreText(Score);
        }
        else
        {
            Managers.uiManager.ToTwoPlayersGameOverScreen(SecondPlayerLoose);
            Managers.uiManager.UpdateTwoPlayerGameOverScoreText(Score);
        }    

		Managers.googlePlayManager.UnlockAchievementBasedOnBestScore(BestScore);
		Managers.googlePlayManager.UnlockAchievementBasedOnScoreCount(Score);

		Managers.googlePlayManager.SendBestScoreToLeaderBoard (BestScore);

		Managers.observer.InGame (false);

		// The count is kept only in memory. The eighth game over shows an interstitial and resets
		// the counter to 0.
		GameOverCount++;
		if (GameOverCount > 7)
		{
			Managers.adMobManager.ShowInterstitial ();
			GameOverCount = 0;
		}

		// This runs after every game over, but a new interstitial is requested only after one was
		// shown or when none exists yet.
		Managers.adMobManager.Refreshinterstitial ();
					
			
	}

		

	public void SetUpGame(bool TwoPlayerMode = false)
    {
        Managers.observer.CreateGame(TwoPlayerMode);
        if (TwoPlayerMode)
        {
            Managers.observer.TwoPlayerMode = true;
            Managers.shipManager.SetUpRandomSecondPlayer();
        }
        else
        {
            Managers.observer.TwoPlayerMode = false;
        }
        Managers.shipManager.SetUpPlayerPosition(TwoPlayerMode);
        Managers.shipManager.ActivateShip(true,false);
        if (TwoPlayerMode)
        {
            Managers.shipManager.ActivateShip(true, true);
        }
        PrepareToStart(TwoPlayerMode);
    }
    public void PrepareToStart(bool TwoPlayerMode = false)
    {      
        UpdateBoostCount();
        // The boost button is enabled only with at least one earned boost and 10 crystals.
        if (BoostCount > 0 && Crystalls>=10) {
			Managers.uiManager.ChangeBoostCountButtonStatus (true);
		} 
		Managers.shipManager.Boost();
        Managers.observer.StartPrepareToGameCourutine();
        Score = 0;
        if (!TwoPlayerMode)
        {
            Managers.uiManager.ToInGameScreen();                  
            Managers.uiManager.UpdateScoreText(Score);
        }
        else
        {
            Managers.uiManager.ToTwoPlayerInGameScreen();
            Managers.uiManager.UpdateTwoPlayerScoreText(Score);
        }
		
		Managers.shipManager.Boost ();
		//Подготовка к игре
        Managers.planetManager.ResetColor();
        Managers.observer.PreparingGame();
			
        // The tutorial appears while the best score is below 3.
        if (BestScore < 3)
        {
            Managers.uiManager.EnableTutorialScreen(TwoPlayerMode);
        }
    }

    
	public void StartGame()
    {
        Managers.observer.InGame(true);
        Managers.uiManager.ChangeBoostCountButtonStatus(false);
        Managers.shipManager.NormalFlight();
	}

	public void SetBestScore(int Score)
	{
		// Equal or lower scores are ignored, so BestScore never drops.
		if (BestScore < Score) {
			BestScore = Score;
			Managers.uiManager.UpdateBestScoreText (BestScore);
			Managers.uiManager.UpdateTwoPlayerBestScoreText (BestScore);
			UpdateBoostCount ();


		}		
	}

	void UpdateBoostCount()
	{
		//старт буста активен начиная с 20 очков
		if (BestScore > 20)
			//чем каждые 10 очков =1, дополнительно
		{
			// One boost per 10 points above 10, capped by the number of whole tens of crystals.
			// BestScore 45 with Crystalls 25 gives (45-10)/10 = 3, then 25/10 = 2, so BoostCount
			// is 2. At BestScore 20 or below, the value is left as it was.
			BoostCount = (BestScore - 10) / 10;
			var CrystallBoostCount = Crystalls / 10;
			if (CrystallBoostCount <= BoostCount)
			{
				BoostCount = CrystallBoostCount;
			}

		}
	}

	public bool IsNextPlanetBestScore()
	{
		// True when one more point brings Score level with a positive BestScore, for example Score
		// 11 with BestScore 12.
		if (Score == BestScore-1 && BestScore >0) {
			return true;
		} else
		{
			return false;
		}
	}

   

   
}

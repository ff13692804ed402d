/*
 * Runs the game's per-frame flow in three modes (start menu, preparation and play), chosen by
 * flags that InStartMenu, PreparingGame and InGame set. InitializeEventManager must run before
 * Update, because it creates the two pooled package objects and the crystal object that the other
 * methods move and toggle. During play, Update moves each active package, tests it for overlaps
 * against LM, and scrolls the planet and the crystal left. CallGameOver ends the round when a
 * package hits something not tagged Planet, leaves the screen, or a real planet passes its end
 * point undelivered. GetPlanet respawns the planet at the start point after each pass and may also
 * launch a crystal.
 */
using System.Collections;
using UnityEngine;

public class Observer : MonoBehaviour {
	/// <summary>
	/// Update runs the block of every flag that is set; InStartMenu, PreparingGame and InGame each
	/// clear the other two.
	/// </summary>
	bool InStartMenuB, PreparingGameB, InGameB;
	float PlanetSpeed, CrystallSpeed;

	Transform PlanetTransform;
	GameObject PlanetGO;
	/// <summary>
	/// Mark that each player has delivered to the current planet; MovePlanet reads them when the
	/// planet leaves.
	/// </summary>
	bool P1Done, P2Done;
	/// <summary>
	/// Set after the first delivery on a planet, so PackageDelivered adds only one point per
	/// planet. In two-player mode, if P1 delivers first, the score rises by 1; P2's later delivery
	/// adds nothing.
	/// </summary>
	public bool ScoreAdded;
	/// <summary>
	/// True when the current planet is a sun or black hole; letting it pass undelivered is not a
	/// loss.
	/// </summary>
	bool FakePlanet;

	GameObject P1Package;
	Transform P1PackageTransform;
	/// <summary>
	/// Cleared for 0.8 s by Waiting after each drop.
	/// </summary>
	bool P1CanDeploy = true;

	public bool InTutorialScreen;

	GameObject P2Package;
	Transform P2PackageTransform;
	bool P2CanDeploy = true;

	GameObject GOCrystall;
	Transform TCrystall;
	bool FirstPlanet;

	/// <summary>
	/// Length of the PrepareToGameCourutine countdown; BoostShip lengthens it by 0.5 s per boost.
	/// </summary>
	float TimeToWait;
	public bool TwoPlayerMode;

	[SerializeField] GameObject PackagePrefab, CrystallPrefab;

	/// <summary>
	/// Planets travel from x = 13 to x = -13. The Orig copies keep the one-player layout so that
	/// InStartMenu and CreateGame can restore it after a two-player shift.
	/// </summary>
	Vector3
	StartPlanetPos = new Vector3(13f, -3.5f, 0),
	EndPlanetPos = new Vector3(-13f, -3.5f, 0),

	OrigStartPlanetPos, OrigEndPlanetPos,

	P1DeployPoint = new Vector3(0, 3.5f, 0),
	P2DeployPoint = new Vector3(0, -7, 0),
	OrigP1DeployPoint;

	[SerializeField] LayerMask LM;
	
	/// <summary>
	/// Must run once before Update, CreateGame or Deploy, since they use the pooled objects made
	/// here.
	/// </summary>
	public void InitializeEventManager() {
		OrigStartPlanetPos = StartPlanetPos;
		OrigEndPlanetPos = EndPlanetPos;
		OrigP1DeployPoint = P1DeployPoint;

		P1Package = Instantiate(PackagePrefab, P1DeployPoint, Quaternion.identity) as GameObject;
		P1Package.SetActive(false);
		P1PackageTransform = P1Package.transform;

		P2Package = Instantiate(PackagePrefab, P2DeployPoint, Quaternion.identity) as GameObject;
		P2Package.SetActive(false);
		P2PackageTransform = P2Package.transform;

		// The crystal flies along the P1 drop row, entering at the planet's start x.
		GOCrystall = Instantiate(CrystallPrefab, new Vector3(StartPlanetPos.x, P1DeployPoint.y, 0), Quaternion.identity) as GameObject;
		TCrystall = GOCrystall.transform;
		GOCrystall.SetActive(false);
	}

	void Update () {
		if(InStartMenuB) {
			// In the menu, slides the planet left at 15 units/s until it reaches x = 0.
			if(Managers.planetManager.TPlanet.position.x > 0) {
				Managers.planetManager.TPlanet.Translate(Vector3.left * Time.deltaTime * 15);
			}

			ParticleSystem _Stars = Managers.starsManager.Stars;
			if(_Stars.playbackSpeed > 0.1f) {
				_Stars.playbackSpeed -= Time.deltaTime;
			}

			if(Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
		}

		if(PreparingGameB) {
			ParticleSystemRenderer _StarsRend = Managers.starsManager.StarsR;
			if(_StarsRend.lengthScale < 200) {
				_StarsRend.lengthScale += Time.deltaTime * 20;
			}

			ParticleSystem _Stars = Managers.starsManager.Stars;
			
			if(_Stars.playbackSpeed < 1.5f) {
				_Stars.playbackSpeed += Time.deltaTime * 2;
			}

			MovePlanet();
		}

		if(InGameB) {
			ParticleSystemRenderer _StarsRend = Managers.starsManager.StarsR;
			// Shrinks the star trails at 400/s, then clamps them to exactly 1, since the
			// subtraction overshoots.
			if(_StarsRend.lengthScale > 1f) {
				_StarsRend.lengthScale -= Time.deltaTime * 400;
			} else {
				_StarsRend.lengthScale = 1;
			}

			if(P1Package.activeInHierarchy) {
				P1PackageTransform.Translate(Vector3.down * Time.deltaTime * 20f);
				// Radius 0.5 overlap against LM. Any hit hides the package; a hit tagged "Planet"
				// counts as a delivery, and anything else ends the game.
				Collider2D _C2 = Physics2D.OverlapCircle(P1PackageTransform.position, 0.5f, LM);

				Debug.DrawLine(P1PackageTransform.position ,new Vector3(P1PackageTransform.position.x + 0.5f,P1PackageTransform.position.y, P1PackageTransform.position.z));
				if(_C2 != null) {
					P1Package.SetActive(false);
					if(_C2.tag == "Planet") {
						PackageDelivered();
						// Set after PackageDelivered, so this first delivery still adds its point.
						ScoreAdded = true;
						P1Done = true;
					} else {
						CallGameOver();
					}
				}

				// A package falling below y = -12 ends the game.
				if(P1PackageTransform.position.y < -12f) {
					CallGameOver();
				}
			}


			// The P2 package rises from below and is lost above y = 12.
			if(TwoPlayerMode) { 
				if(P2Package.activeInHierarchy) {
					P2PackageTransform.Translate(Vector3.up * Time.deltaTime * 20f);
					Collider2D _C2 = Physics2D.OverlapCircle(P2PackageTransform.position, 0.5f, LM);
					if(_C2 != null) {
						P2Package.SetActive(false);
						if(_C2.tag == "Planet") {
							PackageDelivered(true);
							ScoreAdded = true;
							P2Done = true;
						} else {
							CallGameOver(true);
						}
					}

					if(P2PackageTransform.position.y > 12f) {
						CallGameOver(true);
					}
				}
			}

			MovePlanet();

			MoveCrystall();
		}
	}

	public void InStartMenu() {
		InStartMenuB = true;
		PreparingGameB = false;
		InGameB = false;

		// Restores the one-player layout and spawns the menu planet. With InStartMenuB set,
		// GetPlanet never makes a fake planet and always shows the flag.
		StartPlanetPos = OrigStartPlanetPos;
		EndPlanetPos = OrigEndPlanetPos;
		P1DeployPoint = OrigP1DeployPoint;

		GetPlanet(StartPlanetPos);
	}

	public void ToShop() {
		InStartMenuB = false;
		PreparingGameB = false;
		// PlanetGO must already exist, so GetPlanet has to have run first.
		PlanetGO.SetActive(false);
	}

	/// <summary>
	/// In two-player mode, the planet row and the P1 drop point move up by 3.5: start (13, 0, 0),
	/// end (-13, 0, 0), P1 deploy (0, 7, 0). The crystal is then re-aimed at the new row.
	/// </summary>
	public void CreateGame(bool TPM = false) {
		TwoPlayerMode = TPM;

		if(TwoPlayerMode) {
			float _YRate = 0;

			if(TwoPlayerMode)
				_YRate = 3.5f;

			StartPlanetPos = new Vector3(OrigStartPlanetPos.x, OrigStartPlanetPos.y + _YRate, OrigStartPlanetPos.z);
			EndPlanetPos = new Vector3(OrigEndPlanetPos.x, OrigEndPlanetPos.y + _YRate, OrigEndPlanetPos.z);
			P1DeployPoint = new Vector3(OrigP1DeployPoint.x, OrigP1DeployPoint.y + _YRate, OrigP1DeployPoint.z);

		} else {
			StartPlanetPos = OrigStartPlanetPos;
			EndPlanetPos = OrigEndPlanetPos;
			P1DeployPoint = OrigP1DeployPoint;
		}

		TCrystall.position = new Vector3(StartPlanetPos.x, P1DeployPoint.y, 0);
	}

	public void PreparingGame() {
		P1Done = false;
		P2Done = false;
		ScoreAdded = false;

		PreparingGameB = true;
		InStartMenuB = false;
		InGameB = false;

		// Makes the next GetPlanet use the fixed slow speed 7.
		FirstPlanet = true;
	}

	public void InGame(bool Status) {
		PreparingGameB = false;
		InStartMenuB = false;
		InGameB = Status;
		// Spawns a planet only when none is visible, such as after MovePlanet hid the preparation
		// planet.
		if(InGameB && !PlanetGO.activeInHierarchy) {
			GetPlanet(StartPlanetPos);
		}
	}

	public void PackageDelivered(bool SecondPlayer = false) {
		Managers.planetManager.DoneAnimation(SecondPlayer);

		// Relies on ScoreAdded being reset to false for each new planet.
		if(!ScoreAdded) {
			Managers.gameManager.AddScore(1);
		}

		if(!TwoPlayerMode) {
			Managers.shareManager.UpdateScoreText(Managers.gameManager.Score);
			Managers.shareManager.MakeScreenShot();
		}
	}

	/// <summary>
	/// During preparation, the speed is forced to 20 while the planet is right of x = 0. At speed
	/// 10, a planet crosses the 26 units in 2.6 s.
	/// </summary>
	void MovePlanet() {
		if(PlanetGO.activeInHierarchy) {
			if(PreparingGameB)
				if(PlanetTransform.position.x > 0)
					PlanetSpeed = 20;

			PlanetTransform.Translate(Vector3.left * Time.deltaTime * PlanetSpeed);

			if(PlanetTransform.position.x < EndPlanetPos.x) {
				PlanetGO.SetActive(false);

				if(!FakePlanet) {
					// In preparation, a real planet is only hidden; InGame spawns the next one.
					if(!PreparingGameB) {
						bool Loose = false;

						if(!P1Done) {
							CallGameOver();
							P1Done = false;
							Loose = true;
						}

						// When both players missed, CallGameOver runs twice, once for each player.
						if(TwoPlayerMode && !P2Done) {
							CallGameOver(true);
							P2Done = false;
							Loose = true;
						}

						if(!Loose) {
							GetPlanet(StartPlanetPos);
							ScoreAdded = false;
							P1Done = false;
							P2Done = false;
						}
					}
				} else {
					GetPlanet(StartPlanetPos);
					P1Done = false;
					P2Done = false;
					ScoreAdded = false;
				}
			}
		}
	}

	void MoveCrystall() {
		if(GOCrystall.activeInHierarchy) {
			TCrystall.Translate(Vector3.left * Time.deltaTime * CrystallSpeed);

			// Once the crystal passes x = 1, it is hidden and 10 crystals are credited.
			if(TCrystall.position.x < 1f) {
				TCrystall.gameObject.SetActive(false);
				Managers.gameManager.ChangeCrystallCount(10);
			}
		}
	}

	void GetPlanet(Vector3 Position) {
		FakePlanet = false;
		if(FirstPlanet) {
			PlanetSpeed = 7f;
			FirstPlanet = false;
		} else {
			// The int overload excludes the maximum, so the speed is 7 to 14.
			PlanetSpeed = Random.Range(7,15);
		}

		// Once the score is above 10, 10% of planets in play are fakes.
		if(!InStartMenuB && Managers.gameManager.Score > 10) {
			if(Random.value < 0.1f) {
				FakePlanet = true;
			}
		}

		if(FakePlanet) {
			PlanetGO = Managers.planetManager.FakePlanet(Position);
			PlanetTransform = PlanetGO.transform;
			PlanetGO.SetActive(true);
		} else {
			bool _BestScore = false;
			if(InStartMenuB) {
				_BestScore = true;
			} else if(Managers.gameManager.IsNextPlanetBestScore()) {
				_BestScore = true;
			}

			PlanetTransform = Managers.planetManager.GeneratePlanet(Position, InGameB, _BestScore);
			PlanetTransform.position = Position;
			PlanetGO = PlanetTransform.gameObject;
			PlanetGO.SetActive(true);
		}

		// Each new planet has its own 20% chance to launch a crystal.
		GetCrystall();
	}

	public void Deploy(bool SecondPlayer) {
		GameObject _Package;
		Transform _PackageTransform;
		Vector3 _DeployPoint;
		bool _CanDeploy;

		if(!SecondPlayer) {
			_Package = P1Package;
			_PackageTransform = P1PackageTransform;
			_DeployPoint = P1DeployPoint;
			_CanDeploy = P1CanDeploy;
		} else {
			_Package = P2Package;
			_PackageTransform = P2PackageTransform;
			_DeployPoint = P2DeployPoint;
			_CanDeploy = P2CanDeploy;
		}

		// Drops only during play, when this player's package is not already flying and the
		// cooldown has elapsed.
		if(InGameB && !_Package.activeInHierarchy && _CanDeploy) {
			_PackageTransform.position = _DeployPoint;
			_Package.SetActive(true);

			StartCoroutine(Waiting(SecondPlayer));
		}
	}

	public void StartPrepareToGameCourutine() {
		StartCoroutine(PrepareToGameCourutine());
	}

	IEnumerator PrepareToGameCourutine() {
		TimeToWait = 2f;
		float T = 0;

		// A 2 s countdown that pauses while InTutorialScreen is set; BoostShip can lengthen it
		// while it runs.
		while(T < TimeToWait) {
			if(!InTutorialScreen) {
				T += Time.deltaTime;
			}

			yield return new WaitForEndOfFrame();
		}


		Managers.gameManager.StartGame();
	}

	/// <summary>
	/// Needs 10 crystals and a boost left; it spends the crystals and adds 10 points. Example: 25
	/// crystals and 2 boosts go to 15 and 1, then to 5 and 0 (the button is disabled); a third call
	/// does nothing.
	/// </summary>
	public void BoostShip () {
		int UsedCrystalls = 10;
		if(Managers.gameManager.Crystalls >= UsedCrystalls && Managers.gameManager.BoostCount > 0) {
			Managers.soundManager.PlaySoundSimple("SpaceShipHyperJump");
			Managers.shipManager.SuperBoost();

			Managers.gameManager.ChangeCrystallCount(-UsedCrystalls);

			Managers.gameManager.AddScore(UsedCrystalls);
			TimeToWait += 0.5f;
			Managers.gameManager.BoostCount--;
			Managers.uiManager.UpdateBoostCountText(Managers.gameManager.BoostCount);

			Managers.googlePlayManager.UnlockAchievementBasedOnHyperJumpCount();

			if(Managers.gameManager.BoostCount == 0) {
				Managers.uiManager.ChangeBoostCountButtonStatus(false);
			}
		}
	}

	IEnumerator Waiting(bool SecondPlayer) {
		if(!SecondPlayer) {
			P1CanDeploy = false;
		} else {
			P2CanDeploy = false;
		}

		yield return new WaitForSeconds(0.8f);

		if(!SecondPlayer) {
			P1CanDeploy = true;
		} else {
			P2CanDeploy = true;
		}
	}

	/// <summary>
	/// On a failed 20% roll, the crystal keeps its current state. The speed is 7 to 14.
	/// </summary>
	public void GetCrystall() {
		if(Random.value < 0.2f) {
			CrystallSpeed = Random.Range(7,15);

			Vector3 _CalculatedPos = new Vector3(StartPlanetPos.x, P1DeployPoint.y, 0);
			TCrystall.position = _CalculatedPos;

			GOCrystall.SetActive(true);
		}
	}

	/// <summary>
	/// Hides every moving object before reporting. SecondPlayerLoose tells GameOver which player
	/// lost.
	/// </summary>
	void CallGameOver(bool SecondPlayerLoose = false) {
		InGameB = false;
		GOCrystall.SetActive(false);
		PlanetGO.SetActive(false);
		PlanetTransform.gameObject.SetActive(false);
		P1Package.SetActive(false);
		P2Package.SetActive(false);

		Managers.gameManager.GameOver(TwoPlayerMode, SecondPlayerLoose);
	}

}

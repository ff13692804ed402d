/*
 * Spawns and animates one or two player ships. Awake creates a holder object per player at its
 * spawn point. SetupShip replaces that player's ship with a new instance parented to the holder
 * and leaves it hidden. SetUpPlayerPosition lifts player one's holder by 3.5 in two-player mode,
 * matching the layout in Observer. The animation methods set one trigger and reset the conflicting
 * ones, on player one's animator and also on player two's when a second ship exists. Player one's
 * ship must be set up before any animation method, because they use its animator without a null
 * check.
 */
using UnityEngine;

public class ShipManager : MonoBehaviour
{
    Vector3 P1ShipSpawnPoint = new Vector3(0, 3.5f, 0);
    Vector3 P2ShipSpawnPoint = new Vector3(0, -7, 0);
    Vector3 OrigP1ShipSpawnPoint;
    GameObject P1Ship, P2Ship;
    Animator P1ShipAnimation, P2ShipAnimation;

    GameObject P1SH, P2SH;

    /// <summary>
    /// Hashed once, so triggers are not looked up by string each call.
    /// </summary>
    int BoostHash = Animator.StringToHash("Boost");
    int SuperBoostHash = Animator.StringToHash("Super Boost");
    int StopHash = Animator.StringToHash("Stop");
    int NormalHash = Animator.StringToHash("Normal");

    void Awake()
    {
        P1SH = new GameObject("P1ShipHolder");
        P1SH.transform.position = P1ShipSpawnPoint;

        P2SH = new GameObject("P2ShipHolder");
        P2SH.transform.position = P2ShipSpawnPoint;

        OrigP1ShipSpawnPoint = P1ShipSpawnPoint;
    }

    public void SetUpRandomSecondPlayer()
    {
        SetupShip(Managers.shopManager.GetRandomOwnedShip(), true);
    }

    public void SetUpPlayerPosition(bool TwoPlayerMode = false)
    {
        if (TwoPlayerMode)
        {

            float _YRate = 0;

            if (TwoPlayerMode)
                _YRate = 3.5f;
            // Moving the holder carries the ship parented to it: P1 goes from (0, 3.5) to (0, 7).
            P1SH.transform.position = new Vector3(OrigP1ShipSpawnPoint.x, OrigP1ShipSpawnPoint.y + _YRate, OrigP1ShipSpawnPoint.z);
        }
        else
        {
            P1SH.transform.position = OrigP1ShipSpawnPoint;
        }
    }

    public void SetupShip(GameObject ShipPrefab, bool SecondPlayer = false)
    {
        GameObject _GO;
        Vector3 _SpawnPoint;
        if (!SecondPlayer)
        {
            _GO = P1Ship;
            _SpawnPoint = P1ShipSpawnPoint;
        }
        else
        {
            _GO = P2Ship;
            _SpawnPoint = P2ShipSpawnPoint;
        }

        if (_GO != null)
        {
            // Removes the previous ship, so each player has at most one ship instance.
            Destroy(_GO);
            _GO = null;
        }

        _GO = Instantiate(ShipPrefab, _SpawnPoint, Quaternion.identity) as GameObject;

        if (!SecondPlayer)
        {
            P1ShipAnimation = _GO.GetComponent<Animator>();
            P1Ship = _GO;
            P1Ship.transform.SetParent(P1SH.transform);
        }
        else
        {
            P2ShipAnimation = _GO.GetComponent<Animator>();
            P2Ship = _GO;
            P2Ship.transform.SetParent(P2SH.transform);
        }

        // New ships start hidden, with their animator set to Stop.
        ActivateShip(false, SecondPlayer);
    }

    /// <summary>
    /// Sends Stop to both animators, whichever ship is being shown or hidden; isInitialized skips
    /// animators that are not ready.
    /// </summary>
    public void ActivateShip(bool Activated, bool SecondPlayer = false)
    {
        if (P1ShipAnimation.isInitialized)
        {
            P1ShipAnimation.SetTrigger(StopHash);
            P1ShipAnimation.ResetTrigger(NormalHash);
            P1ShipAnimation.ResetTrigger(BoostHash);
            P1ShipAnimation.ResetTrigger(SuperBoostHash);
        }

        if (P2Ship != null)
        {
            if (P2ShipAnimation.isInitialized)
            {
                P2ShipAnimation.SetTrigger(StopHash);
                P2ShipAnimation.ResetTrigger(NormalHash);
                P2ShipAnimation.ResetTrigger(BoostHash);
                P2ShipAnimation.ResetTrigger(SuperBoostHash);
            }
        }

        if (!SecondPlayer)
        {
            P1Ship.SetActive(Activated);
        }
        else
        {
            if (P2Ship != null)
            {
                P2Ship.SetActive(Activated);
            }
        }
    }

    public void Boost()
    {
        // Resetting Stop and SuperBoost keeps older triggers from firing after Boost.
        P1ShipAnimation.ResetTrigger(StopHash);
        P1ShipAnimation.SetTrigger(BoostHash);
        P1ShipAnimation.ResetTrigger(SuperBoostHash);

        if (P2Ship != null)
        {
            if (P2ShipAnimation.isInitialized)
            {
                P2ShipAnimation.ResetTrigger(StopHash);
                P2ShipAnimation.SetTrigger(BoostHash);
                P2ShipAnimation.ResetTrigger(SuperBoostHash);
            }
        }
    }

    public void SuperBoost()
    {
        P1ShipAnimation.ResetTrigger(StopHash);
        P1ShipAnimation.ResetTrigger(NormalHash);
        P1ShipAnimation.SetTrigger(SuperBoostHash);

        if (P2Ship != null)
        {
            if (P2ShipAnimation.isInitialized)
            {
                P2ShipAnimation.ResetTrigger(StopHash);
                P2ShipAnimation.ResetTrigger(NormalHash);
                P2ShipAnimation.SetTrigger(SuperBoostHash);
            }
        }
    }

    public void NormalFlight()
    {
        P1ShipAnimation.ResetTrigger(StopHash);
        P1ShipAnimation.SetTrigger(NormalHash);
        P1ShipAnimation.ResetTrigger(BoostHash);
        P1ShipAnimation.ResetTrigger(SuperBoostHash);

        if (P2Ship != null)
        {
            if (P2ShipAnimation.isInitialized)
            {
                P2ShipAnimation.ResetTrigger(StopHash);
                P2ShipAnimation.SetTrigger(NormalHash);
                P2ShipAnimation.ResetTrigger(BoostHash);
                P2ShipAnimation.ResetTrigger(SuperBoostHash);
            }
        }
    }
}

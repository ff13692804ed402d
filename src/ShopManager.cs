/*
 * Builds one shop entry for each Ship in AllShips, colouring owned and unowned entries differently
 * and marking the entry named CurrentShipName. Clicking an entry's ship button calls
 * ChangeOrUnlockShip, which either buys the ship with crystals or switches to an already owned
 * one, then saves. CheckIfButton updates the clicked entry's visuals by reading the event system's
 * selected object. RestoreOwnedShipList marks ships owned from a saved list of names, and
 * GetRandomOwnedShip picks among the owned ones. Ship names act as lookup keys, and Find returns
 * the first match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopManager : MonoBehaviour
{
    [SerializeField]
    private RectTransform ShopContents;
    [SerializeField]
    private GameObject ShipItemPrefab;
    public string CurrentShipName;

    public List<Ship> AllShips = new List<Ship>();

    /// <summary>
    /// RGB 38,38,38 out of 255, a dark grey used as the background of unowned entries.
    /// </summary>
    private Color NotOwnedColor = new Color(38f / 255f, 38f / 255f, 38f / 255f);
    /// <summary>
    /// RGB 233,26,104 out of 255; used for owned entries both when the shop is built and after a
    /// purchase in CheckIfButton.
    /// </summary>
    private Color OwnedColor = new Color(233f / 255f, 26f / 255f, 104f / 255f);

    private Transform BackGround;

    /// <summary>
    /// Hashed once so setting the Bought trigger avoids a string lookup each time.
    /// </summary>
    private int BoughtHash = Animator.StringToHash("Bought");

    public void InicializeShop()
    {
        foreach (Ship ShipItem in AllShips)
        {
            Ship LocalShip = ShipItem;//нужно для использования в методе OnClick
            // Each ship prefab must carry a SpriteRenderer; its sprite becomes the button image.
            Sprite ShipSprite = LocalShip.ShipPrefab.GetComponent<SpriteRenderer>().sprite;

            GameObject NewShipItem = Instantiate(ShipItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            Transform NewShipItemTransform = NewShipItem.transform;
            // The item prefab must contain children with exactly these names (Ship Button, Unlock,
            // Background, Current, OWNED, SpaceShip Name, and Cost and New Item under Unlock); a
            // missing one yields null and the next call on it throws.
            Transform SpaceShipHolder = NewShipItemTransform.FindChild("Ship Button");
            SpaceShipHolder.GetComponent<Image>().sprite = ShipSprite;

            Transform Unlock = NewShipItemTransform.FindChild("Unlock");

            Animator NewShipItemAnimator = NewShipItem.GetComponent<Animator>();

            //If ship is owned -> paint it into light color and update 'Current' string
            //If ship is NOT owned -> paint it into dark color and set ships cost text
            if (LocalShip.Owned)
            {
                Unlock.gameObject.SetActive(false);
                NewShipItemTransform.FindChild("Background").GetComponent<Image>().color = OwnedColor;

                // Only the owned entry whose name equals CurrentShipName gets the Current marker,
                // so CurrentShipName must be set before the shop is built.
                if (LocalShip.ShipName == CurrentShipName)
                {
                    NewShipItemTransform.FindChild("Current").gameObject.SetActive(true);
                }

                NewShipItemTransform.FindChild("OWNED").gameObject.SetActive(true);

                // Sets the same Bought trigger that a purchase sets in CheckIfButton, so entries
                // owned at build time match freshly bought ones.
                NewShipItemAnimator.SetTrigger(BoughtHash);
            }
            else
            {
                NewShipItemTransform.FindChild("Background").GetComponent<Image>().color = NotOwnedColor;

                Unlock.gameObject.SetActive(true);
                Unlock.FindChild("Cost").GetComponent<Text>().text = LocalShip.ShipCost.ToString();

                if (ShipItem.NewShip)
                {
                    Unlock.FindChild("New Item").gameObject.SetActive(true);
                }
            }

            // The delegate captures LocalShip and passes only its name, so ChangeOrUnlockShip
            // looks the ship up again by name at click time.
            SpaceShipHolder.GetComponent<Button>().onClick.AddListener(
                delegate { ChangeOrUnlockShip(LocalShip.ShipName); });

            NewShipItemTransform.FindChild("SpaceShip Name").GetComponent<Text>().text = LocalShip.ShipName;
            // SetParent keeps world position by default and can alter scale, so localScale is
            // reset to one afterwards.
            NewShipItemTransform.SetParent(ShopContents);//make it child of needed gameobject
            NewShipItemTransform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// This method changes playing ship or unlocks it.
    /// </summary>
    /// <param name="ShipName"></param>
    public void ChangeOrUnlockShip(string ShipName)
    {
        // Find returns the first ship with this name, or null, in which case nothing happens.
        Ship SelectedShip = AllShips.Find(item => item.ShipName == ShipName);

        if (SelectedShip != null)
        {
            if (!SelectedShip.Owned)
            {
                int NeededCrystalls = SelectedShip.ShipCost;

                // The full cost is required: with a cost of 100, 99 crystals does nothing, and 100
                // buys the ship and leaves zero.
                if (Managers.gameManager.Crystalls >= NeededCrystalls)
                {
                    // Hides Unlock on the clicked entry, marks it owned and current, and sets its
                    // Bought trigger.
                    CheckIfButton(true);
                    SelectedShip.Owned = true;

                    // The cost is passed negated, so ChangeCrystallCount takes it away.
                    Managers.gameManager.ChangeCrystallCount(-NeededCrystalls);
                    Managers.shipManager.SetupShip(SelectedShip.ShipPrefab, false);
                    CurrentShipName = SelectedShip.ShipName;

                    LoadSaveManager.SaveData();

                    Managers.googlePlayManager.UnlockAchievementReadyToHyperjump();
                }
            }
            else
            {
                // An owned ship costs nothing; false updates the markers without setting the
                // Bought trigger.
                CheckIfButton(false);
                Managers.shipManager.SetupShip(SelectedShip.ShipPrefab, false);
                CurrentShipName = SelectedShip.ShipName;

                LoadSaveManager.SaveData();
            }
        }
    }

    /// <summary>
    /// Treats the selected object as the ship button, a direct child of the shop entry. It hides
    /// that entry's Unlock part, turns off every object tagged CurrentShipPointer, then marks the
    /// entry owned and current. If nothing is selected, no visuals change.
    /// </summary>
    private void CheckIfButton(bool NewShip = false)
    {
        GameObject Obj = EventSystem.current.currentSelectedGameObject;

        if (Obj != null)
        {
            Transform SelectedItem = Obj.transform.parent;
            Transform ShipItemUnlock = SelectedItem.FindChild("Unlock");
            ShipItemUnlock.gameObject.SetActive(false);
            GameObject[] Pointers = GameObject.FindGameObjectsWithTag("CurrentShipPointer");
            foreach (GameObject Pointer in Pointers)
            {
                if (Pointer.activeInHierarchy)
                {
                    Pointer.SetActive(false);
                }

            }
            if (NewShip)
            {
                Animator NewShipItemAnimator = SelectedItem.GetComponent<Animator>();
                NewShipItemAnimator.SetTrigger(BoughtHash);
            }

            SelectedItem.FindChild("Background").GetComponent<Image>().color = OwnedColor;
            SelectedItem.FindChild("Current").gameObject.SetActive(true);
            SelectedItem.FindChild("OWNED").gameObject.SetActive(true);

        }
    }

    public GameObject GetRandomOwnedShip()
    {
        // At least one ship must be owned; with none the array is empty and indexing it throws.
        Ship[] OwnedShipsList = AllShips.FindAll(ShipItem => ShipItem.Owned ).ToArray();

        // The integer Random.Range excludes its upper bound; with 3 owned ships the index is 0, 1
        // or 2.
        Ship RandomShip = OwnedShipsList[Random.Range(0, OwnedShipsList.Length)];
        return RandomShip.ShipPrefab;
    }

    public void RestoreOwnedShipList(List<string> OwnedShipNamesList)
    {
        // An empty list leaves every Owned flag as it was.
        if (OwnedShipNamesList.Count > 0)
        {
            foreach (string ShipName in OwnedShipNamesList)
            {
                Ship SelectedShip = AllShips.Find(item => item.ShipName == ShipName);

                if (SelectedShip == null)//if old version, load star ship
                {
                    // A saved name with no matching ship marks the ship named CurrentShipName as
                    // owned instead.
                    SelectedShip = AllShips.Find(item => item.ShipName == CurrentShipName);
                }

                SelectedShip.Owned = true;
            }

            foreach (Ship ShipItem in AllShips)
            {
                if (OwnedShipNamesList.Contains(ShipItem.ShipName))
                {
                    ShipItem.Owned = true;
                }
            }
        }
    }

    /// <summary>
    /// Scans every ship and returns true if any name matches exactly, with case counted.
    /// </summary>
    public bool IsShipExcist(string ShipName)
    {
        bool Check = false;
        foreach (Ship ShipItem in AllShips) {

            if (ShipItem.ShipName == ShipName)
            {
                Check = true;
            }
        }

        if (Check)
        {
            return true;
        }
        return false;
    }
}

/*
 * Holds one shop ship's name, price, ownership, new-item flag and prefab; marked Serializable so
 * Unity can edit and store lists of it.
 */
using UnityEngine;

[System.Serializable]
public class Ship
{
    public string ShipName;
    public int ShipCost;
    public bool Owned;
    public bool NewShip;
    public GameObject ShipPrefab;

    public Ship(string shipname, int shipcost, bool owned, bool newship, GameObject shipprefab)
    {
        ShipName = shipname;
        ShipCost = shipcost;
        Owned = owned;
        NewShip = newship;
        ShipPrefab = shipprefab;
    }
}

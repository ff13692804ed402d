using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class LoadSaveManager : MonoBehaviour
{
    /// <summary>
    /// File.Create truncates, so every call fully replaces the previous save.
    /// </summary>
    public static void SaveData()
    {
        //задаем путь к сохранению
        string filePath = Application.persistentDataPath + "/GameData.dat";
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream saveFile = File.Create(filePath);
        //записываем данные во временные переменные
        GameData data = new GameData();
        data.Crystalls = Managers.gameManager.Crystalls;
        data.BestScore = Managers.gameManager.BestScore;
        data.CurrentShipName = Managers.shopManager.CurrentShipName;
        List<string> SaveList = new List<string>();

        // Only owned ships are stored, by name; ownership is rebuilt from these names on load.
        foreach (Ship S in Managers.shopManager.AllShips)
        {
            if (S.Owned)
            {
                SaveList.Add(S.ShipName);
            }
        }
        data.OwnedShipNames = SaveList;
        data.RAD = Managers.adMobManager.AdsRemoved;
        //сохраняем, закрываем
        formatter.Serialize(saveFile, data);
        saveFile.Close();
    }

    public static void LoadData()
    {
        //задаем путь и проверяем есть ли файл сохранения 
        string filePath = Application.persistentDataPath + "/GameData.dat";
        if (File.Exists(filePath))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            //из файла сохранения читаем только ожидаемые типы
            formatter.Binder = new GameDataBinder();
            //открываем файл для чтения
            FileStream saveFile = File.Open(filePath, FileMode.Open);
            //помещаем данне из файла в переменные класса, закрываем файл
            GameData data;
            try
            {
                // On a rejected file the shop gets default ships and no other loaded value is
                // applied.
                data = (GameData)formatter.Deserialize(saveFile);
            }
            catch (SerializationException e)
            {
                //нечитаемый файл отклоняется, корабли инициализируются как без сохранения
                Debug.LogException(e);
                Managers.shopManager.InicializeShop();
                return;
            }
            finally
            {
                saveFile.Close();
            }

            Managers.gameManager.Crystalls = data.Crystalls;
            // Passed through SetBestScore so the UI and the boost count update too; a saved best
            // below the current value is ignored.
            Managers.gameManager.SetBestScore(data.BestScore);
            string LoadedShipName = data.CurrentShipName;
            //если в файле сохранения нет текущего активного корабля, то делаем активным дефолтный
            if (!Managers.shopManager.IsShipExcist(LoadedShipName))
            {
                LoadedShipName = "Stariee";
            }
            Managers.shopManager.CurrentShipName = LoadedShipName;
            // Ownership and the current ship name must be restored before InicializeShop builds
            // the shop.
            Managers.shopManager.RestoreOwnedShipList(data.OwnedShipNames);
            Managers.adMobManager.AdsRemoved = data.RAD;
            Managers.shopManager.InicializeShop();
        }
        else
        {
            //Если файл не существует, то корабли инициализируеются дефолтовыми значениями
            Managers.shopManager.InicializeShop();
        }
    }
}

/// <summary>
/// Only GameData and List&lt;string&gt; may be created from the save file; any other type name
/// throws SerializationException, which LoadData catches.
/// </summary>
class GameDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(GameData).FullName)
        {
            return typeof(GameData);
        }
        if (typeName.StartsWith("System.Collections.Generic.List`1[[System.String,", StringComparison.Ordinal))
        {
            return typeof(List<string>);
        }
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

/// <summary>
/// BinaryFormatter matches these fields by name, so renaming or removing one stops existing saves
/// from mapping onto this class.
/// </summary>
[System.Serializable]
class GameData
{
    //набор данных нужных на сохранение
    public int Crystalls;
    public int BestScore;

    public List<string> OwnedShipNames;
    public string CurrentShipName;
    public bool RAD;
}

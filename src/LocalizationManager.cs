/*
 * Loads the string table for the device language once, in Awake, and answers lookups by string
 * name.
 */
using UnityEngine;
using System.Xml;

public class LocalizationManager : MonoBehaviour
{
    public XmlDocument xmlDoc;

    void Awake()
    {
        string SystemLang = Application.systemLanguage.ToString();
        // English, for example, loads values-English/strings, and values/strings is used when that
        // resource is absent.
        SystemLang = "-" + SystemLang;
        TextAsset textAsset = (TextAsset)Resources.Load("values" + SystemLang + "/strings", typeof(TextAsset));
        if (textAsset == null)
        {
            textAsset = (TextAsset)Resources.Load("values/strings", typeof(TextAsset));
        }
        xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);
    
    }

    public string GetLocalizatedString(string StringID)
    {
        XmlNodeList NodeList=xmlDoc.SelectNodes("/resources/string[@name='"+StringID+"']");
        // An unknown ID matches no node, so Item(0) is null and reading InnerText throws.
        string Loc = NodeList.Item(0).InnerText;
        return Loc;
    }
}

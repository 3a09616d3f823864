/*
 * Parses arcade level definitions from an XML text asset into a list of ArcadeLevelData entries.
 * GetData finds every ArcadeLevels element, walks its Level children and copies Id, Rounds and
 * Target into one new entry per Level. Results accumulate in the public list created once in the
 * constructor and returned by reference, so calling GetData twice on one loader appends a second
 * copy of every level.
 */
using System.Xml;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ArcadeLevelsLoader {

    public List<Structs.ArcadeLevelData> arcadeLevelsData;

    public ArcadeLevelsLoader()
    {
        arcadeLevelsData = new List<Structs.ArcadeLevelData>();
    }

    public List<Structs.ArcadeLevelData> GetData(TextAsset xml)
    {
        XmlDocument lvl = new XmlDocument();
        // With the resolver set to null, LoadXml does not fetch external DTDs or entities.
        lvl.XmlResolver = null;
        lvl.LoadXml(xml.text);

        XmlNodeList levelsLst = lvl.GetElementsByTagName("ArcadeLevels");

        foreach (XmlNode levelVal in levelsLst)
        {
            XmlNodeList levelValues = levelVal.ChildNodes;
            // Only Level elements add an entry; comments and other nodes are skipped.
            foreach (XmlNode level in levelValues)
            {
                Structs.ArcadeLevelData levelData = new Structs.ArcadeLevelData();

                if (level.Name.Equals("Level"))
                {
                    XmlNodeList configValues = level.ChildNodes;
                    
                    // Unknown children are ignored, and a missing one leaves its field at the
                    // default. int.Parse throws on non-numeric text, which ends the load with the
                    // earlier levels already in the list.
                    foreach (XmlNode config in configValues)
                    {
                        if (config.Name.Equals("Id"))
                            levelData.Id = int.Parse(config.InnerText);
                        else if (config.Name.Equals("Rounds"))
                            levelData.Rounds = int.Parse(config.InnerText);
                        else if (config.Name.Equals("Target"))
                            levelData.Target = int.Parse(config.InnerText);
                    }
                    arcadeLevelsData.Add(levelData);
                }
            }
        }
        
        return arcadeLevelsData;
    }
}

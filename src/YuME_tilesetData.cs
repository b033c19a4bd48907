/*
 * A serializable asset describing one tileset: its name, its custom brush folder, and string
 * entries for tiles and brushes, both lists starting empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class YuME_tilesetData : ScriptableObject {

    public string         tileSetName;

    public string         customBrushDestinationFolder;

    public List<string>   tileData             = new List<string>();
    public List<string>   customBrushData     = new List<string>();

}

/*
 * A ScriptableObject asset, made from the Yuponic/Utils create menu, that stores prefab sampler
 * settings: a pivot choice, a destination folder and a name suffix.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName="YuME_prefabSamplerSettings", menuName="Yuponic/Utils", order=1)]

public class YuME_prefabSamplerData : ScriptableObject {

    public int yPivotType;
    public string[] yPivotTypes = new string[3];

    public string  destinationFolder  = "Assets/";
    public string   appendName        = "";

	public Texture2D    configButton;
}

/*
 * Holds a serialized list of map GameObjects and has no behavior of its own.
 */
using UnityEngine;
using System.Collections.Generic;



public class YuME_MapManager : MonoBehaviour {

     public List<GameObject> mapList;

}

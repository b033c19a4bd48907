/*
 * A MonoBehaviour whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;



public class YuME_Preferences : MonoBehaviour {

	void Start () {

	}
	
	
	void Update () {

	}

}

/*
 * Keeps one character active, starting with the first, and a 100-pixel button in the top-right
 * corner cycles to the next.
 */
using UnityEngine;

public class Swapper : MonoBehaviour {

	public GameObject[] character;
	public int index = 0;
	public Texture btn_tex;

	// Use this for initialization
	void Awake () {

		for(int i = 0; i < character.Length; i++){
			character[i].SetActive(false);
		}

		character[0].SetActive(true);

	}

	void OnGUI(){

		if (GUI.Button (new Rect (Screen.width-100 ,0,100,100 ), btn_tex)) {

			character[index].SetActive(false);
			index++;
			// Wraps to 0 after the last character; with three characters, index 2 becomes 0.
			index %= character.Length;
			character[index].SetActive(true);

		}

	}
}

/*
 * Shows a toolbar of effect prefab names and spawns the chosen prefab at this object's position
 * each time the selection changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Demo : MonoBehaviour
{

	public GameObject[] effects;

	private int selected = 0;
	private GameObject instance = null;
	private bool loopedEffect = false;

	// Use this for initialization
	void Start()
	{
		OnSwitch();
	}

	void OnGUI()
	{
		List<string> names = new List<string>();

		foreach (GameObject go in effects)
		{
			names.Add(go.name);
		}

		int sel = selected;

		selected = GUILayout.Toolbar(selected, names.ToArray());

		if (selected != sel)
		{
			OnSwitch();
		}
	}

	/// <summary>
	/// The previous instance is destroyed only if it loops; prefabs with ParticleAutoDestruction
	/// remove themselves.
	/// </summary>
	void OnSwitch()
	{
		if (loopedEffect && instance != null)
		{
			Destroy(instance);
		}

		instance = Instantiate(effects[selected], transform.position, Quaternion.identity);

		if (instance.GetComponent<ParticleAutoDestruction>() != null)
		{
			loopedEffect = false;
		}
		else
		{
			loopedEffect = true;
		}
	}

}

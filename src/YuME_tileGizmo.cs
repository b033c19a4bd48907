/*
 * Draws a scalable icon at the object's position in the Scene view; customBrushMeshName stays
 * hidden in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;


public class YuME_tileGizmo : MonoBehaviour {


	[HideInInspector]
	public List<string> customBrushMeshName;
	

    void OnDrawGizmos() {
         Gizmos.DrawIcon(transform.position, "YuME_tileGizmo", true);
    }
}

/*
 * Shows only the children whose underscore-separated name has the label as its first part and the
 * level as its third. For example, "Atk_x_2" is shown for label Atk at level 2. Every child name
 * needs at least three parts.
 */
using UnityEngine;

namespace Project.UI
{
	public class UpgradePetAbilityViewer : MonoBehaviour
	{
		public void SetLevel(string label, int level)
		{
			for(var i = 0; i < this.transform.childCount; i++)
			{
				var obj = this.transform.GetChild(i).gameObject;
				string[] names = obj.name.Split('_');
				obj.SetActive(names[0].Equals(label) && names[2].Equals(level.ToString()));
			}
		}
	}
}

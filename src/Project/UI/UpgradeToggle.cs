/*
 * A tab toggle whose OnDown raises onDown. It has a selected-state object and an optional update
 * badge, which Awake hides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
	public class UpgradeToggle : MonoBehaviour
	{
		#region イベント
		public Action onDown;
		#endregion

		#region プロパティ

		#endregion

		#region フィールド
		[SerializeField]
		private GameObject selectedStateObj;
		[SerializeField]
		private GameObject updateImage;
		#endregion

		#region パブリックメソッド
		public void OnDown()
		{
			this.onDown();
		}

		public void SetOn(bool isOn)
		{
			this.selectedStateObj.SetActive(isOn);
		}


		public void SetUpdateVisible(bool visible)
		{
			// The badge may be left unassigned, and Unity's object null check then skips it.
			if(this.updateImage)
			{
				this.updateImage.SetActive(visible);
			}
		}
		#endregion

		#region プライベートメソッド
		private void Awake()
		{
			this.SetUpdateVisible(false); 
		}
		#endregion
	}
}

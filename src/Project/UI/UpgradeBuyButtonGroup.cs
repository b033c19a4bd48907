/*
 * Holds the buy buttons indexed by ButtonType and forwards their clicks through onClickButton with
 * the matching type. The array order must match the enum: index 0 is gold, 1 is ad and 2 is stage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Project.UI
{
	public class UpgradeBuyButtonGroup : MonoBehaviour
	{
		#region イベント
		public Action<ButtonType> onClickButton;
		#endregion

		#region プロパティ

		#endregion

		#region フィールド
		[SerializeField]
		private UpgradeBuyButton[] buttons;
		#endregion

		#region パブリックメソッド
		public void SetButtonVisibleAll(bool visible)
		{
			foreach(var button in this.buttons)
			{
				button.gameObject.SetActive(visible);
			}
		}

		public void SetButtonVisible(ButtonType type, bool visible)
		{
			var index = (int)type;
			this.buttons[index].gameObject.SetActive(visible);
		}

		public void SetGoldCost(int gold)
		{
			this.buttons[(int)ButtonType.Gold].SetGoldCost(gold);
		}

		public void SetAdCost(int adCount, int adAmount)
		{
			this.buttons[(int)ButtonType.Ad].SetAdCost(adCount, adAmount);
		}

		public void SetStageCost(int level, int maxLevel)
		{
			this.buttons[(int)ButtonType.Stage].SetStageCost(level, maxLevel);
		}
		#endregion

		#region プライベートメソッド
		public enum ButtonType
		{
			Gold = 0,
			Ad = 1,
			Stage = 2
		}

		/// <summary>
		/// Each button's mode is set to its array index, so button 0 gets the gold icon, button 1
		/// the ad icon and button 2 no icon. The index copy keeps each lambda bound to its own
		/// value; otherwise every lambda would share the loop variable.
		/// </summary>
		private void Awake()
		{
			for (var i = 0; i < this.buttons.Length; i++)
			{
				var index = i;
				var button = this.buttons[index];
				button.SetMode(i);

				button.onClick = () =>
				{
					this.onClickButton((ButtonType)index);
				};
			}
		}
		#endregion
	}
}

/*
 * One upgrade row that shows a level, a cost and an upgrade button; clicking the button raises
 * onUpgrade. Awake hides the button first. SetLevel and SetCost both toggle it, so whichever of
 * them is called last decides whether it shows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
	public class SkillUpgradeWidget : MonoBehaviour
	{
		#region イベント
		public Action onUpgrade;
		#endregion

		#region プロパティ

		#endregion

		#region フィールド
		[SerializeField]
		private Button button;
		[SerializeField]
		private Image buttonIconImage;
		[SerializeField]
		private Sprite[] buttonIconSprites;
		[SerializeField]
		private Text levelText;
		[SerializeField]
		private Text costText;
		[SerializeField]
		private GameObject upgradeImage;
		[SerializeField]
		private GameObject[] levelImages;
		#endregion

		#region パブリックメソッド
		public void SetButtonVisible(bool visible)
		{
			this.button.gameObject.SetActive(visible);
		}

		/// <summary>
		/// When level images exist, only the image at index level minus 1 is shown; for example,
		/// level 2 of 3 shows levelImages[1]. The text reads "2/3" below the max and "MAX" at the
		/// max; above the max the text keeps its old value.
		/// </summary>
		public void SetLevel(int level, int maxLevel)
		{
			if(0 < this.levelImages.Length)
			{
				for(int i = 1; i <= maxLevel; i++)
				{
					this.levelImages[i - 1].SetActive(i == level);
				}
			}

			if(level < maxLevel)
			{
				this.levelText.text = string.Format("{0}/{1}", level, maxLevel);
			}
			else if(level == maxLevel)
			{
				this.levelText.text = "MAX";
			}

			this.button.gameObject.SetActive(level < maxLevel);
			this.SetButtonVisible(level < maxLevel);
		}

		public void SetCostType(int type)
		{
			this.buttonIconImage.sprite = this.buttonIconSprites[type];
		}

		/// <summary>
		/// The button shows only when the budget covers the cost; for example, a cost of 50 with a
		/// budget of 40 hides it.
		/// </summary>
		public void SetCost(int budget, int cost)
		{
			this.costText.text = cost.ToString();

			this.SetButtonVisible(cost <= budget);
		}

		public void HideCost()
		{
			this.button.gameObject.SetActive(false);
		}

		public void SetUpgradeVisible(bool visible)
		{
			this.upgradeImage.SetActive(visible);
		}
		#endregion

		#region プライベートメソッド
		private void Awake()
		{
			this.SetButtonVisible(false);

			// onUpgrade is invoked without a null check, so it must be assigned before the first
			// click.
			this.button.onClick.AddListener(
				() =>
				{ 
					this.onUpgrade();
				}
			);
		}
		#endregion
	}
}

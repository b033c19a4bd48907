/*
 * One purchase button that can show a cost icon, a cost number, an ad progress count or a stage
 * requirement; a click raises onClick. Modes 0 and 1 pick the matching icon sprite, and mode 2 or
 * higher hides the icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Project.UI
{
	public class UpgradeBuyButton : MonoBehaviour
	{
		#region イベント
		public Action onClick;
		#endregion

		#region プロパティ

		#endregion

		#region フィールド
		[SerializeField]
		private Button button;

		[SerializeField]
		private Image iconImage;

		[SerializeField]
		private Text costText;

		[SerializeField]
		private Text stageText;

		[SerializeField]
		private Sprite[] iconSprites;
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// Uses the same icon rules as SetMode but keeps the cost number; the stage text is
		/// cleared.
		/// </summary>
		public void SetCost(int mode, int cost)
		{
			this.costText.text = cost.ToString();
			this.stageText.text = "";
			this.iconImage.gameObject.SetActive(mode < 2);
			if (mode == 0)
			{
				this.iconImage.sprite = this.iconSprites[0];
			}
			else if(mode == 1)
			{
				this.iconImage.sprite = this.iconSprites[1];
			}
		}


		public void SetMode(int mode)
		{
			this.costText.text = "";
			this.stageText.text = "";
			this.iconImage.gameObject.SetActive(mode < 2);
			if (mode == 0)
			{
				this.iconImage.sprite = this.iconSprites[0];
			}
			else if (mode == 1)
			{
				this.iconImage.sprite = this.iconSprites[1];
			}
		}

		public void SetGoldCost(int cost)
		{
			this.costText.text = cost.ToString();
		}

		/// <summary>
		/// The count is capped at max before display; for example, count 7 with max 5 shows "5/5".
		/// </summary>
		public void SetAdCost(int count, int max)
		{
			count = Mathf.Min(count, max);
			this.costText.text = string.Format("{0}/{1}", count, max);
		}

		/// <summary>
		/// The label line is followed by the progress on a new line; for example, level 3 of 10
		/// adds "3/10".
		/// </summary>
		public void SetStageCost(int level, int maxLevel)
		{
			this.stageText.text = "关卡";
			this.stageText.text += string.Format("\n{0}/{1}", level, maxLevel);
		}
		#endregion

		#region プライベートメソッド
		private void Awake()
		{
			// onClick has no null check, so the owner must assign it before any click; the group
			// assigns it in its own Awake.
			this.button.onClick.AddListener(
				() =>
				{ 
					this.onClick();
				}
			);
		}
		#endregion
	}
}

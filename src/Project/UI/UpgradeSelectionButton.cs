/*
 * A single icon button with lock, selection, check and update overlays; clicks raise onClick.
 * Awake hides the check mark and locks the button, which also clears the selection and check
 * overlays. Every instance therefore starts locked until Unlock is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
	public class UpgradeSelectionButton : MonoBehaviour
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
		private GameObject lockImage;

		[SerializeField]
		private GameObject selectImage;

		[SerializeField]
		private GameObject checkImage;

		[SerializeField]
		private GameObject updateImage;

		#endregion

		#region パブリックメソッド
		public void SetIcon(Sprite dragonSprite)
		{
			this.iconImage.sprite = dragonSprite;
		}

		public void Unlock()
		{
			this.lockImage.SetActive(false);
		}

		public void Unselect()
		{
			this.selectImage.SetActive(false);
		}

		public void Select()
		{
			this.selectImage.SetActive(true);
		}

		public void UnCheck()
		{
			this.checkImage.SetActive(false);
		}

		public void Check()
		{
            this.checkImage.SetActive(true);
        }

        public void SetUpdateVisible(bool visible)
        {
            this.updateImage.SetActive(visible);
        }

		#endregion

		#region プライベートメソッド
		private void Awake()
		{
			this.checkImage.SetActive(false);
			// onClick must be assigned before the first click; the group assigns it right after
			// Instantiate.
			this.button.onClick.AddListener(
				() =>
				{ 
					this.onClick();
				}
			);

			this.Lock();
		}

		/// <summary>
		/// Lock only changes overlay images; the Button itself stays clickable.
		/// </summary>
		private void Lock()
		{
			this.lockImage.SetActive(true);
			this.Unselect();
			this.UnCheck();
		}
		#endregion
	}
}

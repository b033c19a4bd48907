/*
 * At Awake, builds one selection button per icon sprite, in the order of the icons array. It
 * tracks one selected index and one checked index, and each is -1 until first set. Selecting a
 * different button unselects the previous one, marks the new one and raises onSelect; checking
 * works the same way but raises no event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.UI
{
	public class UpgradeSelectionButtonGroup : MonoBehaviour
	{
		#region イベント
		public Action<int> onSelect;
		#endregion

		#region プロパティ

		#endregion

		#region フィールド
		[SerializeField]
		private UpgradeSelectionButton button;
		[SerializeField]
		private Sprite[] icons;

		private List<UpgradeSelectionButton> list = new List<UpgradeSelectionButton>();
		private int selectedIndex = -1;
        private int checkedIndex = -1;
		#endregion

		#region パブリックメソッド
		public void SetUpgradeVisibleAll(bool visible)
		{
			foreach(var button in this.list)
			{
				button.SetUpdateVisible(visible);
			}
		}

        public void SetUpdateVisible(int index, bool visible)
        {
            this.list[index].SetUpdateVisible(visible);
		}

		public void UnlockButtons(int[] indices)
		{
			for(var i = 0; i < indices.Length; i++)
			{
				UnlockButton(indices[i]);
			}
		}
		public void UnlockButton(int index)
		{
			this.list[index].Unlock();
		}

		/// <summary>
		/// Selecting the index that is already selected does nothing and raises no event. For
		/// example, with 2 selected, SelectButton(4) unselects 2, selects 4 and invokes
		/// onSelect(4).
		/// </summary>
		public void SelectButton(int index)
		{
			if (index == this.selectedIndex)
			{
				return;
			}

			else if(0 <= this.selectedIndex)
			{
				this.list[this.selectedIndex].Unselect();
			}
			this.selectedIndex = index;
			this.list[this.selectedIndex].Select();
			this.onSelect?.Invoke(this.selectedIndex);
		}

        /// <summary>
        /// Works like SelectButton, but moves the check mark and raises no event.
        /// </summary>
        public void CheckButton(int index)
        {
            if(index == this.checkedIndex)
            {
                return;
            }

            else if(0 <= checkedIndex)
            {
                this.list[this.checkedIndex].UnCheck();
            }
            this.checkedIndex = index;
            this.list[this.checkedIndex].Check();
        }
		#endregion

		#region プライベートメソッド	
		private void Awake()
		{
			for (var i = 0; i < this.icons.Length; i++)
			{
				// Passing false as the third argument keeps the prefab's local layout under this
				// transform.
				UpgradeSelectionButton obj = Instantiate(this.button, this.transform, false);
				obj.SetIcon(this.icons[i]);

				// The copied index keeps each click bound to its own button position.
				int index = i;
				obj.onClick = () =>
				{
					this.SelectButton(index);
				};

				this.list.Add(obj);
			}
			

		}
		#endregion
	}
}

/*
 * Manages the upgrade tabs: it keeps one selected index and raises onSelect on each Select. A
 * static unlocked flag is shared by every instance for the life of the app. A tap on the tab that
 * is already selected is ignored. While the flag is false, each Select runs Unlock, and the flag
 * becomes true once the current stage is 16 or more.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
	public class UpgradeToggleGroup : MonoBehaviour
	{
		#region イベント
		public Action<int> onSelect;
		#endregion

		#region プロパティ
		public static bool unlocked { get; private set; }
		#endregion

		#region フィールド
		[SerializeField]
		private UpgradeToggle[] toggles;
		[SerializeField]
		private UnlockCtrl unlockLayout;

		private int selectedIndex;
		#endregion

		#region パブリックメソッド
		public void Unlock()
		{
			this.unlockLayout.Unlock();
			if(16 <= Project.Model.Level.GetCurrentStageLevel())
			{
				this.unlockLayout.gameObject.SetActive(false);
				unlocked = true;
			}
		}

		public void Select(int index)
		{
			// selectedIndex starts at 0, so the first Select turns off toggle 0, which is the one
			// Awake turned on.
			this.toggles[this.selectedIndex].SetOn(false);
			this.selectedIndex = index;
			this.toggles[this.selectedIndex].SetOn(true);

			this.onSelect?.Invoke(this.selectedIndex);

			if(!unlocked)
			{
				this.Unlock();
			}
		}
		public void SetUpdateVisible(int index, bool visible)
        {
            // Update badges stay hidden until the unlocked flag is set.
            if (!unlocked)
            {
                return;
            }

			this.toggles[index].SetUpdateVisible(visible);
		}
		#endregion

		#region プライベートメソッド
		private void Awake()
		{
			// If an earlier scene already unlocked the tabs, a new group applies the unlock again
			// when it wakes.
			if(unlocked)
			{
				this.Unlock();
			}

			for (var i = 0; i < this.toggles.Length; i++)
			{
				var toggle = this.toggles[i];
				
				toggle.SetOn(i == 0);
				var index = i;

				toggle.onDown = () =>
				{
					if (index == this.selectedIndex)
					{
						return;
					}
					this.Select(index);
				};

				toggle.SetUpdateVisible(false);
			}
		}
		#endregion
	}
}

/*
 * Preview for an upgrade screen that shows one dragon model under dragonPivot and one breath
 * effect under breathPivot, and slides and scales itself between two configured positions. Breath
 * effects are loaded from Resources once per MagicType and cached, so playing one again reuses the
 * instance.
 */
using Project.Model;
using UnityEngine;

namespace Project.UI
{
	public class UpgradeHeroViewer : MonoBehaviour
	{
		#region フィールド
		[SerializeField]
		private Transform dragonPivot;
		[SerializeField]
		private Transform breathPivot;
		[SerializeField]
		private Vector3 magicPosition;
		[SerializeField]
		private Vector3 dragonPosition;

		private Dragon dragon;
		/// <summary>
		/// Sized to the number of MagicType names, so an id passed to PlayBreath must be between 0
		/// and that count minus 1, or indexing throws.
		/// </summary>
		private MagicItem[] breaths = new MagicItem[System.Enum.GetNames(typeof(MagicType)).Length];
		private MagicItem breath;
		#endregion

		#region パブリックメソッド
		public void SetDragon(int id)
		{
			if (this.dragon)
			{
				// The old model is destroyed before the new one loads; id 3 loads
				// Dragons/Dragon_3.
				Destroy(this.dragon.gameObject);
			}
			this.dragon = Instantiate(Resources.Load<Dragon>(string.Format("Dragons/Dragon_{0}", id)), this.dragonPivot, false);
			this.dragon.transform.localPosition = Vector3.zero;
		}

		public void SetVisible(bool visible)
		{
			this.dragonPivot.gameObject.SetActive(visible);
		}

		// 0: 마법 탭 위치, 1: 드래곤 탭 위치
		public void SetPosition(float rate)
		{
			this.transform.localPosition = Vector3.Lerp(this.magicPosition, this.dragonPosition, rate);
		}

		public void SetScale(float scale)
		{
			this.transform.localScale = Vector3.one * scale;
		}

		public void PlayBreath(int id)
		{
			// Stops the current breath first so that only one plays at a time.
			this.StopBreath();
			if (!this.breaths[id])
			{
				this.breaths[id] = Instantiate(Resources.Load<MagicItem>("Magics/" + System.Enum.GetNames(typeof(MagicType))[id]), this.breathPivot, false);
				this.breaths[id].transform.localPosition = Vector3.zero;
			}
			this.breath = this.breaths[id];
			this.breath.Play();
		}

		public void StopBreath()
		{
			if (this.breath)
			{
				this.breath.Stop();
			}
		}
		#endregion
	}
}

/*
 * Shows the pet model child that matches a label and level, and spins the viewer around Y without
 * end. Start builds a looping 90-degree rotation that lasts a quarter of durationPerTurn, so four
 * loops make one full turn. SetModel resets the rotation and restarts that tween, so Start must
 * have run first.
 */
using DG.Tweening;
using UnityEngine;

namespace Project.UI
{
	public class UpgradePetViewer : MonoBehaviour
	{
		#region フィールド
		[SerializeField]
		private float durationPerTurn;

		private Tweener tweener;
		#endregion

		#region パブリックメソッド
		public void SetModel(string label, int level)
		{
			for (var i = 0; i < transform.childCount; i++)
			{
				var child = this.transform.GetChild(i);
				var names = child.name.Split('_');
				
				child.gameObject.SetActive(names[0].Equals(label) && names[2].Equals(level.ToString()));
				transform.localRotation = Quaternion.identity;
				this.tweener.Restart(true, -1);
			}
		}
		#endregion

		#region プライベートメソッド
		private void Start()
		{
			this.tweener = this.transform.DORotate(new Vector3(0, 90, 0), this.durationPerTurn * 0.25f, RotateMode.Fast)
				.SetEase(Ease.Linear)
				.SetLoops(-1, LoopType.Incremental);
		}
		#endregion
	}
}

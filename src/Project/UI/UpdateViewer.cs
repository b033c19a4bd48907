/*
 * Uses DOTween to scale the object to 1.1 and back forever, starting in Awake; each direction
 * takes 0.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace Project.UI
{
	public class UpdateViewer :MonoBehaviour
	{
		private void Awake()
        {
			this.transform.DOScale(Vector3.one * 1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
    }
}

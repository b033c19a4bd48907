/*
 * Makes the spawn marker pulse by tweening its material colour to half alpha and back forever with
 * DOTween.
 */
using UnityEngine;
using DG.Tweening;
namespace Project.Model
{
    public class SpawnPoint : MonoBehaviour
    {
        [SerializeField] new MeshRenderer renderer;

        void Start()
        {
            var color = renderer.material.color;
            color.a = 0.5f;
            renderer.material.DOColor(color, 1).SetLoops(-1, LoopType.Yoyo);
        }
    }
}

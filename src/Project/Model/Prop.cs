/*
 * Swaps every child mesh's material for a shared alpha material and back. Awake records each
 * renderer's material in the same order, so UseAlpha(false) puts materials[i] back on renderer i.
 */
using UnityEngine;

namespace Project.Model
{
    public class Prop : MonoBehaviour
    {
        [SerializeField] Material alphaMaterial;

        MeshRenderer[] renderers;
        Material[] materials;

        public void UseAlpha(bool use)
        {
            if (use)
            {
                SetMaterials(alphaMaterial);
            }
            else
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].material = materials[i];
                }
            }
        }

        private void Awake()
        {
            renderers = GetComponentsInChildren<MeshRenderer>();
            // Reading .material gives each renderer its own material instance, and that instance
            // is what is restored later.
            materials = System.Array.ConvertAll(renderers, x => x.material);
        }

        void SetMaterials(Material material)
        {
            foreach (var renderer in renderers)
            {
                renderer.material = material;
            }
        }
    }
}

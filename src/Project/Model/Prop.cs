using UnityEngine;

namespace Project.Model
{
    public class Prop : MonoBehaviour
    {
        [SerializeField] Material alphaMaterial;

        MeshRenderer[] renderers;
        Material material;

        public void UseAlpha(bool use)
        {
            if (use)
            {
                SetMaterials(alphaMaterial);
            }
            else
            {
                SetMaterials(material);
            }
        }

        private void Awake()
        {
            renderers = GetComponentsInChildren<MeshRenderer>();
            material = renderers[0].material;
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

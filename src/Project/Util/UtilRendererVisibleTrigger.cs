/*
 * Mirrors Unity's visibility callbacks for this object's renderer: true while any camera, the
 * Scene view included, sees it.
 */
using UnityEngine;

namespace Project.Util
{
    public class UtilRendererVisibleTrigger : MonoBehaviour
    {
        public bool Visible { get; private set; }

        void OnBecameVisible()
        {
            Visible = true;
        }

        void OnBecameInvisible()
        {
            Visible = false;
        }
    }
}

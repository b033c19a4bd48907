/*
 * Item indicators for gold, shield and piercing shot. Each setter tints its icon white when on and
 * half-transparent grey when off, and all three start off in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class ItemViewer : MonoBehaviour
    {
        [SerializeField]
        private Image goldImage;
        [SerializeField]
        private Image shieldImage;
        [SerializeField]
        private Image piercingShootImage;

        /// <summary>
        /// Image color multiplies the sprite, so off icons are darkened to half brightness and
        /// drawn at half alpha.
        /// </summary>
        private Color hideColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    
        private void Awake()
        {
            SetGoldVisible(false);
            SetPiercingShootVisible(false);
            SetShieldVisible(false);
        }

        public void SetGoldVisible(bool visible)
        {
            goldImage.color = visible ? Color.white : hideColor;
        }

        public void SetShieldVisible(bool visible)
        {
            shieldImage.color = visible ? Color.white : hideColor;
        }

        public void SetPiercingShootVisible(bool visible)
        {
            piercingShootImage.color = visible? Color.white : hideColor;
        }
    }
}

/*
 * Keeps this rig on the hero and makes scenery that blocks the view translucent. FixedUpdate keeps
 * looking up the HeroController until it finds one. Each Update first restores the props faded in
 * the last frame, then casts a ray from the camera to a point one unit above the hero. Every Prop
 * hit is faded, along with props caught by a box cast at each hit point. LateUpdate moves this
 * object onto the hero after other updates have run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Model
{
    public class CameraMan : MonoBehaviour
    {
        [SerializeField] private Camera cam;

        private List<Prop> props = new List<Prop>();

        private HeroController hero;
    
        private void FixedUpdate()
        {
            if (!hero) hero = FindObjectOfType<HeroController>();
        }

        private void Update()
        {
            // Props are restored before the new casts, so only the ones still blocking stay faded;
            // a prop can be listed twice, which only repeats the call.
            foreach (var prop in props) prop.UseAlpha(false);
            props.Clear();

            if (hero)
            {
                // Aims one unit above the hero's pivot, and the ray stops at that distance, so
                // objects behind the hero are ignored.
                var raycastHits = RaycastAll(cam.transform.position, hero.transform.position + Vector3.up);

                foreach (var hit in raycastHits)
                {
                    var prop = hit.collider.GetComponentInParent<Prop>();

                    if (prop)
                    {
                        prop.UseAlpha(true);
                        props.Add(prop);
                        SetPropsAlpha(BoxCastAll(hit.point));
                    }
                }
            }

        }

        private void LateUpdate()
        {
            if (hero) transform.position = hero.transform.position;
        }

        private RaycastHit[] RaycastAll(Vector3 startPosition, Vector3 endPosition)
        {
            Vector3 direction = (endPosition - startPosition).normalized;
            float distance = Vector3.Distance(startPosition, endPosition);
            return Physics.RaycastAll(new Ray(startPosition, direction), distance);
        }

        private RaycastHit[] BoxCastAll(Vector3 center)
        {
            // Uses a box with half extents 15 × 15 × 0 centred on the hit point, cast over zero
            // distance, so nearby props fade along with the one that was hit.
            return Physics.BoxCastAll(center, new Vector3(15, 15, 0), Vector3.forward, Quaternion.identity, 0f);
        }

        private void SetPropsAlpha(RaycastHit[] hits)
        {
            foreach (var hit in hits)
            {
                var prop = hit.collider.GetComponentInParent<Prop>();

                if (prop)
                {
                    prop.UseAlpha(true);
                    props.Add(prop);
                }
            }
        }
    }
}

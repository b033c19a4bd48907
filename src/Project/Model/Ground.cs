/*
 * Fills a grid of floor tiles by cloning the first child of this object.
 */
using UnityEngine;

namespace Project.Model
{
    public class Ground : MonoBehaviour
    {
        public void SetSize(Vector2 size)
        {
            var origin = transform.GetChild(0);

            // The origin child stands at cell (0,0), so size (3,2) adds 5 copies, each scaled 15 ×
            // 5 × 15 and placed at (x × 15, −2, z × 15); a fractional size rounds up, so 2.5 gives
            // 3.
            for (int x = 0; x < size.x; x++)
                for (int z = 0; z < size.y; z++)
                {
                    if (x == 0 && z == 0) continue;

                    var floor = Instantiate(origin, transform, false);
                    float unitWidth = 15;

                    floor.transform.localScale = new Vector3(unitWidth, 5, unitWidth);
                    floor.transform.localPosition = new Vector3(x * unitWidth, -2, z * unitWidth);
                }
        }
    }
}

/*
 * Turns the sun light steadily about its local X and Y axes at per-second speeds scaled by frame
 * time.
 */
using UnityEngine;

public class LowPolyRocks_SunControl : MonoBehaviour
{

    // Sun rotation speed
    [Range(-10.0f, 10.0f)]
    public float sunRotationSpeed_x;
    [Range(-10.0f, 10.0f)]
    public float sunRotationSpeed_y;

    // Update is called once per frame
    void Update()
    {
        // Rotate the light
        gameObject.transform.Rotate(sunRotationSpeed_x * Time.deltaTime, sunRotationSpeed_y * Time.deltaTime, 0.0f);
    }
}

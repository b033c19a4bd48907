/*
 * Drifts the camera at a constant velocity along its local axes, with each speed multiplied by
 * frame time so it means units per second at any frame rate.
 */
using UnityEngine;

public class LowPolyRocks_CameraControl : MonoBehaviour
{

    // Camera move speed
    [Range(-10.0f, 10.0f)]
    public float cameraMoveSpeed_x;
    [Range(-10.0f, 10.0f)]
    public float cameraMoveSpeed_y;
    [Range(-10.0f, 10.0f)]
    public float cameraMoveSpeed_z;

    // Update is called once per frame
    void Update()
    {
        // Move the camera
        gameObject.transform.Translate(cameraMoveSpeed_x * Time.deltaTime, cameraMoveSpeed_y * Time.deltaTime, cameraMoveSpeed_z * Time.deltaTime);
    }
}

/*
 * Slides the clouds along their local X and Z axes at per-second speeds scaled by frame time,
 * never changing their height.
 */
using UnityEngine;

public class LowPolyRocks_CloudsControl : MonoBehaviour
{

    // Clouds move speed
    [Range(-10.0f, 10.0f)]
    public float cloudsMoveSpeed_x;
    [Range(-10.0f, 10.0f)]
    public float cloudsMoveSpeed_z;

    // Update is called once per frame
    void Update()
    {
        // Move the clouds
        gameObject.transform.Translate(cloudsMoveSpeed_x * Time.deltaTime, 0.0f, cloudsMoveSpeed_z * Time.deltaTime);
    }
}

/*
 * Makes a light flicker by reading Perlin noise along time each frame and mapping the sample onto
 * the minIntensity to maxIntensity range.
 */
using UnityEngine;

public class LowPolyRocks_FireLightControl : MonoBehaviour
{
    // Light component.
    private Light fireLight;

    // Random value used in noise equation.
    private float randomValue;

    // Use this for initialization
    void Start()
    {
        fireLight = GetComponent<Light>();
        // A random row offset for each instance keeps several fire lights from flickering in step.
        randomValue = Random.Range(0.0f, 65000.0f);
    }

    // Minimum possible light intensity value
    [Range(0.0f, 8.0f)]
    public float minIntensity = 1.5f;

    // Maximum possible light intensity value
    [Range(0.0f, 8.0f)]
    public float maxIntensity = 2.5f;

    // Update is called once per frame
    void Update()
    {
        // Calculate new light intensity value using the linear interpolation between minimum and maximum intensity value
        float noiseValue = Mathf.PerlinNoise(randomValue, Time.time);
        // PerlinNoise returns about 0 to 1, so with the defaults 1.5 and 2.5 a sample of 0.4 gives
        // 1.9; Lerp clamps any overshoot.
        fireLight.intensity = Mathf.Lerp(minIntensity, maxIntensity, noiseValue);
    }

}

/*
 * Turns the object speed degrees per frame about its local negative Z axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public int speed = 2;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.back* speed);
    }
}

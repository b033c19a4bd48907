/*
 * Keeps its GameObject alive across later scene loads, from its first Start call onward.
 */
using UnityEngine;

public class DontDestroyScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// Empty MonoBehaviour that adds no behaviour of its own to its object.
/// </summary>
public class HelicopeterHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

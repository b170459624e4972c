using UnityEngine;

/// <summary>
/// Empty component that defines no logic of its own.
/// </summary>
public class Scenery : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

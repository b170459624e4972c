using UnityEngine;

public class Rotation : MonoBehaviour 
{
    public float speed;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // speed is in degrees per second about the z axis. A negative value reverses the
        // direction.
        transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}

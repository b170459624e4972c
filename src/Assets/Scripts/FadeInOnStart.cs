using UnityEngine;

public class FadeInOnStart : MonoBehaviour {

    float temp;

	// Use this for initialization
	void Start ()
	{
        // Starts fully transparent.
        GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
    }
	
	// Update is called once per frame
	void Update ()
	{
		// Alpha rises by 1 per second, reaching opaque after about one second, then stops.
		if(temp < 1)
        {
            temp += Time.deltaTime;
            GetComponent<Renderer>().material.color = new Color(1, 1, 1, temp);
        }
	}
}

/*
 * Fades a renderer's material to opaque white at speedmult per second once launched.
 */
using UnityEngine;

public class Fadeable : MonoBehaviour 
{
    public bool launched;

    public float speedmult = 1;

    public Fadeable chained;

    float temp;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		if(launched == true)
        {
            // The chained object is launched on the same frame as this one, so the whole chain
            // fades together.
            if(chained != null)
            {
                chained.launched = true;
            }
            if(temp < 1)
            {
                temp += Time.deltaTime * speedmult;
                GetComponent<Renderer>().material.color = new Color(1, 1, 1, temp);
            }
        }
	}
}

/*
 * Fades a sprite from transparent to opaque at speedmult per second once launched, then launches
 * the next FadePuzzleEnd in the chain.
 */
using UnityEngine;

public class FadePuzzleEnd : MonoBehaviour 
{
    public bool first;
    public bool launched;

    public float speedmult = 1;

    public FadePuzzleEnd chained;

    float temp;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        // With first set, the fade waits one second and then resets temp, so it starts from zero.
        if (first)
        {
            temp += Time.deltaTime;
            if (temp > 1)
            {
                first = false;
                launched = true;
                temp = 0;
            }
        }
		if(launched)
        {
            if (temp < 1)
            {
                temp += Time.deltaTime * speedmult;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, temp);
            }
            else
            {
                // The chained fade starts only after this one reaches full alpha.
                if (chained != null)
                {
                    chained.launched = true;
                }
            }
        }
	}
}

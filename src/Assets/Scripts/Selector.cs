using UnityEngine;

public class Selector : MonoBehaviour
{
    public Sprite spr1;
    public Sprite spr2;



    // Use this for initialization
    void Start ()
    {
        // 6 to 8 answers show spr2 and 9 or more show spr1. Below 6, the sprite set in the scene
        // remains.
        if(Core.main.Answers >= 6)
        {
            GetComponent<SpriteRenderer>().sprite = spr2;
        }
        if (Core.main.Answers > 8)
        {
            GetComponent<SpriteRenderer>().sprite = spr1;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}

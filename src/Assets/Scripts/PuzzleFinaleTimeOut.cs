using UnityEngine;

public class PuzzleFinaleTimeOut : MonoBehaviour 
{
    float temp;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        temp += Time.deltaTime;
        // 60 s after this object starts, it resets progress and returns to scene 0.
        if(temp > 60)
        {
            Core.main.Clear();
            Core.main.Load(0);
        }
    }
}

using UnityEngine;

public class PuzzleWaiter : MonoBehaviour 
{
    public int[] PuzzleIds = { 0, 1 };
    public int nextlevel;
    float temp;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        bool flag1 = true;
        foreach (int num in PuzzleIds)
        {
            if (PuzzlePiece.finished[num] != true)
            {
                flag1 = false;
            }
        }
        if(flag1)
        {
            temp += Time.deltaTime;
            if (temp > 10)
            {
                Core.main.Clear();
                Core.main.Load(nextlevel);
            }
        }
	}
}

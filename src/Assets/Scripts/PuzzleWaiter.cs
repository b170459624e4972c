/*
 * Waits until every puzzle in PuzzleIds is finished, counts ten seconds, then resets progress and
 * fades to scene nextlevel.
 */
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
        bool allFinished = true;
        foreach (int num in PuzzleIds)
        {
            if (PuzzlePiece.finished[num] != true)
            {
                allFinished = false;
            }
        }
        if(allFinished)
        {
            temp += Time.deltaTime;
            if (temp > 10)
            {
                // Clear resets finished, so on the next frame allFinished is false and Load is
                // issued only once.
                Core.main.Clear();
                Core.main.Load(nextlevel);
            }
        }
	}
}

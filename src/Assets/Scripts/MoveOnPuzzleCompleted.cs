/*
 * Moves this object onto anchor once every puzzle listed in puzzlenums is finished.
 */
using UnityEngine;

public class MoveOnPuzzleCompleted : MonoBehaviour 
{
    public int[] puzzlenums;
    public bool launched;
    public Transform anchor;
    public bool finished;
    public float temp;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        bool allFinished = true;
        foreach(int num in puzzlenums)
        {
            if (PuzzlePiece.finished[num] != true)
            {
                allFinished = false;
            }
        }
        // Recomputed every frame from the static flags, so a Clear makes it false again, while
        // finished stays true.
        launched = allFinished;
		if(launched == true && finished == false)
        {
            // The object moves 10 units per second, about 0.17 per frame at 60 fps, which is less
            // than the 0.2 snap radius, so it lands inside the radius and snaps.
            if(Vector3.Distance(anchor.transform.position, transform.position) < 0.2f)
            {
                transform.position = anchor.position;
                finished = true;
            }
            else
            {
                transform.position += (anchor.position - transform.position).normalized * Time.deltaTime * 10;
            }
        }
	}
}

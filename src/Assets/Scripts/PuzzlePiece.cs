/*
 * A drag-and-drop jigsaw piece that shares per-puzzle progress through static arrays indexed by
 * Puzzleid. On Start the piece flies to startpoint while shrinking. Clicking locks it, and it
 * follows the mouse while Fire1 is held. Releasing it early sends it back to startpoint. Coming
 * within 0.2 of anchor counts a placement and glides the piece onto anchor. When the counter drops
 * below zero the puzzle is finished, and every piece with that id fades out and launches its
 * Fadeable.
 */
using UnityEngine;

public class PuzzlePiece : MonoBehaviour
{

    /// <summary>
    /// A puzzle finishes when its count goes below zero, so 6 means the seventh placement finishes
    /// it; Core.Clear restores these values.
    /// </summary>
    public static int[] Puzzlenum = new int[] { 6, 6, 4, 4 };
    public static bool[] finished = new bool[4];

    public int Puzzleid;

    public bool locked;
    /// <summary>
    /// Set once the piece is placed; after that, a click locks the parent PuzzlePiece if there is
    /// one, otherwise this piece.
    /// </summary>
    bool deadlock;

    public bool Movable = true;

    public bool moving;
    public Transform anchor;

    public bool moving2;
    Vector3 startscale;
    public Vector3 finlocalscale;


    public Transform startpoint;
    public bool moving3;
    public float Cons = 0.001f;

    float temp;

    float temp2;

    float path;

    public Fadeable fa;

    private void OnTriggerEnter2D(Collider2D col)
    {

    }
    // Use this for initialization
    void Start()
    {
        startscale = transform.localScale;
        moving = true;
    }

    void OnMouseDown()
    {
        if (!finished[Puzzleid])
        {
            if (!deadlock)
            {
                if (!locked)
                {
                    locked = true;
                }
            }
            else
            {
                if (transform.parent.GetComponent<PuzzlePiece>() == null)
                {
                    locked = true;
                }
                else
                {
                    transform.parent.GetComponent<PuzzlePiece>().locked = true;
                }
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        if(moving2)
        {
            if(Vector3.Distance(anchor.position, this.transform.position) < 0.05f)
            {
                transform.position = anchor.position;
                moving2 = false;
            }
            else
            {
                // The step is applied twice, so the glide runs at 6 units per second until it is
                // within 0.05.
                transform.position += (anchor.position - transform.position).normalized * Time.deltaTime * 3;
                transform.position += (anchor.position - transform.position).normalized * Time.deltaTime * 3;
            }
        }
        if(moving3)
        {
            if(Vector3.Distance(startpoint.position, this.transform.position) < 0.2f)
            {
                transform.position = startpoint.position;
                moving3 = false;
            }
            else
            {
                transform.position += (startpoint.position - transform.position).normalized * Time.deltaTime * 10;
            }
        }
        if(moving)
        {
            if(Vector3.Distance(startpoint.position, this.transform.position) < 0.2f)
            {
                transform.position = startpoint.position;
                transform.localScale = startscale;
                moving = false;
            }
            else
            {
                transform.position += (startpoint.position - transform.position).normalized * Time.deltaTime * 10;
                transform.position += (startpoint.position - transform.position).normalized * Time.deltaTime * 10;
                // The scale grows with the remaining distance; at 2 units away it is twice
                // startscale, and it reaches startscale on arrival.
                transform.localScale = startscale * (1 + (Vector3.Distance(startpoint.position, this.transform.position)/2));
            }
        }
        if (finished[Puzzleid])
        {
            fa.launched = true;
            if (temp2 < 1)
            {
                temp2 += Time.deltaTime;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1-temp2);
            }
        }
        if (locked)
        {
            if (Input.GetButton("Fire1"))
            {
                // The piece goes to the mouse's world point scaled by Cons, offset along z by the
                // negated camera z.
                transform.position = (Cons * Camera.main.ScreenToWorldPoint(Input.mousePosition)) - Vector3.forward * Camera.main.transform.position.z;
                if (Vector3.Distance(anchor.transform.position, transform.position) < 0.2f)
                {
                    Puzzlenum[Puzzleid] -= 1;
                    locked = false;
                    deadlock = true;
                    // For example, with a count of 6, the seventh placement brings it to -1 and
                    // finishes the puzzle.
                    if (Puzzlenum[Puzzleid] < 0)
                    {
                        finished[Puzzleid] = true;
                    }
                    moving2 = true;
                }
            }
            else
            {
                // If the piece is released before it is placed, it returns to startpoint; a placed
                // piece stays where it is.
                if (!deadlock)
                {
                    moving3 = true;
                }
                locked = false;
            }
        }
    }
}

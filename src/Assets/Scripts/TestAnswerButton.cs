/*
 * A quiz answer button. The first click in a question adds to Core.main.Answers if the answer is
 * correct and sets the shared chosen flag. After any choice, each button's timer i runs for three
 * seconds, and the clicked button fades its Note in during the last second.
 */
using UnityEngine;

public class TestAnswerButton : MonoBehaviour 
{
    public bool correct;
    public static bool chosen;

    public bool This;
    public Transform Note;

    public bool Fadeable;
    float i;

    public void OnMouseDown()
    {
        // Later clicks on any button score nothing but still mark that button as clicked through
        // This.
        if (!chosen)
        {
            if (correct)
            {
                Core.main.Answers++;
            }
        }
        chosen = true;
        This = true;
    }

    // Use this for initialization
    void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (chosen)
        {
            if (i < 3)
            {

                if (This && i > 2)
                {
                    // The alpha i-2 rises from 0 to 1 as i goes from 2 to 3.
                    Note.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, i-2);
                }
                i += Time.deltaTime;
                if (Fadeable)
                {
                    TestAnswerButton[] btns = GameObject.FindObjectsOfType<TestAnswerButton>();
                    foreach (TestAnswerButton btn in btns)
                    {
                        Debug.Log(Vector3.Distance(btn.transform.position, transform.position));
                        // A Fadeable button becomes visible when a clicked button lies within 2
                        // units of it; the alpha 3*i reaches 1 after a third of a second.
                        if (btn.This && Vector3.Distance(btn.transform.position, transform.position) < 2)
                        {
                            GetComponent<Renderer>().material.color = new Color(1, 1, 1, 3 * i);
                        }
                    }
                }
            }
        }
	}
}

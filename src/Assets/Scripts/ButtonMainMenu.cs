using UnityEngine;

public class ButtonMainMenu : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}

    public void OnMouseDown()
    {
        // Clears answers and puzzle progress before returning to scene 0.
        Core.main.Clear();
        Core.main.Load(0);
    }

    // Update is called once per frame

    void Update ()
    {
		
	}
}

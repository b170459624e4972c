using UnityEngine;

public class ButtonChangeScene : MonoBehaviour
{
    public int num;

    public Fadeable fa;

    // Use this for initialization
    void Start()
    {
    }

    public void OnMouseDown()
    {
        // Ignored during a transition, so a second click cannot replace the pending scene.
        if (!Core.main.Loading)
        {
            Core.main.Load(num);
            // Unlocks answering for the next question.
            TestAnswerButton.chosen = false;
            Debug.Log("Clicked");
            if(fa != null)
            {
                fa.launched = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}

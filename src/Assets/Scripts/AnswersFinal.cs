using UnityEngine;

public class AnswersFinal : MonoBehaviour
{
    public int i;
    // Use this for initialization
    void Start()
    {
        // Read once at start, so later changes to Answers are not shown.
        i = Core.main.Answers;
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<TextMesh>().text = "«" + i.ToString() + "» ПРАВИЛЬНЫХ ОТВЕТОВ ИЗ 10";
    }
}

/*
 * Holds the one live scene instance, the quiz score and a white fade used to switch scenes. Start
 * registers the static main reference and spawns scenes[0]. Other scripts call Load, and Update
 * then fades the Fade renderer in, swaps the scene through LoadScene once it is fully opaque, and
 * fades back out. Clear restores Answers and the PuzzlePiece static arrays to their starting
 * values.
 */
using UnityEngine;

public class Core : MonoBehaviour
{
    public Renderer Fade;
    public GameObject[] scenes;
    public GameObject currentscene;

    /// <summary>
    /// Other scripts reach Core through this field, so it is only valid once this Start has run.
    /// </summary>
    public static Core main;

    public int Answers;

    public bool Loading;
    bool Loaded;
    /// <summary>
    /// Fade progress: 0 to 1 fades in and 1 to 2 fades out, at 4 per second, so a full transition
    /// takes about half a second.
    /// </summary>
    float i;
    int SceneToLoad;

    void Start()
    {
        main = this;
        Fade.material.color = new Color(0, 0, 0, 0);
        currentscene = Instantiate(scenes[0]);
    }

    public void LoadScene(int num)
    {
        if(currentscene != null)
        {
            Destroy(currentscene.gameObject);
        }
        currentscene = Instantiate(scenes[num]);
    }

    public void Load(int num)
    {
        // Load only records the request; the swap happens in Update, while the screen is covered.
        SceneToLoad = num;
        Loading = true;
    }

    public void Clear()
    {
        Answers = 0;
        PuzzlePiece.finished[0] = false;
        PuzzlePiece.finished[1] = false;
        PuzzlePiece.Puzzlenum[0] = 6;
        PuzzlePiece.Puzzlenum[1] = 6;
        PuzzlePiece.finished[2] = false;
        PuzzlePiece.finished[3] = false;
        PuzzlePiece.Puzzlenum[2] = 4;
        PuzzlePiece.Puzzlenum[3] = 4;
    }

	void Update ()
    {
        if(Loading)
        {
            Fade.GetComponent<Collider>().enabled = true;
            if(i < 1)
            {
                Fade.material.color = new Color(1, 1, 1, i+=4*Time.deltaTime);
            }
            else
            {
                // This branch runs every frame while i is between 1 and 2, so Loaded keeps
                // LoadScene to one call per transition.
                if(!Loaded)
                {
                    LoadScene(SceneToLoad);
                    Loaded = true;
                }
                i += 4 * Time.deltaTime;
                Fade.material.color = new Color(1, 1, 1, 2-i);
            }
            if(i >= 2)
            {
                Fade.GetComponent<Collider>().enabled = false;
                Loaded = false;
                i = 0;
                Loading = false;
                Fade.material.color = new Color(1, 1, 1, 0);
            }
        }
	}
}

// The engine's part of starting the game: builds the main scene as the editor holds it, then plays and clicks as a player would.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the three scenes as the editor would hold them, then drives frames and clicks through the
/// stub player loop and prints each scene change and what the result screen shows.
/// </summary>
class Program
{
    /// <summary>
    /// The game's Core component. RunWhile watches its currentscene, and Click watches its Loading.
    /// </summary>
    static Core core;
    /// <summary>
    /// The last scene printed, so that each change of core.currentscene is printed only once.
    /// </summary>
    static GameObject shown;

    static void Main()
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject fade = new GameObject("Fade");
        fade.AddComponent<Collider>().enabled = false;
        core = new GameObject("Core").AddComponent<Core>();
        core.Fade = fade.AddComponent<Renderer>();

        // Scene roots start inactive, so the stub loop and FindObjectsOfType skip them and
        // everything under them.
        GameObject menu = Prefab("Menu");
        // num is an index into core.scenes, so 1 is the quiz.
        Add<ButtonChangeScene>(menu, "Start").num = 1;

        GameObject quiz = Prefab("Quiz");
        foreach (bool correct in new[] { true, false })
        {
            TestAnswerButton answer = Add<TestAnswerButton>(quiz, correct ? "Answer A" : "Answer B");
            answer.correct = correct;
            answer.Note = Add<SpriteRenderer>(answer.gameObject, "Note").transform;
            // The note starts fully transparent, so the loop after the click can wait for its
            // alpha to rise.
            answer.Note.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        Add<ButtonChangeScene>(quiz, "Next").num = 2;

        GameObject result = Prefab("Result");
        Add<TextMesh>(result, "Text").gameObject.AddComponent<AnswersFinal>();
        SpriteRenderer medal = Add<SpriteRenderer>(result, "Medal");
        // The medal starts with the low sprite, and Selector may swap in spr2 or spr1 depending on
        // the answer count.
        medal.sprite = new Sprite { name = "low" };
        Selector selector = medal.gameObject.AddComponent<Selector>();
        selector.spr2 = new Sprite { name = "middle" };
        selector.spr1 = new Sprite { name = "high" };
        Add<ButtonMainMenu>(result, "Main menu");
        core.scenes = new[] { menu, quiz, result };

        // A do-while always runs its body once, so this runs exactly one frame and lets Start run
        // on the live objects.
        RunWhile(() => false);
        Click<ButtonChangeScene>();
        // This is Answer A, the one marked correct.
        TestAnswerButton chosen = GameObject.FindObjectsOfType<TestAnswerButton>().First(b => b.correct);
        Player.Click(chosen.gameObject);
        // Frames run until the note's alpha rises above zero.
        RunWhile(() => chosen.Note.GetComponent<SpriteRenderer>().color.a <= 0);
        Console.WriteLine("The note shows");
        Click<ButtonChangeScene>();
        Console.WriteLine(GameObject.FindObjectsOfType<TextMesh>()[0].text);
        Console.WriteLine("Sprite: " + GameObject.FindObjectsOfType<Selector>()[0].GetComponent<SpriteRenderer>().sprite.name);
        Click<ButtonMainMenu>();
    }

    static GameObject Prefab(string name)
    {
        GameObject scene = new GameObject(name);
        scene.SetActive(false);
        return scene;
    }

    /// <summary>
    /// Parents a new named child under parent. The parent setter keeps world position, so the child
    /// stays at the origin.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    /// <summary>
    /// Clicks the first live object that has a T, then runs frames while Core is loading. At least
    /// one frame runs even if no load starts.
    /// </summary>
    static void Click<T>() where T : MonoBehaviour
    {
        Player.Click(GameObject.FindObjectsOfType<T>()[0].gameObject);
        RunWhile(() => core.Loading);
    }

    /// <summary>
    /// The condition is checked only after each frame, and a scene is printed whenever
    /// core.currentscene differs from the one last printed.
    /// </summary>
    static void RunWhile(Func<bool> condition)
    {
        do
        {
            Player.Frame(1f / 60);
            if (core.currentscene != shown)
            {
                shown = core.currentscene;
                Console.WriteLine("Scene: " + shown.name);
            }
        }
        while (condition());
    }
}

/*
 * Xunit tests that drive the game scripts on the stub engine by running fixed-step frames and
 * sending clicks, then checking positions, alpha values, counters and the current scene. Each test
 * gets a fresh world from the constructor: it resets the shared object list and the static flags
 * it touches, builds a camera, a fade with a disabled collider, a Core and three inactive rotating
 * scenes, and runs one frame. The tests share static state, so they must not run in parallel.
 * Helpers make objects with a sprite renderer, points, answers, puzzle pieces and mouse drags.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Core core;
    /// <summary>
    /// The three originals are named "Scene 0" to "Scene 2", and AssertLoads checks the shown
    /// scene's name against these.
    /// </summary>
    readonly GameObject[] scenes = new GameObject[3];

    public GameTests()
    {
        // The object list is static, so objects left from the previous test are dropped first.
        GameObject.all.Clear();
        TestAnswerButton.chosen = false;
        Input.SetButton("Fire1", false);
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject fade = new GameObject("Fade");
        fade.AddComponent<Collider>().enabled = false;
        core = new GameObject("Core").AddComponent<Core>();
        core.Fade = fade.AddComponent<Renderer>();
        // The fade starts opaque, and StartShowsACopyOfTheFirstScene checks that it reaches zero.
        core.Fade.material.color = new Color(1, 1, 1, 1);
        for (int n = 0; n < scenes.Length; n++)
        {
            scenes[n] = new GameObject("Scene " + n);
            // A speed of 60 lets a test tell a live copy, which turns, from the inactive original,
            // which the loop skips.
            scenes[n].AddComponent<Rotation>().speed = 60;
            scenes[n].SetActive(false);
        }
        core.scenes = scenes;
        // This one frame runs every Start, Core's included.
        Frames(1);
        core.Clear();
    }

    /// <summary>
    /// With the default step, 60 frames make one second of game time.
    /// </summary>
    static void Frames(int count, float deltaTime = 1f / 60)
    {
        for (int n = 0; n < count; n++)
        {
            Player.Frame(deltaTime);
        }
    }

    /// <summary>
    /// The SpriteRenderer is added first, so both GetComponent&lt;Renderer&gt; and
    /// GetComponent&lt;SpriteRenderer&gt; find it for any script made here.
    /// </summary>
    static T Make<T>(Vector3 position = default) where T : MonoBehaviour, new()
    {
        GameObject g = new GameObject(typeof(T).Name);
        g.AddComponent<SpriteRenderer>();
        g.transform.position = position;
        return g.AddComponent<T>();
    }

    static Transform Point(Vector3 position)
    {
        Transform point = new GameObject("Point").transform;
        point.position = position;
        return point;
    }

    static void AssertAt(Vector3 expected, Transform t)
    {
        // Positions within 0.001 of each other count as equal.
        Assert.True(Vector3.Distance(expected, t.position) < 0.001f);
    }

    /// <summary>
    /// 40 frames cover a whole load, which LoadSwapsTheSceneBehindAWhiteFade sees finish within 37
    /// frames. The scene shown afterwards must be a different object named for num.
    /// </summary>
    void AssertLoads(int num)
    {
        GameObject old = core.currentscene;
        Frames(40);
        Assert.NotSame(old, core.currentscene);
        Assert.Equal("Scene " + num, core.currentscene.name);
    }

    [Fact]
    public void StartShowsACopyOfTheFirstScene()
    {
        Frames(10);
        Assert.Same(core, Core.main);
        Assert.Equal(0, core.Fade.material.color.a);
        // The shown scene is a copy: it turns, while the inactive original keeps a z angle of 0.
        Assert.NotSame(scenes[0], core.currentscene);
        Assert.Equal("Scene 0", core.currentscene.name);
        Assert.True(core.currentscene.transform.eulerAngles.z > 0);
        Assert.Equal(0, scenes[0].transform.eulerAngles.z);
    }

    [Fact]
    public void LoadSwapsTheSceneBehindAWhiteFade()
    {
        Collider collider = core.Fade.GetComponent<Collider>();
        GameObject old = core.currentscene;
        core.Load(1);
        // At 14 frames the fade is almost opaque and its collider is on, but the old scene is
        // still shown. By 17 frames the new scene is shown.
        Frames(14);
        Assert.True(collider.enabled);
        Assert.True(core.Fade.material.color.a > 0.9f);
        Assert.Same(old, core.currentscene);
        Frames(3);
        Assert.Equal("Scene 1", core.currentscene.name);
        // The replaced scene no longer turns, so its angle stays fixed. By frame 37 the fade is
        // clear and loading is over.
        float turned = old.transform.eulerAngles.z;
        Frames(20);
        Assert.Equal(turned, old.transform.eulerAngles.z);
        Assert.False(collider.enabled || core.Loading);
        Assert.Equal(0, core.Fade.material.color.a);
    }

    [Fact]
    public void MainMenuButtonClearsAndGoesToTheMenu()
    {
        core.Answers = 5;
        PuzzlePiece.finished[2] = true;
        PuzzlePiece.Puzzlenum[0] = -1;
        PuzzlePiece.Puzzlenum[3] = 0;
        Player.Click(Make<ButtonMainMenu>().gameObject);
        Assert.Equal(0, core.Answers);
        Assert.False(PuzzlePiece.finished[2]);
        // The click sets Puzzlenum back to 6, 6, 4, 4, whatever values it held before.
        Assert.Equal(new[] { 6, 6, 4, 4 }, PuzzlePiece.Puzzlenum);
        AssertLoads(0);
    }

    [Fact]
    public void ChangeSceneButtonLoadsItsSceneUnlessLoading()
    {
        ButtonChangeScene button = Make<ButtonChangeScene>();
        button.num = 2;
        button.fa = Make<Fadeable>();
        TestAnswerButton.chosen = true;
        // The click resets chosen and launches fa before loading scene 2.
        Player.Click(button.gameObject);
        Assert.False(TestAnswerButton.chosen);
        Assert.True(button.fa.launched);
        AssertLoads(2);

        // While a load runs, a click does nothing: chosen stays true, and scene 1, not 2, ends up
        // shown.
        core.Load(1);
        TestAnswerButton.chosen = true;
        Player.Click(button.gameObject);
        Assert.True(TestAnswerButton.chosen);
        AssertLoads(1);
    }

    TestAnswerButton Answer(bool correct, float x)
    {
        TestAnswerButton answer = Make<TestAnswerButton>(new Vector3(x, 0, 0));
        answer.correct = correct;
        // The note is a separate object whose SpriteRenderer starts with an alpha of 0.
        answer.Note = new GameObject("Note").AddComponent<SpriteRenderer>().transform;
        return answer;
    }

    [Fact]
    public void OnlyTheFirstChoiceCounts()
    {
        TestAnswerButton right = Answer(true, 0), wrong = Answer(false, 1);
        // The wrong answer sets chosen first, so the right answer clicked after it adds nothing.
        // Once chosen is reset, two clicks on the right answer add only one.
        Player.Click(wrong.gameObject);
        Player.Click(right.gameObject);
        Assert.Equal(0, core.Answers);
        TestAnswerButton.chosen = false;
        Player.Click(right.gameObject);
        Player.Click(right.gameObject);
        Assert.Equal(1, core.Answers);
    }

    [Fact]
    public void ChosenAnswerShowsItsNoteAndNearButtonsFade()
    {
        TestAnswerButton right = Answer(true, 0), near = Answer(false, 1.5f), far = Answer(false, 3);
        // near is 1.5 units from the chosen answer and far is 3 units away, and only near fades.
        near.Fadeable = far.Fadeable = true;
        Player.Click(right.gameObject);
        // The note stays hidden for 119 frames, just under 2 s, and is nearly opaque by frame 180,
        // which is 3 s.
        Frames(119);
        Assert.Equal(0, right.Note.GetComponent<SpriteRenderer>().color.a);
        Frames(61);
        Assert.InRange(right.Note.GetComponent<SpriteRenderer>().color.a, 0.9f, 1);
        Assert.True(near.GetComponent<Renderer>().material.color.a > 1);
        Assert.Equal(0, far.GetComponent<Renderer>().material.color.a);
    }

    [Fact]
    public void ResultShowsTheCountAtItsStart()
    {
        // AnswersFinal reads the count in Start: 7 is set before the first frame and 9 after it,
        // and the text keeps 7.
        core.Answers = 7;
        AnswersFinal final = Make<AnswersFinal>();
        final.gameObject.AddComponent<TextMesh>();
        Frames(1);
        core.Answers = 9;
        Frames(1);
        Assert.Equal("«7» ПРАВИЛЬНЫХ ОТВЕТОВ ИЗ 10", final.GetComponent<TextMesh>().text);
    }

    /// <summary>
    /// spr2 is chosen for 6 to 8 answers and spr1 for 9, while 5 keeps the starting low sprite.
    /// </summary>
    [Theory]
    [InlineData(5, "low")]
    [InlineData(6, "middle")]
    [InlineData(8, "middle")]
    [InlineData(9, "high")]
    public void SelectorPicksTheSpriteForTheCount(int answers, string sprite)
    {
        core.Answers = answers;
        Selector selector = Make<Selector>();
        selector.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "low" };
        selector.spr2 = new Sprite { name = "middle" };
        selector.spr1 = new Sprite { name = "high" };
        Frames(1);
        Assert.Equal(sprite, selector.GetComponent<SpriteRenderer>().sprite.name);
    }

    PuzzlePiece Piece(Transform parent, Vector3 start, Vector3 anchor)
    {
        // Each piece starts at (5, 5, 0), away from its start point, so it has to fly there.
        // Puzzleid 2 ties the piece to Puzzlenum[2] and finished[2].
        PuzzlePiece piece = Make<PuzzlePiece>(new Vector3(5, 5, 0));
        piece.transform.parent = parent;
        piece.Puzzleid = 2;
        piece.Cons = 1;
        piece.startpoint = Point(start);
        piece.anchor = Point(anchor);
        piece.fa = Make<Fadeable>();
        return piece;
    }

    /// <summary>
    /// The button is held through the click and one frame, then let go.
    /// </summary>
    static void Drag(PuzzlePiece piece, Vector3 to)
    {
        Input.mousePosition = to;
        Input.SetButton("Fire1", true);
        Player.Click(piece.gameObject);
        Frames(1);
        Input.SetButton("Fire1", false);
    }

    [Fact]
    public void PieceFliesInFollowsTheMouseAndGoesBack()
    {
        PuzzlePiece piece = Piece(null, new Vector3(0, 3, 0), new Vector3(3, 0, 0));
        piece.transform.localScale = new Vector3(2, 2, 2);
        // Within 60 frames the piece flies from (5, 5) to its start point and keeps its scale of
        // 2. After a drag to (1, 1) and release, it goes back within another 60 frames.
        Frames(60);
        AssertAt(new Vector3(0, 3, 0), piece.transform);
        Assert.Equal(new Vector3(2, 2, 2), piece.transform.localScale);
        Drag(piece, new Vector3(1, 1, 0));
        AssertAt(new Vector3(1, 1, 0), piece.transform);
        Frames(60);
        AssertAt(new Vector3(0, 3, 0), piece.transform);
    }

    [Fact]
    public void PiecesSnapLiftAndFinishTheirPuzzle()
    {
        // Two pieces are left in puzzle 2, and each snap takes one off: 2, then 1, then 0.
        PuzzlePiece.Puzzlenum[2] = 2;
        PuzzlePiece piece = Piece(new GameObject("Board").transform, new Vector3(0, 3, 0), new Vector3(3, 0, 0));
        PuzzlePiece child = Piece(piece.transform, new Vector3(0, -3, 0), new Vector3(-3, 0, 0));
        Frames(60);
        // (-3.1, 0) is 0.1 from the child's anchor, which is close enough to snap, and 30 frames
        // later the child sits on its anchor.
        Drag(child, new Vector3(-3.1f, 0, 0));
        Assert.Equal(1, PuzzlePiece.Puzzlenum[2]);
        Frames(30);
        AssertAt(new Vector3(-3, 0, 0), child.transform);
        // A click on the snapped child locks its parent piece but not the child.
        Player.Click(child.gameObject);
        Assert.True(piece.locked);
        Assert.False(child.locked);
        Frames(1);

        // The parent snaps too and the count reaches 0, yet finished[2] stays false until, after a
        // click, the piece is dragged exactly onto its anchor.
        Drag(piece, new Vector3(3.1f, 0, 0));
        Assert.Equal(0, PuzzlePiece.Puzzlenum[2]);
        Assert.False(PuzzlePiece.finished[2]);
        Player.Click(piece.gameObject);
        Assert.True(piece.locked);
        Drag(piece, new Vector3(3, 0, 0));
        Assert.True(PuzzlePiece.finished[2]);
        // After a second the piece's sprite has faded out and its Fadeable's material has faded
        // in, and a click then unlocks the piece.
        Frames(60);
        Assert.InRange(piece.GetComponent<SpriteRenderer>().color.a, -0.05f, 0.05f);
        Assert.InRange(piece.fa.GetComponent<Renderer>().material.color.a, 0.95f, 1.05f);
        Player.Click(piece.gameObject);
        Assert.False(piece.locked);
    }

    [Fact]
    public void WaiterLoadsTheNextLevelTenSecondsAfterItsPuzzles()
    {
        PuzzleWaiter waiter = Make<PuzzleWaiter>();
        waiter.nextlevel = 2;
        // finished[0] alone starts no load in 11 s. Once finished[1] is set too, no load starts by
        // 590 frames (9.83 s), but one starts by 610 frames (10.17 s) and finished[0] is cleared.
        PuzzlePiece.finished[0] = true;
        Frames(660);
        Assert.False(core.Loading);
        PuzzlePiece.finished[1] = true;
        Frames(590);
        Assert.False(core.Loading);
        Frames(20);
        Assert.True(core.Loading);
        Assert.False(PuzzlePiece.finished[0]);
        AssertLoads(2);
    }

    [Fact]
    public void MoverGoesToItsAnchorOnceItsPuzzlesAreFinished()
    {
        MoveOnPuzzleCompleted mover = Make<MoveOnPuzzleCompleted>();
        // The mover waits for both puzzles 1 and 3, and once it arrives it no longer follows its
        // anchor.
        mover.puzzlenums = new[] { 1, 3 };
        mover.anchor = Point(new Vector3(3, 0, 0));
        PuzzlePiece.finished[1] = true;
        Frames(60);
        AssertAt(new Vector3(0, 0, 0), mover.transform);
        PuzzlePiece.finished[3] = true;
        Frames(60);
        AssertAt(new Vector3(3, 0, 0), mover.transform);
        mover.anchor.position = new Vector3(6, 0, 0);
        Frames(10);
        AssertAt(new Vector3(3, 0, 0), mover.transform);
    }

    [Fact]
    public void FinaleTimesOutToTheMenuAfterAMinute()
    {
        Make<PuzzleFinaleTimeOut>();
        core.Answers = 4;
        PuzzlePiece.finished[1] = true;
        PuzzlePiece.Puzzlenum[1] = -1;
        // 120 half-second frames make 60 s with no load. The 121st frame, at 60.5 s, starts one
        // and resets the count, the flags and Puzzlenum[1] to 6.
        Frames(120, 0.5f);
        Assert.False(core.Loading);
        Frames(1, 0.5f);
        Assert.True(core.Loading);
        Assert.Equal(0, core.Answers);
        Assert.False(PuzzlePiece.finished[1]);
        Assert.Equal(6, PuzzlePiece.Puzzlenum[1]);
        AssertLoads(0);
    }

    [Fact]
    public void FadesRunOverTime()
    {
        FadeInOnStart fadeIn = Make<FadeInOnStart>();
        Fadeable fadeable = Make<Fadeable>();
        fadeable.chained = Make<Fadeable>();
        FadePuzzleEnd end = Make<FadePuzzleEnd>();
        end.first = true;
        end.speedmult = 2;
        end.chained = Make<FadePuzzleEnd>();
        // FadeInOnStart's alpha is about 0.5 after 30 frames (0.5 s), so it fades in over about
        // one second.
        Frames(30);
        Assert.InRange(fadeIn.GetComponent<Renderer>().material.color.a, 0.45f, 0.55f);
        fadeable.launched = true;
        // Launched at frame 30, fadeable reaches about 0.83 after 50 more frames and has launched
        // its chained fade. end, with speedmult 2, has not launched its chained fade by frame 80
        // but has by frame 100.
        Frames(50);
        Assert.InRange(fadeIn.GetComponent<Renderer>().material.color.a, 0.99f, 1.05f);
        Assert.InRange(fadeable.GetComponent<Renderer>().material.color.a, 0.8f, 0.86f);
        Assert.True(fadeable.chained.launched);
        Assert.InRange(end.GetComponent<SpriteRenderer>().color.a, 0.5f, 0.8f);
        Assert.False(end.chained.launched);
        Frames(20);
        Assert.True(end.chained.launched);
    }

    [Fact]
    public void RotationTurnsAroundZ()
    {
        Rotation rotation = Make<Rotation>();
        rotation.speed = 90;
        Frames(30);
        // At 90 degrees a second, 30 frames of 1/60 s make 0.5 s, which gives 45 degrees.
        Assert.Equal(45, rotation.transform.eulerAngles.z, 0.01f);
    }
}

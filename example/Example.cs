using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries keeps repeated spaces from making empty words; an empty line gives no
    // words, so FirstOrDefault returns null and falls to default.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        case "left":
            scene.select.SwitchLeft();
            break;
        case "right":
            scene.select.SwitchRight();
            break;
        case "load":
            scene.select.Load();
            break;
        case "tap":
            // The invariant culture makes "1.5" parse the same in any locale.
            scene.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            break;
        default:
            Console.WriteLine("commands: left, right, load, tap X Y");
            // continue skips the status line, so only recognized commands print one.
            continue;
    }
    // The checks run in this order, so the end screen wins over the game screen, and the game
    // screen wins over select.
    var screen = scene.select.endGameContainer.activeSelf ? "end" : scene.select.gameContainer.activeSelf ? "game" : "select";
    Console.WriteLine(FormattableString.Invariant($"{screen} item {scene.select.itemIndex} tries {scene.game.tryCount} x {scene.game.movePart.transform.position.x} score {scene.best.currentScoreLabel.text} best {scene.best.bestScoreLabel.text} currency {PlayerPrefs.GetInt("Currency")}"));
}

/// <summary>
/// Builds the scene as the scene file would and does the engine's part: Awake, Start, taps, frames
/// and the ball's contacts.
/// </summary>
public class Scene
{
    public TrainSelect select;
    public TrainGame game;
    public BestScore best;
    public List<Collider> parts = new List<Collider>();
    private readonly BallTrigger ball;
    private readonly HashSet<Collider> entered = new HashSet<Collider>();
    private readonly List<GameObject> objects = new List<GameObject>();

    public Scene()
    {
        // A fixed frame time makes each run's positions and frame counts repeatable.
        Time.deltaTime = 0.02f;
        // The camera sits at z -10 and casts along +z, so a tap at (3, 0) starts its ray at (3, 0,
        // -10).
        Camera.main = Make(0, 0, -10).AddComponent<Camera>();
        var wall = Make(0, 0, 10);
        // Only the wall is on layer 8, and wallMask selects that layer alone (1 << 8 = 256). The
        // wall's box spans x and y from -10 to 10, so a tap at x 50 misses it.
        wall.layer = 8;
        wall.AddComponent<Collider>().size = new Vector3(20, 20, 1);
        // Columns of two parts at x -5, 0 and 5; the top part at x 5 is not Destroyable.
        for (int i = 0; i < 6; i++)
        {
            // Integer division groups i 0–1, 2–3 and 4–5 into x -5, 0 and 5, and i % 2 puts each
            // pair at y 0 and 1.
            var part = Make(i / 2 * 5 - 5, i % 2, 5);
            part.tag = i == 5 ? "Untagged" : "Destroyable";
            part.AddComponent<Rigidbody>().isKinematic = true;
            parts.Add(part.AddComponent<Collider>());
            parts[i].size = new Vector3(1, 1, 1);
        }

        select = Add<TrainSelect>();
        select.selectContainer = Make();
        select.gameContainer = Make();
        select.endGameContainer = Make(active: false);
        select.items = Hidden(3);

        game = Add<TrainGame>();
        game.gameWorld = Make(active: false);
        game.gameItems = Hidden(3);
        game.tryIcons = new[] { Add<UI2DSprite>(), Add<UI2DSprite>(), Add<UI2DSprite>() };
        game.tryOn = new Sprite();
        game.tryOff = new Sprite();
        game.movePart = Make(0, -3, 0);
        game.rotatePart = Make(0, -2, 0);
        game.moveSpeed = 5;
        game.rotateSpeed = 2;
        game.maxAngel = 45;
        game.wallMask = new LayerMask { value = 1 << wall.layer };

        ball = Add<BallTrigger>();
        best = Add<BestScore>();
        best.currentScoreLabel = Add<UILabel>();
        best.bestScoreLabel = Add<UILabel>();
        best.currentScoreLabel.text = best.bestScoreLabel.text = "0";
        Add<RewardedVideoController>();

        // Every Awake runs before any Start, so each Start can already see the Instance fields
        // that Awake sets.
        objects.ForEach(made => made.SendMessage("Awake"));
        objects.ForEach(made => made.SendMessage("Start"));
    }

    // Taps, then runs frames until the swing has ended; while the arm swings the ball enters each part
    // in the vehicle's column, once per part.
    public void Tap(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        game.SelectDestroyPoint();
        // The frame cap ends the loop even if isDone never becomes true.
        for (int frame = 0; frame < 100000 && !game.isDone; frame++)
        {
            game.gameObject.SendMessage("Update");
            // entered.Add comes last in the condition, so a part is recorded only while the arm
            // swings and the part lies under the vehicle. entered is never cleared, so each part
            // gets at most one contact per Scene. At vehicle x 5 the parts there qualify, because
            // |5 - 5| <= 0.5.
            foreach (var part in parts.Where(p => game.canRotate && Math.Abs(p.transform.position.x
                - game.movePart.transform.position.x) <= p.size.x / 2 && entered.Add(p)))
            {
                // The collider is passed as OnTriggerEnter's single argument.
                ball.gameObject.SendMessage("OnTriggerEnter", part);
            }
        }
    }

    /// <summary>
    /// Registering every object here lets the constructor send Awake and Start to it.
    /// </summary>
    private GameObject Make(float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var made = new GameObject();
        made.transform.position = new Vector3(x, y, z);
        made.SetActive(active);
        objects.Add(made);
        return made;
    }

    private T Add<T>() where T : Component, new() => Make().AddComponent<T>();

    private GameObject[] Hidden(int count) =>
        Enumerable.Range(0, count).Select(i => Make(active: false)).ToArray();
}

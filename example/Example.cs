using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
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
            scene.Tap(float.Parse(words[1], CultureInfo.InvariantCulture),
                float.Parse(words[2], CultureInfo.InvariantCulture));
            break;
        default:
            Console.WriteLine("commands: left, right, load, tap X Y");
            continue;
    }
    Console.WriteLine(scene.Status());
}

/// <summary>
/// Builds the scene as the scene file would and does the engine's part: Awake, Start, taps, frames
/// and the ball's contacts with the parts.
/// </summary>
public class Scene
{
    public TrainSelect select;
    public TrainGame game;
    public BestScore best;
    public List<BoxCollider> parts = new List<BoxCollider>();
    private readonly BallTrigger ball;
    private readonly HashSet<BoxCollider> entered = new HashSet<BoxCollider>();
    private readonly List<GameObject> objects = new List<GameObject>();

    public Scene()
    {
        Time.deltaTime = 0.02f;
        Camera.main = Make(0, 0, -10).AddComponent<Camera>();
        var wall = Make(0, 0, 10);
        wall.layer = 8;
        wall.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
        // Columns of two parts at x -5, 0 and 5; the top part at x 5 is not Destroyable.
        for (int x = -5; x <= 5; x += 5)
        {
            for (int y = 0; y < 2; y++)
            {
                var part = Make(x, y, 5);
                part.tag = x == 5 && y == 1 ? "Untagged" : "Destroyable";
                part.AddComponent<Rigidbody>().isKinematic = true;
                parts.Add(part.AddComponent<BoxCollider>());
                parts[^1].size = new Vector3(1, 1, 1);
            }
        }

        select = Add<TrainSelect>();
        select.selectContainer = Make();
        select.gameContainer = Make();
        select.endGameContainer = Hidden(1)[0];
        select.items = Hidden(3);

        game = Add<TrainGame>();
        game.gameWorld = Hidden(1)[0];
        game.gameItems = Hidden(3);
        game.tryIcons = new[] { Add<UI2DSprite>(), Add<UI2DSprite>(), Add<UI2DSprite>() };
        game.tryOn = new Sprite();
        game.tryOff = new Sprite();
        game.movePart = Make(0, -3, 0);
        game.rotatePart = Make(0, -2, 0);
        game.moveSpeed = 5;
        game.rotateSpeed = 2;
        game.maxAngel = 45;
        game.wallMask = new LayerMask { value = 1 << 8 };

        ball = Add<BallTrigger>();
        best = Add<BestScore>();
        best.currentScoreLabel = Add<UILabel>();
        best.bestScoreLabel = Add<UILabel>();
        best.currentScoreLabel.text = best.bestScoreLabel.text = "0";
        Add<RewardedVideoController>();

        objects.ForEach(made => made.SendMessage("Awake"));
        objects.ForEach(made => made.SendMessage("Start"));
    }

    /// <summary>
    /// Taps the screen, then runs frames until the swing has ended; while the arm swings the ball
    /// enters each part in the vehicle's column, once per part.
    /// </summary>
    public void Tap(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        game.SelectDestroyPoint();
        for (int frame = 0; frame < 100000 && !game.isDone; frame++)
        {
            game.gameObject.SendMessage("Update");
            var column = game.movePart.transform.position.x;
            foreach (var part in parts.Where(p => game.canRotate
                && Math.Abs(p.transform.position.x - column) <= p.size.x / 2 && entered.Add(p)))
            {
                ball.gameObject.SendMessage("OnTriggerEnter", part);
            }
        }
    }

    public string Status()
    {
        var screen = select.endGameContainer.activeSelf ? "end" : select.gameContainer.activeSelf ? "game" : "select";
        return FormattableString.Invariant(
            $"{screen} item {select.itemIndex} tries {game.tryCount} x {game.movePart.transform.position.x} score {best.currentScoreLabel.text} best {best.bestScoreLabel.text} currency {PlayerPrefs.GetInt("Currency")}");
    }

    private GameObject Make(float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject();
        made.transform.position = new Vector3(x, y, z);
        objects.Add(made);
        return made;
    }

    private T Add<T>() where T : Component, new()
    {
        return Make().AddComponent<T>();
    }

    private GameObject[] Hidden(int count)
    {
        var hidden = Enumerable.Range(0, count).Select(i => Make()).ToArray();
        foreach (var made in hidden)
        {
            made.SetActive(false);
        }
        return hidden;
    }
}

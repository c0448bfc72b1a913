/*
 * Each fact drives a fresh example Scene through its public fields and Tap, then checks visible
 * state and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, each on a new scene of the example's. One class, so
/// that the tests run one at a time over the scripts' static Instance fields.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit constructs the class anew for each fact, so every test gets its own Scene.
    /// </summary>
    private readonly Scene scene = new Scene();

    [Fact]
    public void ChoosingWrapsAtBothEndsAndLoadOpensTheChosenVehicle()
    {
        // From the first item, left wraps to the last (index 2), and right then wraps back to
        // index 0.
        scene.select.SwitchLeft();
        Assert.Equal(new[] { false, false, true }, scene.select.items.Select(item => item.activeSelf));
        scene.select.SwitchRight();
        Assert.Equal(new[] { true, false, false }, scene.select.items.Select(item => item.activeSelf));

        // Left selects index 2 again, so Load should show the third game item.
        scene.select.SwitchLeft();
        scene.select.Load();
        Assert.Equal(new[] { false, false, true }, scene.game.gameItems.Select(item => item.activeSelf));
        Assert.True(scene.game.gameWorld.activeSelf && scene.select.gameContainer.activeSelf);
        Assert.False(scene.select.selectContainer.activeSelf);
    }

    [Fact]
    public void ATapOnTheWallMovesSwingsAndUsesOneTry()
    {
        // At x 50 the ray passes outside the wall's -10..10 span, so no try is used.
        scene.Tap(50, 0);
        Assert.Equal(3, scene.game.tryCount);

        // The column at x 5 spans 4.5 to 5.5, so a vehicle stopping at x 3 touches no part.
        scene.Tap(3, 0);
        Assert.Equal(3f, scene.game.movePart.transform.position.x);
        Assert.Equal(0f, scene.game.rotatePart.transform.eulerAngles.x);
        Assert.True(scene.game.isDone);
        Assert.Equal(new[] { scene.game.tryOn, scene.game.tryOn, scene.game.tryOff },
            scene.game.tryIcons.Select(icon => icon.sprite2D));

        // A tap before the swing has ended uses nothing.
        scene.game.SelectDestroyPoint();
        // The first call above takes tryCount from 2 to 1; this call comes before any Update.
        scene.game.SelectDestroyPoint();
        Assert.Equal(1, scene.game.tryCount);
    }

    [Fact]
    public void TheBallFreesAndCountsOnlyDestroyableParts()
    {
        scene.Tap(5, 0);

        // Skip(4) takes the column at x 5: its lower part is destroyable and gets freed, while the
        // untagged upper part stays kinematic.
        Assert.Equal(new[] { false, true }, scene.parts.Skip(4).Select(part => part.GetComponent<Rigidbody>().isKinematic));
        Assert.Equal("1", scene.best.currentScoreLabel.text);
    }

    [Fact]
    public void GameOverTurnsTheScoreIntoCurrencyAndKeepsTheBest()
    {
        // Each of these taps reaches a column of two destroyable parts, giving a score of 4. The
        // tap at 3 hits nothing and uses the last try.
        scene.Tap(0, 0);
        scene.Tap(-5, 0);
        Assert.False(scene.select.endGameContainer.activeSelf);
        scene.Tap(3, 0);

        Assert.Equal(4, PlayerPrefs.GetInt("Currency"));
        Assert.Equal("4", scene.best.bestScoreLabel.text);
        Assert.True(scene.select.endGameContainer.activeSelf);
        Assert.False(scene.select.gameContainer.activeSelf);

        scene.Tap(0, 0);
        // Max(1, 4) keeps the best score at 4.
        scene.best.SaveRecords(1);
        Assert.Equal(0, scene.game.tryCount);
        Assert.Equal("4", scene.best.bestScoreLabel.text);
    }
}

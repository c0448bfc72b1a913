/*
 * A wrap-around carousel shows one item from items at a time and toggles the select, game and
 * end-game containers. Load hands the chosen index to TrainGame.Open and switches to the game
 * view.
 */
using UnityEngine;

public class TrainSelect : MonoBehaviour
{
    public static TrainSelect Instance;
    public GameObject selectContainer;
    public GameObject gameContainer;
    public GameObject endGameContainer;

    public int itemIndex;
    public GameObject[] items;

    private int maxIndex;
    private int prevIndex;

    private void Awake()
    {
        Instance = this;
        // Index 0 is shown first; the array needs at least one entry.
        maxIndex = items.Length - 1;
        items[0].SetActive(true);
    }

    private void Start()
    {
        ShowSelect();
    }

    /// <summary>
    /// Wraps around: with 3 items, moving left from index 0 goes to 2.
    /// </summary>
    public void SwitchLeft()
    {
        prevIndex = itemIndex;

        if (itemIndex == 0)
        {
            itemIndex = maxIndex;
        }
        else
        {
            itemIndex--;
        }

        // With a single item, prevIndex equals itemIndex, so the same object is hidden and then
        // shown again.
        items[prevIndex].SetActive(false);
        items[itemIndex].SetActive(true);
    }

    public void SwitchRight()
    {
        prevIndex = itemIndex;

        if (itemIndex == maxIndex)
        {
            itemIndex = 0;
        }
        else
        {
            itemIndex++;
        }

        items[prevIndex].SetActive(false);
        items[itemIndex].SetActive(true);
    }

    public void ShowSelect()
    {
        selectContainer.SetActive(true);
        gameContainer.SetActive(false);
    }

    public void CloseSelect()
    {
        selectContainer.SetActive(false);
        gameContainer.SetActive(true);
    }

    public void ShowEndGame()
    {
        gameContainer.SetActive(false);
        endGameContainer.SetActive(true);
    }

    public void Load()
    {
        // The same index selects from TrainGame.gameItems, so both arrays are read in the same
        // order.
        TrainGame.Instance.Open(itemIndex);
        CloseSelect();
    }
}

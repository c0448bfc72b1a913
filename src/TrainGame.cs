/*
 * Runs one destruction round. A tap is raycast onto the wall layer, and the move part slides along
 * x to the hit point. The rotate part then swings back, swings forward and returns level, which
 * ends that try. The flags canMove, canRotate and isDone form a per-frame state machine driven
 * from Update. Open must run before any tap, and when the last try's swing finishes, the score is
 * paid out and the end screen is shown.
 */
using UnityEngine;

public class TrainGame : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. BallTrigger increments countDestroyedParts through this reference.
    /// </summary>
    public static TrainGame Instance;
    /// <summary>
    /// True only while no try is running; SelectDestroyPoint ignores taps while it is false.
    /// </summary>
    public bool isDone = true;
    [Header("Main Objects")]
    public GameObject player;

    public GameObject gameWorld;
    public GameObject[] gameItems;
    public UI2DSprite[] tryIcons;
    public Sprite tryOn, tryOff;

    [Header("Score")]
    public int countDestroyedParts = 0;

    [Header("Move Process")]
    public GameObject movePart;

    public Vector3 moveTarget;
    public float moveSpeed;
    public bool canMove = false;

    [Header("Rotate Process")]
    public GameObject rotatePart;

    public Quaternion rotateTarget;
    public float rotateSpeed;
    /// <summary>
    /// Swing amplitude in degrees on the x axis, used as -maxAngel for the back phase and +maxAngel
    /// for the front phase.
    /// </summary>
    public float maxAngel;
    public bool canRotate = false;
    public TargetPoints targetPoint;

    public int tryCount = 3;

    public LayerMask wallMask;

    private void Awake()
    {
        Instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void Update()
    {
        if (canMove)
        {
            MovementProcess();
        }

        if (canRotate)
        {
            RotateDestroyer();
            // Parts are counted by triggers during the swing, so the shown score is refreshed
            // every frame of it.
            BestScore.Instance.UpdateCurrentScore(countDestroyedParts, 0);
        }
    }

    /// <summary>
    /// index must lie within gameItems. A previously opened item is not deactivated here.
    /// </summary>
    public void Open(int index)
    {
        player = gameItems[index];
        player.SetActive(true);
        gameWorld.SetActive(true);
    }

    private void UpdateTryIcons()
    {
        // The count drops before the icons are redrawn. With three icons and tryCount 3, the first
        // tap leaves icons 0 and 1 on and sets icon 2 to tryOff.
        tryCount--;
        
        for (int i = 0; i < tryIcons.Length; i++)
        {
            if (i < tryCount)
            {
                tryIcons[i].sprite2D = tryOn;
            }
            else
            {
                tryIcons[i].sprite2D = tryOff;
            }
        }
    }

    /// <summary>
    /// A tap counts only when tries remain, no try is in progress, and the ray hits wallMask within
    /// 100 units.
    /// </summary>
    public void SelectDestroyPoint()
    {
        if (tryCount > 0)
        {
            if (isDone)
            {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 100, wallMask))
                {
                    moveTarget = hit.point;
                    // Starting at Back makes every swing run Back, then Front, then Middle.
                    targetPoint = TargetPoints.Back;
                    UpdateTryIcons();

                    canMove = true;
                    isDone = false;
                }
            }
        }
    }

    private void MovementProcess()
    {
        // Only x comes from the hit point; y and z are kept, so the part slides along x only.
        Vector3 localTarget =
            new Vector3(moveTarget.x, movePart.transform.position.y, movePart.transform.position.z);
        movePart.transform.position =
            Vector3.MoveTowards(movePart.transform.position, localTarget, Time.deltaTime * moveSpeed);

        // Exact equality is reached because MoveTowards returns the target itself once it is
        // within one step.
        if (movePart.transform.position == localTarget)
        {
            canMove = false;
            canRotate = true;
        }
    }

    /// <summary>
    /// Each phase rotates x toward its angle at deltaTime × rotateSpeed × 25 degrees per frame,
    /// keeping y and z. For example, rotateSpeed 2 at 0.02 s per frame gives 1 degree per frame.
    /// </summary>
    private void RotateDestroyer()
    {
        if (targetPoint == TargetPoints.Back)
        {
            rotateTarget = Quaternion.Euler(-maxAngel, rotatePart.transform.eulerAngles.y,
                rotatePart.transform.eulerAngles.z);
            rotatePart.transform.rotation = Quaternion.RotateTowards(rotatePart.transform.rotation, rotateTarget,
                Time.deltaTime * rotateSpeed * 25);
        }
        else if (targetPoint == TargetPoints.Front)
        {
            rotateTarget = Quaternion.Euler(maxAngel, rotatePart.transform.eulerAngles.y,
                rotatePart.transform.eulerAngles.z);
            rotatePart.transform.rotation = Quaternion.RotateTowards(rotatePart.transform.rotation, rotateTarget,
                Time.deltaTime * rotateSpeed * 25);
        }
        else
        {
            rotateTarget = Quaternion.Euler(0, rotatePart.transform.eulerAngles.y, rotatePart.transform.eulerAngles.z);
            rotatePart.transform.rotation = Quaternion.RotateTowards(rotatePart.transform.rotation, rotateTarget,
                Time.deltaTime * rotateSpeed * 25);
        }

        if (rotatePart.transform.rotation == rotateTarget)
        {
            if (targetPoint == TargetPoints.Back)
            {
                targetPoint = TargetPoints.Front;
            }
            else if (targetPoint == TargetPoints.Front)
            {
                targetPoint = TargetPoints.Middle;
            }
            else
            {
                canRotate = false;
                isDone = true;

                // Reached only after the last try's swing has fully returned to level.
                if (tryCount == 0)
                {
                    GameOver();
                }
            }
        }
    }

    /// <summary>
    /// Credits the destroyed-part count as currency, records it as the score, then swaps to the end
    /// screen.
    /// </summary>
    private void GameOver()
    {
        RewardedVideoController.Instance.AddCurrency(countDestroyedParts);
        BestScore.Instance.UpdateCurrentScore(countDestroyedParts, 0);
        BestScore.Instance.SaveRecords(countDestroyedParts);

        TrainSelect.Instance.ShowEndGame();
    }
}

/// <summary>
/// The phases run in the order Back, Front, Middle, not in declaration order.
/// </summary>
public enum TargetPoints
{
    Front,
    Middle,
    Back
}

using UnityEngine;

/// <summary>
/// Shows the current score and keeps the best one in PlayerPrefs "BestScore", reporting each final
/// score to the leaderboard.
/// </summary>
public class BestScore : MonoBehaviour
{
    public static BestScore Instance;
    public UILabel currentScoreLabel;
    public UILabel bestScoreLabel;

    private void Awake()
    {
        Instance = this;
    }

    public void UpdateCurrentScore(int score, int bonus)
    {
        currentScoreLabel.text = (score + bonus).ToString();
    }

    public void SaveRecords(int score)
    {
        int best = System.Math.Max(score, PlayerPrefs.GetInt("BestScore"));
        PlayerPrefs.SetInt("BestScore", best);
        bestScoreLabel.text = best.ToString();

        Social.ReportScore(score, GPGSIds.leaderboard_destroyer_house_simulator_, success => { });
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the leaderboard: rank, name, score and the player's icon.
/// </summary>
public class RankingCollumn : MonoBehaviour
{
    public Text RankText;
    public Text NameText;
    public Text ScoreText;
    public RawImage PlayerIcon;

    public void cleardata()
    {
        RankText.text = string.Empty;
        NameText.text = string.Empty;
        ScoreText.text = string.Empty;
        PlayerIcon.texture = null;
    }

    public void UpdatePlayerData(string Rank, string Name, long Score, Texture2D Icon)
    {
        RankText.text = Rank;
        NameText.text = Name;
        ScoreText.text = Score.ToString();
        PlayerIcon.texture = Icon;
    }
}

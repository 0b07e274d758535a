/*
 * Opens the platform leaderboard UI through Unity's Social API.
 */
using UnityEngine;

public class Ranking
{
    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }
}

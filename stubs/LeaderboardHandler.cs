// Stand-in for the leaderboard / sign-in service (not the real package): nobody is signed in.
using UnityEngine;

public static class LeaderboardHandler
{
    public static void Activate()
    {
        Debug.Log("LeaderboardHandler: nobody is signed in, so the leaderboard could not be activated");
    }

    public static void ShowLeaderboard()
    {
        Debug.Log("LeaderboardHandler: nobody is signed in, so the leaderboard could not be shown");
    }
}

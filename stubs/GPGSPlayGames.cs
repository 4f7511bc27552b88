// Stand-in for Google Play Games sign-in and leaderboards: it never signs in, and logs each
// posted score with its board.
using UnityEngine;

public class GPGSPlayGames
{
    public static GPGSPlayGames Instance = new GPGSPlayGames();

    public void SilentSignIntoPlaygames()
    {
        Debug.Log("play games: not signed in");
    }

    public void PostScoreToLeaderboard(long score, string boardId)
    {
        Debug.Log("leaderboard: posted " + score + " to '" + boardId + "'");
    }

    public void DisplayLeaderBoardUI()
    {
        Debug.Log("play games: not signed in, no leaderboard to show");
    }
}

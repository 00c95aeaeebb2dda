/*
 * Selects whether leaderboard scores start from the top or centre on the player.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardStart {
        TopScores = 1,
        PlayerCentered = 2
    }
}

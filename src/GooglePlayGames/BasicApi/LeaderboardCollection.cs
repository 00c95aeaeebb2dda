/*
 * Selects the public or social leaderboard collection; its values start at 1, so the default zero
 * matches neither.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardCollection {
        Public = 1,
        Social = 2
    }
}

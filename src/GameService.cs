/// <summary>
/// Holds twelve string constants for game-service IDs. Three are leaderboards, for tournament wins,
/// friendly wins and practice score. The other nine are achievements, one in each of the easy,
/// medium and pro tiers for those same three categories. The class is static and has no state, so
/// callers use the constants directly, as in GameService.leaderboard_practice_score.
/// </summary>
public static class GameService
{
    
    public const string achievement_friendly_wins_pro = "ACHIEVEMENT_FRIENDLY_WINS_PRO_ID";
    public const string achievement_friendly_wins_easy = "ACHIEVEMENT_FRIENDLY_WINS_EASY_ID";
    public const string leaderboard_tournament_wins = "LEADERBOARD_TOURNAMENT_WINS_ID";
    public const string leaderboard_friendly_wins = "LEADERBOARD_FRIENDLY_WINS_ID";
    public const string achievement_tournament_wins_medium = "ACHIEVEMENT_TOURNAMENT_WINS_MEDIUM_ID";
    public const string achievement_practice_score_easy = "ACHIEVEMENT_PRACTICE_SCORE_EASY_ID";
    public const string achievement_friendly_wins_medium = "ACHIEVEMENT_FRIENDLY_WINS_MEDIUM_ID";
    public const string achievement_practice_score_pro = "ACHIEVEMENT_PRACTICE_SCORE_PRO_ID";
    public const string achievement_tournament_wins_pro = "ACHIEVEMENT_TOURNAMENT_WINS_PRO_ID";
    public const string leaderboard_practice_score = "LEADERBOARD_PRACTICE_SCORE_ID";
    public const string achievement_practice_score_medium = "ACHIEVEMENT_PRACTICE_SCORE_MEDIUM_ID";
    public const string achievement_tournament_wins_easy = "ACHIEVEMENT_TOURNAMENT_WINS_EASY_ID";
}

namespace GooglePlayGames.BasicApi.Multiplayer {
    // delegate for match made callback
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}

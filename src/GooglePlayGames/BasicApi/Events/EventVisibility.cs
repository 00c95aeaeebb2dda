namespace GooglePlayGames.BasicApi.Events {
    /// <summary>
    ///   Indicates whether or not an event should be visible to the player.
    ///   Hidden events still count toward totals, but are not shown to the player.
    /// </summary>
    public enum EventVisibility {
        /// <summary>
        /// Numbering starts at 1, so zero is neither Hidden nor Revealed.
        /// </summary>
        Hidden = 1,
        Revealed = 2
    }
}

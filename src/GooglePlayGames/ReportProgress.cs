using System;

namespace GooglePlayGames {
    // delegate for reporting achievement progress
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

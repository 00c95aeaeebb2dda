/*
 * Declares factories for a platform configuration and for a TokenClient tied to one player ID.
 */
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames {
    internal interface IClientImpl {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);
    }
}

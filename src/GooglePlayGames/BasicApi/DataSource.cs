/*
 * Chooses whether a fetch may use cached data or must read from the network.
 */
namespace GooglePlayGames.BasicApi {
    public enum DataSource {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}

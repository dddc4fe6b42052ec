/*
 * Selects where saved-game reads come from: cache or network, or the network only.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

}

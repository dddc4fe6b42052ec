/*
 * Named choices for settling a saved-game conflict: longest playtime, the original, or the
 * unmerged copy.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged
    }

}

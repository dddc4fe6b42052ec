/*
 * Callback handed both conflicting saved-game versions with their bytes, plus a resolver for
 * picking one.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public delegate void ConflictCallback(IConflictResolver resolver,
        ISavedGameMetadata original, byte[] originalData,
        ISavedGameMetadata unmerged, byte[] unmergedData);

}

/*
 * Lets a conflict handler answer by naming the saved-game metadata it keeps.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface IConflictResolver
    {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

}

/// <summary>
/// Holder whose nested enum names the modes Nothing, Solo, Practice and Multi.
/// </summary>
public class GameMode
{
	public enum GameModeEnum
	{
		Nothing,
		Solo,
		Practice,
		Multi
	}
}

// Stand-in for Corgi Engine's IPlayerRespawnListener: told by a CheckPoint when the player respawns there.
public interface IPlayerRespawnListener
{
	void OnPlayerRespawnInThisCheckpoint(CheckPoint checkpoint, MainCharacter player);
}

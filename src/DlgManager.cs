// The game's dialog manager, as the hormone menu uses it: the holder of the game's saved keys.
public class DlgManager
{
	public static GameKeys GameKeys = new GameKeys();
}

/// <summary>
/// Holds the bike picked on the selection screen, which dogsactive turns on in the level.
/// </summary>
public class gameplay {

	public static int count;
}

/// <summary>
/// State kept across scenes: the level the menu opened, and the board of the open level (pole[x,y]
/// holds the id of the piece on that cell).
/// </summary>
public static class game {
	public static int level;
	public static int[,] pole;
	public static int[,] icon_pole;
}

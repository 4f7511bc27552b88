/// <summary>
/// The word of the level being played.
/// </summary>
public static class WordSetter
{
    public static string wordToSolve;
}

// The host program: does the engine's part for the game's scripts (see README).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}

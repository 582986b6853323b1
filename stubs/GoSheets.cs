// Stand-in for the GoSheets library: not the library. The game names its namespace in a using only, and a
// namespace exists only with a type in it.
namespace GoSheets
{
    public static class GoSheetsLibrary { }
}

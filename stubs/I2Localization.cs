// Stand-in for I2 Localization (not to be had here): the game's source language is English,
// whose terms are the texts themselves.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static string Get(string term)
        {
            return term;
        }
    }
}

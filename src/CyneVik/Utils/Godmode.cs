namespace CyneVik.Utils
{
    /// <summary>
    /// Cheat switch that unlocks everything; off unless something turns it on.
    /// </summary>
    public static class Godmode
    {
        public static bool on;

        public static bool AmIGod(){
            return on;
        }
    }
}

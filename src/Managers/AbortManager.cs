/*
 * Process-wide abort flag; build steps check it, then reset it to false.
 */
namespace GitElteraLibrary.Managers
{
    public class AbortManager
    {
        public static bool IsAborted { get; set; }
    }
}

/*
 * Key and security value that GWAM returns for a registered instance.
 */
namespace GitElteraLibrary.Managers
{
    public class InstanceInfo
    {
        public string InstanceKey { get; set; }
        public string SecurityValue { get; set; }
    }
}

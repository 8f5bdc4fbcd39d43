/*
 * Two import choices; Default is zero, so unset values mean Default.
 */
namespace GitElteraLibrary.Managers
{

    public enum ImportDataEnum
    {
        Default,
        Sample
    }
}

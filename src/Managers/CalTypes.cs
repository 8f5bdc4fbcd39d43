/*
 * Fifteen named codes; NONE is zero, so an unset CalTypes value means NONE.
 */
namespace GitElteraLibrary.Managers
{

    public enum CalTypes
    {
        NONE,
        FULL,
        WMRC,
        STIC,
        MANC,
        CRMS,
        CRMF,
        MYMS,
        TCCN,
        EPCN,
        MC01,
        CRMM,
        KPIM,
        MPCN,
        OECO
    }
}

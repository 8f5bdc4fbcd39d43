/*
 * Three statistic kinds; an unset value holds Sync, the zero member.
 */
namespace GitElteraLibrary.Managers
{

    public  enum StatisticType
    {
        Sync,
        HouseCleaning,
        RunAll
    }
}

namespace GitElteraLibrary.Managers.MelsaviaCli.Interfaces
{
    /// <summary>
    /// Listing IMelsaviaNugetVersionChecker again adds no members, because IMelsaviaCommand already inherits
    /// it.
    /// </summary>
    public interface IModelMelsaviaCommand : IMelsaviaCommand, IMelsaviaNugetVersionChecker
	{
		bool GenerateConversion { get; set; }

		bool IgnoreDuplicateColumnNames { get; set; }
	}
}

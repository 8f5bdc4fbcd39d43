/*
 * Four plain enums; an unset field of each defaults to its first member, such as Debug.
 */
namespace GitElteraLibrary
{
	public enum ElteraApplication
	{
		Development,
		Provisioning,
		DevelopmentRedist
	}

	public enum BuildOutput
	{
		Debug,
		Release
	}

	public enum BuildType
	{
		Build,
		Rebuild,
		Clean
	}

    public enum VisualStudio
    {
        Vs2019,
        Vs2022
    }
}

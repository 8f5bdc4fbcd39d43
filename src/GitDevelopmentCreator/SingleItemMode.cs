/*
 * Three modes; New is the zero member, so an unset value is New.
 */
namespace GitDevelopmentCreator
{
	
	public enum SingleItemMode
	{
		New,
		Manage,
		AllowClone
	}
}

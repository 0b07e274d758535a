/*
 * Content screen for one bookmark, shown or hidden by the inherited SetPressed.
 */
namespace IdleSpaceUI
{
	public class BookmarkScreen : BookmarkTypeDependent
	{
	}
}

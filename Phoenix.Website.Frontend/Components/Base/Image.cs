namespace Phoenix.Website.Frontend.Components.Base
{
	/// <summary>
	/// The site's components name the image component of the base library (001) in this namespace: it is that one.
	/// </summary>
	public class Image : Phoenix.Base.Frontend.Components.Image
	{
	}
}

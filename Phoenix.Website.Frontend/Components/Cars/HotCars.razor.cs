namespace Phoenix.Website.Frontend.Components.Cars;

/// <summary>
/// A component for displaying the hot cars gallery carousel.
/// </summary>
public partial class HotCars
{
	/// <summary>
	/// A list of items containing image URLs for the hot cars gallery.
	/// </summary>
	private List<Gallery> HotGalleryList => new()
	{
		new() { Image = "/Assets/Images/Cars/hot1.jpg", Path = "/auction-details"},
		new() { Image = "/Assets/Images/Cars/hot2.jpg", Path = "/auction-details" },
		new() { Image = "/Assets/Images/Cars/hot3.jpg", Path = "/auction-details" }
	};

	/// <summary>
	/// Each read of HotGalleryList builds new Gallery instances, so changes made to an item are
	/// lost on the next read.
	/// </summary>
	private class Gallery
	{
		public string? Path { get; set; }
		public string? Image { get; set; }
		public string? Interior { get; set; }
	}
}

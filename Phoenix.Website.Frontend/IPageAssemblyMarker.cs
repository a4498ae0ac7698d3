namespace Phoenix.Website.Frontend;

/// <summary>
/// Marks the pages of the site: the router finds its routes in the assembly that holds them.
/// </summary>
public interface IPageAssemblyMarker;

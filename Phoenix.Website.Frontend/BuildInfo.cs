namespace Phoenix.Website.Frontend;

/// <summary>
/// When the site was built (<see cref="global::Build"/>, written at build time): logged at start and appended to the
/// URLs of the site's own scripts and styles so that browsers fetch them anew after a build.
/// </summary>
public static class BuildInfo
{
	/// <summary>
	/// A const is copied into callers at compile time, so assemblies that use it must be rebuilt to
	/// see a new value.
	/// </summary>
	public const string DateTime = global::Build.Time;
}

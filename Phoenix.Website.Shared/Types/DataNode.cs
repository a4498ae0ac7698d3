/*
 * Holds a start and end index pair; nothing here enforces their order.
 */
namespace Phoenix.Website.Shared.Types;

public class Selection
{
	public int StartIndex { get; set; }
	public int EndIndex { get; set; }
}

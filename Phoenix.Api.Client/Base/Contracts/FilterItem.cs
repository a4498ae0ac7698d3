/*
 * One filter clause of a FindQuery: a property name, an operator string and a value.
 */
namespace Phoenix.Base.Contracts;

public class FilterItem
{
    public string Property { get; set; } = "";
    public string Op { get; set; } = "";
    public object Value { get; set; } = "";
}

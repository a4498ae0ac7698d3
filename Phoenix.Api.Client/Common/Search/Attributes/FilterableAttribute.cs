/*
 * Marker attribute for classes or properties that carries no data.
 */
namespace Phoenix.Common.Search.Attributes;

[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property)]
public class FilterableAttribute : System.Attribute
{
}

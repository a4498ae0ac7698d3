/*
 * Marker attribute for classes or properties that carries no data.
 */
using System;

namespace Phoenix.Common.Search.Attributes;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
public class SearchableAttribute : Attribute
{
}

using System;
using System.Collections;
using System.Collections.Generic;
using Phoenix.Common.Mapper.Abstraction;
using Phoenix.Common.Types;
using System.Net;
using System.Reflection;

using TinyMapper = Nelibur.ObjectMapper.TinyMapper;

namespace Phoenix.Common.Mapper;

public partial class MixedMapper : IMapper
{
	/// <summary>
	/// Records the source/target pairs already bound, so each pair reaches TinyMapper.Bind only
	/// once.
	/// </summary>
	private HashSet<(Type, Type)> pairs = new HashSet<(Type, Type)>();

    public void Map(object target, object source)
    {
        var targetType = target.GetType();
        var sourceType = source.GetType();
        
        // Add returns false for a known pair, so binding happens only on first use.
        if (pairs.Add((sourceType, targetType)))
            TinyMapper.Bind(sourceType, targetType);
        
        TinyMapper.Map(sourceType, targetType, source, target);
    }

    public T Map<T>(object source)
    {
        var targetType = typeof(T);
        var sourceType = source.GetType();
        
        if (pairs.Add((sourceType, targetType)))
            TinyMapper.Bind(sourceType, targetType);
        
        return TinyMapper.Map<T>(source);
    }

    public void ApplyChanges(object target, object? source)
    {
        if (source is null)
            return;
        // Dictionaries and lists are checked before plain objects. The source is cast to the same
        // shape, and a source of another shape throws InvalidCastException.
        if (target is IDictionary targetDictionary)
        {
            ApplyDictionaryChanges(targetDictionary, (IDictionary)source);
            return;
        }
        if (target is IList targetList)
        {
            ApplyListChanges(targetList, (IList)source);
            return;
        }

        ApplyPropertyChanges(target, source);
    }

    /// <summary>
    /// Copies each public source property that the target has under the same name. Nulls are
    /// skipped, so a null never clears a target value.
    /// </summary>
    private void ApplyPropertyChanges(object target, object source) {
        
        // get types to apply changes from/to
        var sourceType = StripNullableType(source.GetType());
        var targetType = target.GetType();

        // traverse object props
        var properties = sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        foreach (var property in properties)
        {
            // check if the target actually contains this property (otherwise it cannot be updated)
            var appliedProperty = targetType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
            if (appliedProperty is null)
                continue;

            // get the value from the source object - ignore null values because they don't mark a change
            var value = property.GetValue(source);
            if (value is null)
                continue;

            // directly apply the value if it is the same type
            if (StripNullableType(property.PropertyType) == StripNullableType(appliedProperty.PropertyType))
            {
                appliedProperty.SetValue(target, value);
            }
            // special case to parse strings to enums
            else if (appliedProperty.PropertyType.IsEnum)
            {
                var enumValue = Enum.Parse(appliedProperty.PropertyType, value?.ToString() ?? "");
                appliedProperty.SetValue(target, enumValue);
            }
            // special case to parse strings to nullable enums
            else if (Nullable.GetUnderlyingType(appliedProperty.PropertyType)?.IsEnum ?? false)
            {
                var enumValue = Enum.Parse(Nullable.GetUnderlyingType(appliedProperty.PropertyType)!, value?.ToString() ?? "");
                appliedProperty.SetValue(target, enumValue);
            }
	        // need to replace the value because basic types cannot be edited in place
		    else if (IsBasic(appliedProperty.PropertyType))
		    {
			    // convert value to the type in question ONLY IF the target is basic
			    // if the target is a list, then the source list should represent basic values to merge into a target list of basic values
			    object? nValue;

                // gets the item type of a nullable type
			    var nullableType = Nullable.GetUnderlyingType(appliedProperty.PropertyType);
			    if (nullableType is not null)
			    {
				    nValue = ConvertValue(value, nullableType);
				    // Rebuilds the converted value as the target's Nullable type before setting
				    // it.
				    nValue = Activator.CreateInstance(appliedProperty.PropertyType, new object?[] { nValue });
			    }
			    else
				    nValue = ConvertValue(value, appliedProperty.PropertyType);
			    
			    // set the converted value and all is right with the world!!
			    appliedProperty.SetValue(target, nValue);
		    }
		    else
		    {
			    // get object from the current model value
			    var model = appliedProperty.GetValue(target);
			    if (model is null)
			    {
				    // A missing nested object is created with its parameterless constructor before
				    // changes are merged into it.
				    model = Activator.CreateInstance(appliedProperty.PropertyType);
				    appliedProperty.SetValue(target, model);
			    }

			    // recursively walk down the hierarchy applying the changes
			    ApplyChanges(model!, value);
		    }
        }
    }

    private void ApplyListChanges(IList targetList, IList sourceList)
    {
	    // Counts are taken before the loop, so tCount stays the original length. Example: 5 target
	    // items and 3 source items merge indexes 0 to 2, then remove indexes 4 and 3.
	    var tCount = targetList.Count;
	    var sCount = sourceList.Count;

	    var itemType = targetList.GetType().GetGenericArguments()[0];

		// walk through source list, populating target items if they exist
		// if they don't, create the target item and add to the target list
	    for (int i = 0; i < sCount; i++)
	    {
		    // Items are matched by position, not identity: source item i merges into target item
		    // i.
		    if (i < tCount)
		    {
			    if (targetList[i] is null)
				    targetList[i] = Activator.CreateInstance(itemType);
		    }
		    else
		    {
			    var item = Activator.CreateInstance(itemType);
			    targetList.Add(item);
		    }
		    
		    ApplyChanges(targetList[i]!, sourceList[i]!);
	    }
	    
	    // remove any remaining target list items that are missing from the source list
	    for (int i = tCount - 1; i >= sCount; i--)
		    targetList.RemoveAt(i);
    }

    /// <summary>
    /// These types are replaced whole rather than merged property by property. Their nullable forms
    /// count too.
    /// </summary>
    private bool IsBasic(Type type)
    {
	    type = StripNullableType(type);
	    return type == typeof(bool) ||
	           type == typeof(byte) || type == typeof(sbyte) ||
	           type == typeof(int) || type == typeof(uint) ||
	           type == typeof(long) || type == typeof(ulong) ||
	           type == typeof(float) || type == typeof(double) || type == typeof(decimal) ||
	           type == typeof(DateTime) || type == typeof(string) ||
	           type == typeof(RichText) || 
	           type == typeof(Localized<string>) ||
	           type == typeof(Localized<RichText>) || 
	           type == typeof(IPAddress);
    }

    private Type StripNullableType(Type type) => Nullable.GetUnderlyingType(type) ?? type;

    private object? ConvertValue(object? value, Type type)
    {
	    if (value.GetType() == type)
		    return value;

	    if (type == typeof(string))
		    return value.ToString() ?? "";
	    
	    if (type == typeof(IPAddress))
		    return IPAddress.Parse(value.ToString() ?? "0.0.0.0");
	    
	    // Other types go through Convert.ChangeType, which throws for values it cannot convert.
	    // Example: "12" to int gives 12.
	    return Convert.ChangeType(value, type);
    }
}

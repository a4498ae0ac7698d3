/*
 * Customizes System.Text.Json contracts for exceptions. When the contract for Exception itself is
 * built, it enables polymorphism with a "$type" discriminator. It registers each
 * Exception-assignable type found in the loaded assemblies under its full name. For Exception and
 * any subtype, it stops writing the members named in _ignoredProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Phoenix.Common.Resolvers;

public class CustomJsonTypeInfoResolver : DefaultJsonTypeInfoResolver
{
    private static readonly string[] _ignoredProperties = { "StackTrace", "Source", "InnerException", "HResult", "Data", "TargetSite", "HelpLink" };

    public override JsonTypeInfo GetTypeInfo(Type type, System.Text.Json.JsonSerializerOptions options)
    {
        JsonTypeInfo jsonTypeInfo = base.GetTypeInfo(type, options);

        // Only the exact Exception contract becomes polymorphic, so a value declared as Exception
        // is written with "$type" holding its runtime type's full name.
        if (jsonTypeInfo.Type == typeof(Exception))
        {
            jsonTypeInfo.PolymorphismOptions = new JsonPolymorphismOptions();
            jsonTypeInfo.PolymorphismOptions.TypeDiscriminatorPropertyName = "$type";

            var derivedTypes = FindAllDerivedTypes(typeof(Exception));
            foreach (var derivedType in derivedTypes)
            {
                var jsonDerivedType = new JsonDerivedType(derivedType, derivedType.FullName!);
                // Runtime types missing from the list are written with the contract of their
                // nearest registered ancestor instead of failing.
                jsonTypeInfo.PolymorphismOptions.UnknownDerivedTypeHandling = JsonUnknownDerivedTypeHandling.FallBackToNearestAncestor;
                jsonTypeInfo.PolymorphismOptions.DerivedTypes.Add(jsonDerivedType);
            }
        }

        if (typeof(Exception).IsAssignableFrom(jsonTypeInfo.Type))
        {
            foreach (var prop in jsonTypeInfo.Properties)
            {
                if (_ignoredProperties.Contains(prop.Name))
                {
                    // The listed members stay in the contract but are skipped on write; matching
                    // is on the property's JSON name and is case-sensitive.
                    prop.ShouldSerialize = (_, _) => false;
                }
            }
        }

        return jsonTypeInfo;
    }

    private List<Type> FindAllDerivedTypes(Type baseType)
    {
        var result = new List<Type>();
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();

        foreach (var assembly in assemblies)
        {
            Type?[] types;
            // When some types fail to load, the exception's Types array holds the loaded ones and
            // null for the rest; OfType<Type> below drops the nulls.
            try { types = assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; } // the host that prerenders also holds WebAssembly-only assemblies
            foreach (var type in types.OfType<Type>())
            {
                // baseType itself passes this test. A type whose full name was already collected
                // from another assembly is skipped, so the first assembly scanned wins.
                if (baseType.IsAssignableFrom(type) && !result.Any(t => t == type || t.FullName == type.FullName))
                {
                    result.Add(type);
                }
            }
        }

        return result;
    }
}

/*
 * Turns Filter and SortingRule objects into LINQ expression trees applied to an IQueryable<T>.
 * Each property path is resolved one member at a time into an expression. String operands are
 * converted to that member's type by TypeUtility.ConvertValue, and the resulting predicate is
 * passed to Queryable.Where, so successive filters combine with AND. Sorting uses OrderBy or
 * OrderByDescending for the first rule and ThenBy or ThenByDescending for each later rule. These
 * Queryable methods are invoked through reflection because the key type is only known at run time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Phoenix.Common.Search.Utility;

namespace Phoenix.Common.Search.Extensions;

/// <summary>
/// One filter clause: the member path to test, the operation, and string operands. Value serves the
/// single-value operations and In, while MinValue and MaxValue serve Between and BetweenOrEqual.
/// </summary>
public class Filter
{
    public string PropertyPath { get; set; } = "";
    public FilterOperation Operation { get; set; }
    public string? MinValue { get; set; }
    public string? MaxValue { get; set; }
    public string? Value { get; set; }
}

/// <summary>
/// One sort key on a member path, which defaults to Id when no path is given.
/// </summary>
public class SortingRule
{
    public string PropertyPath { get; set; } = "Id";
    public SortingOrder Order { get; set; }
}

public static class IQueryableExt
{
    /// <summary>
    /// Applies each filter in turn to the result of the previous one, so every filter must hold for
    /// an item to remain. An empty sequence returns the query unchanged.
    /// </summary>
    public static IQueryable<T> Filter<T>(this IQueryable<T> self, IEnumerable<Filter> filters)
    {
        foreach (var filter in filters)
        {
            self = self.Filter(filter);
        }

        return self;
    }

    /// <summary>
    /// Builds x.A.B from the path "A.B" one segment at a time. For example, "Address.CityName" on a
    /// model with an Address member yields x.Address.CityName of type string. A segment that is
    /// neither a property nor a field of the current type makes Expression.PropertyOrField throw.
    /// </summary>
    private static Expression GetPropertyExpression<T>(ParameterExpression parameterExpression, string propertyPath)
    {
        var pathParts = propertyPath.Split('.');

        Expression body = parameterExpression;

        foreach (var pathPart in pathParts)
        {
            body = Expression.PropertyOrField(body, pathPart);
        }

        return body;
    }

    /// <summary>
    /// Builds a single predicate from the filter and applies it with Where. An empty path, or an
    /// operation that produces no predicate body, returns the query as it was.
    /// </summary>
    public static IQueryable<T> Filter<T>(this IQueryable<T> self, Filter filter)
    {
        if (string.IsNullOrEmpty(filter.PropertyPath))
        {
            return self;
        }

        // This one parameter instance must be used both inside the property expression and in the
        // final lambda, or the lambda would refer to an unbound parameter.
        var x = Expression.Parameter(typeof(T), "x");

        var propertyExpression = GetPropertyExpression<T>(x, filter.PropertyPath);
        Expression? body = null;

        switch (filter.Operation)
        {
            case FilterOperation.Equal:
                // The operand is converted to the member's type, and the constant is given that
                // type explicitly, so both sides of the comparison match. For an int? member with
                // Value "5", ConvertValue returns a boxed 5 and the constant is typed int?.
                body = Expression.Equal(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type), propertyExpression.Type));
                break;
            case FilterOperation.NotEqual:
                body = Expression.NotEqual(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type), propertyExpression.Type));
                break;
            case FilterOperation.GreaterThan:
                body = Expression.GreaterThan(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type), propertyExpression.Type));
                break;
            case FilterOperation.LesserThan:
                body = Expression.LessThan(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type), propertyExpression.Type));
                break;
            case FilterOperation.GreaterThanOrEqual:
                body = Expression.GreaterThanOrEqual(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type), propertyExpression.Type));
                break;
            case FilterOperation.LesserThanOrEqual:
                body = Expression.LessThanOrEqual(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type), propertyExpression.Type));
                break;
            // Exclusive at both ends: with MinValue "1" and MaxValue "5" on an int member, only
            // the values 2, 3 and 4 pass.
            case FilterOperation.Between:
                var minValueExpression = Expression.GreaterThan(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.MinValue, propertyExpression.Type), propertyExpression.Type));
                var maxValueExpression = Expression.LessThan(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.MaxValue, propertyExpression.Type), propertyExpression.Type));
                body = Expression.AndAlso(minValueExpression, maxValueExpression);
                break;
            // Inclusive at both ends: the same bounds "1" and "5" let every value from 1 through 5
            // pass.
            case FilterOperation.BetweenOrEqual:
                var minValueExpression2 = Expression.GreaterThanOrEqual(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.MinValue, propertyExpression.Type), propertyExpression.Type));
                var maxValueExpression2 = Expression.LessThanOrEqual(propertyExpression, Expression.Constant(TypeUtility.ConvertValue(filter.MaxValue, propertyExpression.Type), propertyExpression.Type));
                body = Expression.AndAlso(minValueExpression2, maxValueExpression2);
                break;
            case FilterOperation.Contains:

                // Only string members are supported. The predicate calls string.Contains(string),
                // which compares ordinally and case-sensitively when it runs in memory.
                if (propertyExpression.Type == typeof(string))
                {
                    var method = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                    body = Expression.Call(propertyExpression, method!, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type)));
                }
                else
                {
                    // Contains on any member that is not a string throws NotImplementedException
                    // when the query is built.
                    throw new NotImplementedException();
                }

                break;
            case FilterOperation.DoesNotContain:

                // Negates the same string.Contains call and has the same string-only restriction.
                if (propertyExpression.Type == typeof(string))
                {
                    var method = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                    body = Expression.Not(Expression.Call(propertyExpression, method!, Expression.Constant(TypeUtility.ConvertValue(filter.Value, propertyExpression.Type))));
                }
                else
                {
                    throw new NotImplementedException();
                }

                break;
            // Splits Value on commas and tests membership. For an int member, "1,2,3" becomes a
            // List<int> holding 1, 2 and 3, and the predicate becomes Enumerable.Contains(list,
            // x.Member).
            case FilterOperation.In:

                // A null, empty or blank Value leaves the body null, so the filter is skipped and
                // does not exclude anything.
                if (!string.IsNullOrWhiteSpace(filter.Value))
                {
                    var values = filter
                        .Value.Split(',')
                        .Select(s => TypeUtility.ConvertValue(s, propertyExpression.Type));

                    // The two-parameter overload is the one without a comparer; it is then closed
                    // over the member type.
                    var method = typeof(Enumerable)
                        .GetMethods()
                        .First(m => m.Name == "Contains" && m.GetParameters().Length == 2)
                        .MakeGenericMethod(propertyExpression.Type);

                    // A List of the exact member type is created so that the constant's type
                    // matches the closed Contains method. The values are added through the
                    // non-generic IList interface.
                    var enumerableType = typeof(List<>).MakeGenericType(propertyExpression.Type);
                    var enumerable = Activator.CreateInstance(enumerableType) as IList;

                    // The converted values come from a lazy Select, so conversion happens here,
                    // and an entry that cannot be converted throws while the list is being filled.
                    foreach (var value in values)
                    {
                        enumerable!.Add(value);
                    }

                    // Enumerable.Contains is static, so the call has no instance (null), and the
                    // list is passed as its first argument.
                    body = Expression.Call(null, method, Expression.Constant(enumerable), propertyExpression);
                }

                break;
        }

        // Reached when the operation matches no case, or when In had no values; the query is then
        // returned unfiltered.
        if (body is null)
        {
            return self;
        }

        var lambda = Expression.Lambda<Func<T, bool>>(body: body, parameters: x);
        var queryable = self.Where(lambda);
        return queryable;
    }

    /// <summary>
    /// Applies the rules in order: the first sets the primary ordering and each later rule breaks
    /// ties. For example, rules [Name ascending, Id descending] produce OrderBy(x =&gt;
    /// x.Name).ThenByDescending(x =&gt; x.Id). An empty rule list returns the query unchanged.
    /// </summary>
    public static IQueryable<T> Sort<T>(this IQueryable<T> self, IEnumerable<SortingRule> rules)
    {
        if (!rules.Any())
        {
            return self;
        }

        IOrderedQueryable<T>? sortedItems = null;
        // After the first rule this switches to false, so later rules extend the existing ordering
        // instead of starting a new one.
        var first = true;

        foreach (var rule in rules)
        {
            switch (rule.Order)
            {
                case SortingOrder.Ascending:
                    sortedItems = first ? self.OrderBy(rule.PropertyPath) : sortedItems!.ThenBy(rule.PropertyPath);
                    break;
                case SortingOrder.Descending:
                    sortedItems = first ? self.OrderByDescending(rule.PropertyPath) : sortedItems!.ThenByDescending(rule.PropertyPath);
                    break;
            }

            first = false;
        }

        return sortedItems!;
    }

    /// <summary>
    /// Builds x =&gt; x.Path and invokes Queryable.OrderBy&lt;T, TKey&gt; through reflection,
    /// because TKey is the member's type and is only known at run time. The filter on generic
    /// arguments and parameter count selects the overload without a comparer.
    /// </summary>
    private static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> queryable, string propertyPath)
    {
        var p = Expression.Parameter(typeof(T), "x");
        var propertyExpression = GetPropertyExpression<T>(p, propertyPath);

        var queryableType = typeof(Queryable).GetMethods();
        var method = queryableType
            .First(m => m.Name == "OrderBy" && m.IsGenericMethodDefinition && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2)
            .MakeGenericMethod(typeof(T), propertyExpression.Type);

        var lambda = Expression.Lambda(propertyExpression, p);
        // The method is static, so the target is null, and the arguments are the source query
        // followed by the key selector.
        var result = method.Invoke(null, [queryable, lambda]);
        return (IOrderedQueryable<T>)result!;
    }

    /// <summary>
    /// Uses the same construction as OrderBy, but targets Queryable.OrderByDescending.
    /// </summary>
    private static IOrderedQueryable<T> OrderByDescending<T>(this IQueryable<T> queryable, string propertyPath)
    {
        var p = Expression.Parameter(typeof(T), "x");
        var propertyExpression = GetPropertyExpression<T>(p, propertyPath);

        var queryableType = typeof(Queryable).GetMethods();
        var method = queryableType
            .First(m => m.Name == "OrderByDescending" && m.IsGenericMethodDefinition && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2)
            .MakeGenericMethod(typeof(T), propertyExpression.Type);

        var lambda = Expression.Lambda(propertyExpression, p);
        var result = method.Invoke(null, [queryable, lambda]);
        return (IOrderedQueryable<T>)result!;
    }

    /// <summary>
    /// Uses the same construction, but targets Queryable.ThenBy. The incoming query must already be
    /// an IOrderedQueryable&lt;T&gt; at run time, which Sort guarantees by calling this only after
    /// the first ordering is in place.
    /// </summary>
    private static IOrderedQueryable<T> ThenBy<T>(this IQueryable<T> queryable, string propertyPath)
    {
        var p = Expression.Parameter(typeof(T), "x");
        var propertyExpression = GetPropertyExpression<T>(p, propertyPath);

        var queryableType = typeof(Queryable).GetMethods();
        var method = queryableType
            .First(m => m.Name == "ThenBy" && m.IsGenericMethodDefinition && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2)
            .MakeGenericMethod(typeof(T), propertyExpression.Type);

        var lambda = Expression.Lambda(propertyExpression, p);
        var result = method.Invoke(null, [queryable, lambda]);
        return (IOrderedQueryable<T>)result!;
    }

    /// <summary>
    /// Descending counterpart of ThenBy, with the same requirement that the incoming query already
    /// be ordered.
    /// </summary>
    private static IOrderedQueryable<T> ThenByDescending<T>(this IQueryable<T> queryable, string propertyPath)
    {
        var p = Expression.Parameter(typeof(T), "x");
        var propertyExpression = GetPropertyExpression<T>(p, propertyPath);

        var queryableType = typeof(Queryable).GetMethods();
        var method = queryableType
            .First(m => m.Name == "ThenByDescending" && m.IsGenericMethodDefinition && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2)
            .MakeGenericMethod(typeof(T), propertyExpression.Type);

        var lambda = Expression.Lambda(propertyExpression, p);
        var result = method.Invoke(null, [queryable, lambda]);
        return (IOrderedQueryable<T>)result!;
    }
}

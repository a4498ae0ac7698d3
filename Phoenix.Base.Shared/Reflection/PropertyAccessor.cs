using System.Linq.Expressions;
using System.Reflection;

namespace Phoenix.Base.Shared.Reflection;

/// <summary>
/// Reads and writes a model's property named by an expression such as <c>() => Model.Vehicle.Make</c>:
/// the first member (<c>Model</c>) stands for the model, the rest (<c>Vehicle.Make</c>) is the path walked on the model given.
/// </summary>
public class PropertyAccessor
{
    private readonly List<PropertyInfo> path = new();

    public PropertyAccessor(Expression<Func<object>> expression)
    {
        Expression = expression;

        var body = expression.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : expression.Body;
        while (body is MemberExpression { Expression: MemberExpression parent } member)
        {
            path.Insert(0, (PropertyInfo)member.Member);
            body = parent;
        }
        PropertyInfo = path[^1];
    }

    public Expression<Func<object>> Expression { get; }

    /// <summary>
    /// The property at the end of the path.
    /// </summary>
    public PropertyInfo PropertyInfo { get; }

    public object? GetValue(object model)
    {
        object? value = model;
        foreach (var property in path)
        {
            value = value == null ? null : property.GetValue(value);
        }
        return value;
    }

    public void SetValue(object model, object? value)
    {
        object? owner = model;
        foreach (var property in path.Take(path.Count - 1))
        {
            owner = property.GetValue(owner);
        }
        PropertyInfo.SetValue(owner, value);
    }

    public override string ToString() => string.Join(".", path.Select(p => p.Name));
}

/*
 * Outcome carrying either a T or an Exception. Implicit conversions from both let a method return
 * either directly. The constructor not chosen leaves the other property at its default, default of
 * T or null.
 */
using System;

namespace Phoenix.Common.Results;

public class Result<T> : IResult
{
    public static implicit operator Result<T>(T value) => new Result<T>(value);
    public static implicit operator Result<T>(Exception exception) => new Result<T>(exception);

    #region IResult
    public T Value { get; set; } = default!;
    public Exception Exception { get; set; } = null!;
    object IResult.Value => Value;
    #endregion

    public Result() { }
    public Result(T value)
    {
        Value = value;
    }

    public Result(Exception exception)
    {
        Exception = exception;
    }
}

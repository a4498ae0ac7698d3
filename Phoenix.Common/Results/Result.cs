/*
 * Outcome of an operation with no value. Exception holds a failure, IResult.Value is always null,
 * and an Exception converts implicitly so a method can return it directly. Empty is one shared
 * instance with no exception.
 */
using System;

namespace Phoenix.Common.Results;

public class Result : IResult
{
    public static readonly Result Empty = new();

    public static implicit operator Result(Exception exception) => new Result(exception);

    #region IResult
    public Exception Exception { get; set; } = null!;
    object IResult.Value => null!;
    #endregion

    public Result() { }
    public Result(Exception exception)
    {
        Exception = exception;
    }
}

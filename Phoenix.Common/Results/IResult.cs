/*
 * An operation's value and an Exception, which callers check for null to detect failure.
 */
using System;

namespace Phoenix.Common.Results;

public interface IResult
{
    Exception Exception { get; set; }
    object Value { get; }
}

/*
 * Wraps a value with the time it was last modified; Value starts at default(T).
 */
using System;

namespace Phoenix.Listings.Contracts.Models;

public class Timed<T>
{
    public T Value { get; set; }
    public DateTime ModifiedAt { get; set; }
}

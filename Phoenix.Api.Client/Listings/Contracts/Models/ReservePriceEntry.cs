/*
 * Pairs a reserve price with a time; it carries no currency of its own.
 */
using System;

namespace Phoenix.Listings.Contracts.Models;

public class ReservePriceEntry
{
    public decimal ReservePrice { get; set; }
    public DateTime Time { get; set; }
}

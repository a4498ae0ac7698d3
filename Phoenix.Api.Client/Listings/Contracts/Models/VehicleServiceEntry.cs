/*
 * One service record: a text description and its supporting document references, both starting
 * empty.
 */
using Phoenix.Common.Types;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models;

public class VehicleServiceEntry
{
    public string Description { get; set; } = "";

    public List<FileReference> Documents { get; set; } = new();
}

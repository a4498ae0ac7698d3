/*
 * Create request carrying a full SetOfImages rather than the nullable change form.
 */
using Phoenix.Contracts.CustomSets.Models;

namespace Phoenix.Contracts.CustomSets.Requests;

public class CreateCustomSetRequest
{
    public SetOfImages SetOfImages { get; set; } = new();
}

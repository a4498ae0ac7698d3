/*
 * Update request wrapping a SetOfImagesChange under the property name Item.
 */
using Phoenix.Contracts.CustomSets.Models.Change;

namespace Phoenix.Contracts.CustomSets.Requests;

public class UpdateCustomSetRequest
{
    public SetOfImagesChange Item { get; set; } = new();
}

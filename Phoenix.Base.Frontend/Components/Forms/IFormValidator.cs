/*
 * Contract for validating a model, either whole or through a PropertyAccessor, returning
 * ValidationError entries.
 */
using System.Collections.Generic;
using Phoenix.Base.Shared.Reflection;

namespace Phoenix.Base.Frontend.Components.Forms;

public interface IFormValidator
{
    List<ValidationError> Validate(object model);

    List<ValidationError> Validate(object model, PropertyAccessor propertyAccessor);
}

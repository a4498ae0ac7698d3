/*
 * Entity with creation and modification times. DeletedAt stays null unless it is set.
 */
using System;

namespace Phoenix.Base.Contracts;

public abstract class TimedEntity : Entity
{
    public DateTime CreatedAt { get; set; }
    public DateTime ModifiedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
}

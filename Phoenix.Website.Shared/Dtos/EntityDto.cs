/*
 * Holds a minimal DTO that carries only a numeric Id.
 */
namespace Phoenix.Website.Shared.Dtos;

public class EntityDto
{
    public long Id { get; set; }
}

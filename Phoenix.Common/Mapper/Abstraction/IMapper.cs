/*
 * Object mapping: into an existing target, into a new T, or applying a nullable source's changes.
 */
namespace Phoenix.Common.Mapper.Abstraction;

public interface IMapper
{
    void Map(object target, object source);
    T Map<T>(object source);
    void ApplyChanges(object target, object? source);
}

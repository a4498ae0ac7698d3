/*
 * Maps a whole handler object onto a SignalR HubConnection by reflection. Every public instance
 * method of TInterface that returns Task is registered under its own method name with its
 * parameter types. Incoming hub calls are then invoked on the given handler instance.
 */
using Microsoft.AspNetCore.SignalR.Client;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Extensions;

public static class HubConnectionExt
{
  public static void On<TInterface>(this HubConnection self, TInterface handler)
  {
    // The return type must be exactly Task, so methods returning Task<T> or void are not
    // registered.
    foreach (var method in typeof(TInterface).GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.ReturnType == typeof(Task)))
    {
      self.On(
        method.Name,
        method.GetParameters().Select(p => p.ParameterType).ToArray(),
        args => (Task)method.Invoke(handler, args)!
      );
    }
  }
}

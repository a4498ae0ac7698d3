using System;
using System.Threading.Tasks;

namespace Phoenix.Base.Frontend.Extensions;

/// <summary>
/// Task extensions for operations involving tasks
/// </summary>
public static class TaskExt
{
	/// <summary>
	/// Lets a task run without awaiting it and will print an error if it throws an exception.
	/// </summary>
	public static void AndForget(this Task self)
	{
        // Reading Exception observes the fault; the continuation only logs it and the caller never
        // sees it.
        self.ContinueWith((t) =>
        {
            if (t.Exception != null)
            {
                Console.Error.WriteLine($"Unhandled exception occurred while executing fire and forget task:\r\n{t.Exception?.ToString()}");
            }
        });
	}

	public static void AndForget(this ValueTask self)
	{
		// Converted to Task once here, so the ValueTask must not be awaited again elsewhere.
		self.AsTask().ContinueWith(
			(t) =>
			{
				if(t.Exception != null)
				{
					Console.Error.WriteLine($"Unhandled exception occurred while executing fire and forget task:\r\n{t.Exception?.ToString()}");
				}
			});
	}
}

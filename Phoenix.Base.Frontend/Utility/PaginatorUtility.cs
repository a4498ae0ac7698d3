/*
 * Chooses which page numbers a pager shows and yields 0 wherever a gap marker belongs. When every
 * page fits, it yields all of them. Otherwise it keeps the first two and last two pages and fills
 * the rest according to where the window around the current page falls.
 */
namespace Phoenix.Base.Frontend.Utility;

public static class PaginatorUtility
{
	private const int alwaysVisibleFront = 2;
	private const int alwaysVisibleBack = 2;
	private const int alwaysVisible = alwaysVisibleFront + alwaysVisibleBack;

	public static IEnumerable<int> GetVisiblePages(int visiblePages, int pageCount, int page)
	{
		if (visiblePages >= pageCount)
		{
			for (int i = 1; i <= pageCount; i++)
			{
				yield return i;
			}
		}
		else
		{
			var firstPage = page - (visiblePages + 1) / 2;
			var lastPage = firstPage + visiblePages;

			if (firstPage < 1)
			{
				for (int i = 1; i <= visiblePages - alwaysVisible + 1; i++)
				{
					yield return i;
				}

				yield return 0;

				for (int i = pageCount - alwaysVisibleBack + 1; i <= pageCount; i++)
				{
					yield return i;
				}
			}
			else if (lastPage > pageCount)
			{
				for (int i = 1; i <= alwaysVisibleFront; i++)
				{
					yield return i;
				}

				yield return 0;

				for (int i = pageCount - (visiblePages - alwaysVisibleBack - alwaysVisibleFront); i <= pageCount; i++)
				{
					yield return i;
				}
			}
			else
			{
				for (int i = 1; i <= alwaysVisibleFront; i++)
				{
					yield return i;
				}

				yield return 0;

				// For visiblePages 7, pageCount 20 and page 10, firstPage is 6, so this loop runs
				// from 10 to 10 and the output is 1, 2, 0, 10, 0, 19, 20.
				for (int i = firstPage + alwaysVisibleFront + alwaysVisibleBack; i <= firstPage + alwaysVisibleFront + alwaysVisibleBack + (visiblePages - alwaysVisible - alwaysVisible) + 1; i++)
				{
					yield return i;
				}

				yield return 0;

				for (int i = pageCount - alwaysVisibleBack + 1; i <= pageCount; i++)
				{
					yield return i;
				}
			}
		}
	}
}

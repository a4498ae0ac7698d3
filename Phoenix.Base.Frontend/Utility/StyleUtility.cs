/*
 * Joins CSS class names with single spaces, trimming each one and dropping null or blank entries,
 * so (" a ", null, "b") gives "a b".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Phoenix.Base.Frontend.Utility
{
    public static class StyleUtility
    {
        public static string Join(params string[] classList)
        {
            return Join((IEnumerable < string> ) classList);
        }

        public static string Join(IEnumerable<string> classList)
        {
            classList = classList.Select((s) => (s ?? "").Trim()).Where((s)=>s != "");
            return String.Join(' ', classList);
        }
    }
}

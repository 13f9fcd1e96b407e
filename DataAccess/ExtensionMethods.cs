using System;
using System.Collections.Generic;
using System.Linq;

namespace ExtensionMethods
{
    public static class ListExtensions
    {
        // true when any item of the list starts with the value
        public static bool ItemStartsWith(this List<string> list, string value, StringComparison comparison)
        {
            return list.Any(item => item.StartsWith(value, comparison));
        }

        // true when any item of the list contains the value
        public static bool ItemContains(this List<string> list, string value, StringComparison comparison)
        {
            return list.Any(item => item.Contains(value, comparison));
        }
    }
}

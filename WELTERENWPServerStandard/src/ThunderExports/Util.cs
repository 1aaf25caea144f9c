/*
 * Small helpers for the exports: treating 1970 dates as null, ordering Binary values byte by byte,
 * and turning an int into a Guid.
 */
using System;
using System.Data.Linq;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public static class Util
    {
        public static DateTime? Treat1970AsNull(DateTime? date)
        {
            if (date == null) return null;
            if (date.Value.Year == 1970) return null;
            return date;
        }

        /// <summary>
        /// Nulls sort first, then bytes compare in order; a shorter prefix sorts first, so {1,2}
        /// against {1,2,0} gives -1.
        /// </summary>
        public static int Compare(this Binary b1, Binary b2)
        {
            if (b1 == null && b2 == null) return 0;
            if (b1 == null) return -1;
            if (b2 == null) return 1;

            var x = b1.ToArray();
            var y = b2.ToArray();
            var length = Math.Min(x.Length, y.Length);
            for (var i = 0; i < length; i++)
            {
                var diff = x[i].CompareTo(y[i]);
                if (diff != 0) return diff;
            }
            return x.Length.CompareTo(y.Length);
        }

        /// <summary>
        /// The decimal digits are left-padded with zeros to 32 hex digits, so 42 gives
        /// 00000000-0000-0000-0000-000000000042.
        /// </summary>
        public static Guid IntToGuid(int value)
        {
            return new Guid(value.ToString().PadLeft(32, '0'));
        }
    }
}

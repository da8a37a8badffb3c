// Stand-in for the RFID reader library's NorthernApex.Utility.ArrayEx (the library is not served
// by any registry). Own code, written from the callers in ApplicatorReaderInterface.
using System;
using System.Text;

namespace NorthernApex.Utility
{
    /// <summary>
    /// Array helpers: text form, joining and comparing.
    /// </summary>
    public static class ArrayEx
    {
        /// <summary>
        /// Each element formatted with Format, separated by Separator; a null array gives "".
        /// </summary>
        public static string AsString<T>(T[] Values, string Format, string Separator = " ") where T : IFormattable
        {
            if (Values == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Values.Length; i++)
            {
                if (i > 0)
                    sb.Append(Separator);
                sb.Append(Values[i].ToString(Format, null));
            }
            return sb.ToString();
        }

        /// <summary>
        /// A new array with the elements of First followed by those of Second.
        /// </summary>
        public static T[] Join<T>(T[] First, T[] Second)
        {
            T[] joined = new T[First.Length + Second.Length];
            Array.Copy(First, joined, First.Length);
            Array.Copy(Second, 0, joined, First.Length, Second.Length);
            return joined;
        }

        /// <summary>
        /// 0 when both hold the same elements; otherwise the sign of the first differing element's
        /// comparison, or of the length difference when one is the start of the other. Null sorts
        /// before any array.
        /// </summary>
        public static int Compare<T>(T[] A, T[] B) where T : IComparable<T>
        {
            if (A == null || B == null)
                return (A == null ? 0 : 1) - (B == null ? 0 : 1);

            for (int i = 0; i < A.Length && i < B.Length; i++)
            {
                int c = A[i].CompareTo(B[i]);
                if (c != 0)
                    return Math.Sign(c);
            }
            return Math.Sign(A.Length - B.Length);
        }
    }
}

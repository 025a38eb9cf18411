/*
 * Adds a string extension that strips every whitespace character in one pass, copying the kept
 * characters into a buffer of the input's length.
 */
using System;

namespace ExtensionMethods
{
    public static class MyExtensions
    {
        public static string RemoveWhitespace(this string input)
        {
            int j = 0, inputlen = input.Length;
            char[] newarr = new char[inputlen];

            for (int i = 0; i < inputlen; ++i)
            {
                char tmp = input[i];
                if (!char.IsWhiteSpace(tmp))
                {
                    newarr[j] = tmp;
                    ++j;
                }
            }
            // Only the first j slots were filled, so "a b\tc" yields "abc".
            return new String(newarr, 0, j);
        }
    }
}

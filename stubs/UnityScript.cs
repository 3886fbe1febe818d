// Stand-in for the UnityScript runtime's array helper.
using System;

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array array)
        {
            return array.Length;
        }
    }
}

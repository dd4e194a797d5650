/*
 * Compares strings with one shared, static culture using string-sort ordering, either after
 * lower-casing both sides in that culture or as given; CultureInfo must be set before any
 * comparison.
 */
using System;
using System.Globalization;

namespace PharmacyTermDictionary.Entities
{
    class CompareEntity
    {
        private static CultureInfo culInfo;

        public static CultureInfo CultureInfo
        {
            get { return CompareEntity.culInfo; }
            set { CompareEntity.culInfo = value; }
        }
        static public int CompareLower(string a, string b)
        {
            return culInfo.CompareInfo.Compare(a.ToLower(culInfo), b.ToLower(culInfo), CompareOptions.StringSort);
        }
        public static int CompareOriginal(string a, string b)
        {
            return culInfo.CompareInfo.Compare(a, b, CompareOptions.StringSort);
        }
    }
}

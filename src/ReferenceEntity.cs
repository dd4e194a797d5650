/*
 * Holds one reference parsed from a line of the form number, separator, text. The number goes into
 * _iIndex and the text is exposed through Reference. Compare matches two references by text,
 * ignoring case.
 */
using System;

namespace PharmacyTermDictionary
{
    class ReferenceEntity
    {
        public const string SEPERATE_STRING = ".-";
        string _strReference;
        int _iIndex;
        public String Reference
        {
            get
            {
                return _strReference;
            }
            set
            {
                _strReference = value;
            }
        }
        public ReferenceEntity(string s)
        {
            // A line that does not parse makes the constructor throw.
            if (!Parse(s, ref _strReference, ref _iIndex))
                throw new Exception("Can not construct reference with" + s);

        }
        public static bool Parse(string s, ref string reference, ref int index)
        {
            bool result = true;
            try
            {
                string[] strarr;
                // Exactly two non-empty parts are required. Example: "3.-Some book" gives index 3
                // and reference "Some book". A text that itself contains ".-" splits into three
                // parts and fails.
                strarr = s.Split(new string[] { SEPERATE_STRING }, StringSplitOptions.RemoveEmptyEntries);
                if (strarr.Length == 2)
                {
                    // A non-numeric prefix throws in int.Parse, and the catch turns that into
                    // false.
                    index = int.Parse(strarr[0]);
                    reference = strarr[1];
                }
                else
                    result = false;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        public bool Compare(ReferenceEntity re)
        {
            bool rs = true;
            // The length check rejects early, before the case-insensitive comparison.
            if (re._strReference.Length != _strReference.Length)
                rs = false;
            else
            {
                if (String.Compare(re._strReference, _strReference, true) != 0)
                    rs = false;
            }
            return rs;
        }
    }
}

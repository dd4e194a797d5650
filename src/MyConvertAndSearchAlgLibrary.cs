using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

namespace PharmacyTermDictionary
{
    /// <summary>
    /// Every comparison here uses the vi-VN culture. Arrays must be sorted with the same culture
    /// and options as the search that reads them.
    /// </summary>
    class MyConvertAndSearchAlgLibrary
    {
        /// <summary>
        /// Convert ArrayList of string to array of string
        /// </summary>
        /// <param name="al"></param>
        /// <returns></returns>
        public static string[] ConvertFromListToStringArray(ArrayList al)
        {
            string[] alret = new string[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                // The cast throws InvalidCastException for any non-string element; null elements
                // come through as null.
                alret[i] = (string)al[i];
            }
            return alret;
        }

        /// <summary>
        /// Convert ArrayList of int to arrray of int
        /// </summary>
        /// <param name="al"></param>
        /// <returns></returns>
        public static int[] ConvertFromListToIntArray(ArrayList al)
        {
            int[] alret = new int[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                // Unboxing needs elements boxed exactly as int; a boxed long or short throws
                // InvalidCastException.
                alret[i] = (int)al[i];
            }
            return alret;
        }

        /// <summary>
        /// Lay Hex string tu string dung MD5 hash
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        public static string GetHexHashStringFromWord(string word)
        {
            MD5HashAlg alg = new MD5HashAlg();
            return alg.HashToHexa(word);
        }

        /// <summary>
        /// Hàm tìm nhị phân chuỗi trên mảng chuỗi theo key
        /// 
        ///  		- Nếu tìm thấy key, trả kết quả startFindPos = endPos
        ///  
        ///  		- Nếu không tìm thấy key, trả kết quả sau:
        ///  			startFindPos = endFindPos =  vị trí lần tìm thấy gần nhất
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="astr"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <param name="startFindPos"></param>
        /// <param name="endFindPos"></param>
        /// <returns></returns>
        public static bool BinarySearch(string key, string[] astr, int startPos, int endPos,
                                ref int startFindPos, ref int endFindPos, CompareOptions co)
        {
            // An empty key returns false before anything is written, so startFindPos and
            // endFindPos keep the caller's values; the same holds when astr is null.
            if (key == "")
                return false;

            bool bSearch = false;
            if (astr != null)
            {
                int _iStartPos = startPos;
                int _iEndPos = endPos;
                int _iMidPos = startPos;
                int _iComp = 0;

                // chay tim nhi phan
                while (_iStartPos <= _iEndPos)
                {
                    // tinh moc moi trong mang tim kiem
                    _iMidPos = (_iStartPos + _iEndPos) / 2;

                    //so sanh phan tu o giua mang tim kiem voi tu khoa

                    _iComp = Compare(astr[_iMidPos], key, key.Length, co);


                    // Both strings were cut to key.Length before comparing, so this is a prefix
                    // search: key "ab" matches "abc".
                    if (_iComp < 0)
                    {
                        _iStartPos = _iMidPos + 1;
                    }
                    else if (_iComp > 0)
                    {
                        _iEndPos = _iMidPos - 1;
                    }
                    else
                    {
                        bSearch = true;
                        break;
                    }


                }

                // After a hit, walk left while the prefix still matches, to reach the first match
                // at or after startPos. Example: key "ab" in ["aa","abc","abd","b"] hits at 1, and
                // "aa" stops the walk, so startFindPos is 1.
                if (bSearch)
                {
                    int _itemp = _iMidPos - 1;
                    startFindPos = _iMidPos;
                    while (_itemp >= startPos)
                    {
                        if (Compare(astr[_itemp], key, key.Length, co) == 0)
                        {
                            startFindPos = _itemp;
                            _itemp--;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // For keys longer than one character the end stays at the last array index,
                    // not the last match (3 in the example above). Only one-character keys scan
                    // right, bounded by endPos.
                    endFindPos = astr.Length - 1;
                    if (key.Length == 1)
                    {
                        _itemp = _iMidPos + 1;
                        endFindPos = _iMidPos;
                        while (_itemp <= endPos)
                        {
                            if (Compare(astr[_itemp], key, 1, co) == 0)
                            {
                                endFindPos = _itemp;
                                _itemp++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    //Gần đến pos gần đúng nhất
                    startFindPos = _iMidPos;
                    // On a miss, endFindPos is endPos, not the array end as on a hit.
                    endFindPos = endPos;
                }
            }

            return bSearch;
        }

        /// <summary>
        /// Hàm tìm nhị phân chuỗi trên mảng chuỗi theo key
        /// 
        ///  		- Nếu tìm thấy key, trả kết quả _iMidPos = pos của key trên mảng
        ///  
        ///  		- Nếu không tìm thấy key, trả kết quả sau:
        ///  			_iMidPos =  pos lần tìm thấy gần nhất
        /// </summary>
        /// <param name="key"></param>
        /// <param name="astr"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <returns></returns>
        public static int BinarySearch(string key, string[] astr, int startPos, int endPos, CompareOptions co)
        {
            // Returns -1 only for an empty key or a null array; otherwise it returns an index from
            // startPos to endPos + 1.
            if (key == "")
                return -1;

            if (astr != null)
            {
                int _iStartPos = startPos;
                int _iEndPos = endPos;
                int _iMidPos = startPos;
                int _iComp = 0;

                // chay tim nhi phan
                while (_iStartPos <= _iEndPos)
                {
                    // tinh moc moi trong mang tim kiem
                    _iMidPos = (_iStartPos + _iEndPos) / 2;

                    //so sanh phan tu o giua mang tim kiem voi tu khoa
                    _iComp = Compare(astr[_iMidPos], key, co);

                    if (_iComp < 0)
                    {
                        _iStartPos = _iMidPos + 1;
                    }
                    else if (_iComp > 0)
                    {
                        _iEndPos = _iMidPos - 1;
                    }
                    else
                    {
                        break;
                    }


                }

                //nếu vị trí tìm thấy lớn hơn, thì lùi một số 
                //so sánh đúng ví trị để locate key
                if (_iComp < 0)
                    _iMidPos++;

                // The result is the index of an equal element or where the key would be inserted.
                // Example: ["a","c"] with key "b" ends on "c" being greater, giving 1; key "d"
                // ends on "c" being smaller, giving 2, the array length. An empty range skips the
                // loop and returns startPos.
                return _iMidPos;
            }
            else
                return -1;
        }

        /// <summary>
        /// Hàm tìm nhị phân chuỗi trên mảng chuỗi theo key
        /// 
        ///  		- Nếu tìm thấy key, trả kết quả _iMidPos = pos của key trên mảng
        ///  
        ///  		- Nếu không tìm thấy key, trả kết quả sau:
        ///  			_iMidPos =  pos lần tìm thấy gần nhất
        /// </summary>
        /// <param name="key"></param>
        /// <param name="astr"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <returns></returns>
        public static int BinarySearch(string key, ArrayList astr, int startPos, int endPos, CompareOptions co)
        {
            // Same contract as the string[] overload, with elements cast to string.
            if (key == "")
                return -1;

            if (astr != null)
            {
                int _iStartPos = startPos;
                int _iEndPos = endPos;
                int _iMidPos = startPos;
                int _iComp = 0;

                // chay tim nhi phan
                while (_iStartPos <= _iEndPos)
                {
                    // tinh moc moi trong mang tim kiem
                    _iMidPos = (_iStartPos + _iEndPos) / 2;

                    //so sanh phan tu o giua mang tim kiem voi tu khoa
                    _iComp = Compare((string)astr[_iMidPos], key, co);

                    if (_iComp < 0)
                    {
                        _iStartPos = _iMidPos + 1;
                    }
                    else if (_iComp > 0)
                    {
                        _iEndPos = _iMidPos - 1;
                    }
                    else
                    {
                        break;
                    }


                }

                //nếu vị trí tìm thấy lớn hơn, thì lùi một số 
                //để so sánh đúng ví trị để locate key
                if (_iComp < 0)
                    _iMidPos++;

                return _iMidPos;
            }
            else
                return -1;
        }

        /// <summary>
        /// Hàm tìm vị trí để insert key đúng thứ tự vào mảng.
        /// 		Cho phép key trùng lắp
        /// </summary>
        /// <param name="sortedStr">Mảng sắp xếp</param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int FindPosToInsert(ArrayList sortedStr, string key, CompareOptions co)
        {
            int startPos = 0;
            int endPos = sortedStr.Count - 1;
            int _iFind = BinarySearch(key, sortedStr, startPos, endPos, co);
            int _iComp = -1;

            if ((_iFind != -1) && (_iFind < sortedStr.Count))
            {
                string str;
                do
                {
                    str = (string)sortedStr[_iFind];
                    // Duplicates are skipped ignoring case, whatever co says, so the new key goes
                    // after every equal entry. Example: ["a","b","b","c"] with key "b" returns 3.
                    _iComp = CompareIgnoreCase(str, key);

                    if (_iComp == 0) _iFind++;
                }
                while (_iComp == 0 && _iFind < sortedStr.Count);
            }


            return _iFind;
        }

        /// <summary>
        /// Hàm tìm vị trí để insert key đúng thứ tự vào mảng.
        /// 		Cho phép key trùng lắp
        /// </summary>
        /// <param name="sortedStr">Mảng sắp xếp</param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int FindPosToInsert(string[] sortedStr, string key, CompareOptions co)
        {
            int startPos = 0;
            int endPos = sortedStr.Length - 1;
            int _iFind = BinarySearch(key, sortedStr, startPos, endPos, co);
            int _iComp = -1;

            if ((_iFind != -1) && (_iFind < sortedStr.Length))
            {
                // Here the skip uses co, and running off the end counts as greater, so the result
                // can be Length.
                _iComp = Compare(sortedStr[_iFind], key, co);
                while (_iComp == 0)
                {
                    _iFind++;
                    _iComp = (_iFind < sortedStr.Length) ? Compare(sortedStr[_iFind], key, co) : 1;
                }
            }

            return _iFind;
        }


        /// <summary>
        /// Hàm tìm vị trí để insert key đúng thứ tự vào mảng - Không cho phép trùng lắp
        /// </summary>
        /// <param name="sortedStr">Mảng sắp xếp</param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int FindPosToInsertIfNotExist(string[] sortedStr, string key, CompareOptions co)
        {
            int startPos = 0;
            int endPos = sortedStr.Length - 1;
            int _iFind = BinarySearch(key, sortedStr, startPos, endPos, co);

            // A result of -1 means either an empty key or that the key already exists, compared
            // ignoring case. When the position is Length there is no element there, so the last
            // element is checked instead.
            if (_iFind != -1)
            {
                //nếu vị trí tìm thấy cách key quá nhiều, lùi về phía trước 1 số lần để so 
                //sanh đúng vị trí locate

                if (_iFind < sortedStr.Length)
                    _iFind = (CompareIgnoreCase(sortedStr[_iFind], key) == 0) ? -1 : _iFind;
                else
                    _iFind = (_iFind > 0 && CompareIgnoreCase(sortedStr[_iFind - 1], key) == 0) ? -1 : _iFind;


            }
            else
                _iFind = -1;

            return _iFind;
        }

        /// <summary>
        /// Chèn vào vị trí
        /// </summary>
        /// <param name="sortedStr"></param>
        /// <param name="key"></param>
        /// <param name="pos"></param>
        public static void InsertTo(ref string[] sortedStr, string key, int pos)
        {
            // pos must be 0 to Length; any other value throws IndexOutOfRangeException. The
            // caller's reference is replaced by a new array one longer, and other references still
            // see the old one. Example: ["a","c"], "b", pos 1 gives ["a","b","c"].
            string[] tmp = new string[sortedStr.Length + 1];

            for (int i = 0; i < pos; i++)
                tmp[i] = sortedStr[i];

            tmp[pos] = key;

            for (int i = sortedStr.Length - 1; i >= pos; i--)
                tmp[i + 1] = sortedStr[i];

            sortedStr = tmp;

        }

        /// <summary>
        /// Remove một chuỗi ra khỏi mảng chuỗi đã sắp thứ tự
        /// </summary>
        /// <param name="sortedAStr"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int Remove(ref string[] sortedAStr, string key, CompareOptions co)
        {
            int startPos = 0;
            int endPos = sortedAStr.Length - 1;
            int pos = BinarySearch(key, sortedAStr, startPos, endPos, co);
            // BinarySearch can return an insertion point, so the element there must equal the key,
            // and must exist rather than sit at Length, before anything is removed.
            if (pos != -1 && (pos == sortedAStr.Length || Compare(sortedAStr[pos], key, co) != 0))
                pos = -1;
            // Only one matching element is removed even when duplicates exist. The method returns
            // its former index, or -1.
            if (pos != -1)
            {
                ArrayList al = new ArrayList();
                al.AddRange(sortedAStr);
                al.RemoveAt(pos);
                sortedAStr = ConvertFromListToStringArray(al);
            }


            return pos;
        }


        /// <summary>
        /// Interchange Sort
        /// </summary>
        /// <param name="a"></param>
        public static void InterchangeSortIndex(ref string[] a)
        {
            // In-place O(n²) sort that swaps on greater-than in vi-VN ignore-case order. Arrays
            // sorted here suit searches given CompareOptions.IgnoreCase.
            CompareInfo c = CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions co = CompareOptions.IgnoreCase;

            for (int i = 0; i < a.Length - 1; i++)
            {
                for (int j = i + 1; j < a.Length; j++)
                {
                    int ret = c.Compare(a[i], a[j], co);
                    if (ret > 0)
                    {
                        string ea = a[i];
                        a[i] = a[j];
                        a[j] = ea;
                    }
                }
            }

        }


        public static int Compare(string k1, string k2, int length, CompareOptions co)
        {
            CompareInfo c = CompareInfo.GetCompareInfo("vi-VN");

            // Both strings are cut to at most length characters, making this a prefix comparison:
            // with length 2, "abc" and "abz" compare equal. A shorter string is compared whole.
            if (k1.Length > length)
                k1 = k1.Substring(0, length);

            if (k2.Length > length)
                k2 = k2.Substring(0, length);



            return c.Compare(k1, k2, co);
        }

        public static int Compare(string k1, string k2, CompareOptions co)
        {
            CompareInfo c = CompareInfo.GetCompareInfo("vi-VN");
            return c.Compare(k1, k2, co);
        }


        public static int CompareIgnoreCase(string k1, string k2)
        {
            CompareInfo c = CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions co = CompareOptions.IgnoreCase;

            return c.Compare(k1, k2, co);


        }

        /// <summary>
        /// Ep kieu string sang interger
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int ParseToPositiveInt(string str)
        {
            // Returns -1 when str does not parse (null, non-numeric or beyond int range), 0 for
            // any value below 1, and the value otherwise: "abc" gives -1, "-5" gives 0, "7" gives
            // 7.
            int ret = -1;
            try
            {
                ret = int.Parse(str);
                if (ret < 1)
                    return 0;
            }
            catch
            {
                return -1;
            }
            return ret;


        }

        /// <summary>
        /// kiem tra danh sach alStr co chua key khong
        /// </summary>
        /// <param name="alStr"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        //co chua return true, khong chua return false
        public static bool IsContain(ArrayList alStr, string key)
        {
            if ((alStr == null) || (alStr.Count <= 0))
                return false;

            foreach (string str in alStr)
            {
                // Plain == is ordinal and case-sensitive, unlike the culture comparisons elsewhere
                // in this class. A non-string element makes the foreach cast throw.
                if (key == str)
                    return true;
            }

            return false;
        }

    }
}

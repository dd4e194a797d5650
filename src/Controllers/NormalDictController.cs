/*
 * Loads a dictionary's primary index file into a chain of hash indexes and answers key lookups
 * against it. Build scans the primary index, feeds each key and its byte offset into the lowest
 * level (array slot 2), then calls Update on the remaining slots down to slot 0. WriteFiles and
 * ReadFiles instead save or restore every slot. Search asks slot 0 for a byte range of the primary
 * index, reads the records in that range and binary-searches them for all records whose key
 * matches. SearchTerm then reads each match's text from the dictionary data file, and the sorting
 * helper orders entries the way that binary search expects.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Globalization;

namespace PharmacyTermDictionary.Controllers
{
    /// <summary>
    /// Lưu kết quả và thực hiện sửa đổi trên DictionaryEntry, HashIndexEntity và PrimaryEntryEntity
    /// </summary>
    class NormalDictController
    {
        #region Fields

        /// <summary>
        /// Paired by position with _aHashIndex, so in WriteFiles and ReadFiles slot i is stored in
        /// HashIndexFileNames[i].
        /// </summary>
        public static string[] HashIndexFileNames = new string[] { "OuterIndex0.idx", "OuterIndex1.idx", "OuterIndex2.idx" };
        protected HashIndexEntity[] _aHashIndex;//0=level 2, 1=level 1, 2=level 0
        /// <summary>
        /// Path of the data file from which SearchTerm reads each matched entry's text.
        /// </summary>
        public String DictName;
        /// <summary>
        /// Path of the primary index file, a run of PrimaryEntryEntity records, read by Build,
        /// Search and ReadPrimaryIndex.
        /// </summary>
        public string IndexFileName;

        #endregion

        #region Constructors

        public NormalDictController()
        {
            InitialHashIndices();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Links the slots both ways: each NextLevelHashIndex points to the following slot and each
        /// PreLevelIndex to the previous one, with null at the two ends. Only three slots are
        /// filled explicitly, so every slot is set only when HashIndexEntity.Levels is 3.
        /// </summary>
        protected void InitialHashIndices()
        {
            _aHashIndex = new HashIndexEntity[HashIndexEntity.Levels];
            _aHashIndex[0] = new HashIndexLevel2Entity();
            _aHashIndex[1] = new HashIndexLevel1Entity();
            _aHashIndex[2] = new HashIndexLevel0Entity();
            //cap NextLevelEntity
            int i = 0;
            for (; i < HashIndexEntity.Levels - 1; i++)
                _aHashIndex[i].NextLevelHashIndex = _aHashIndex[i + 1];
            _aHashIndex[i].NextLevelHashIndex = null;
            //cap PreLevelEntity
            i = HashIndexEntity.Levels - 1;
            for (; i > 0; i--)
                _aHashIndex[i].PreLevelIndex = _aHashIndex[i - 1];
            _aHashIndex[i].PreLevelIndex = null;
        }

        /// <summary>
        /// Doc cac index nay tu file va sap xep, tra ve danh sach cac tu
        /// </summary>
        /// <returns></returns>
        public string[] Build()
        {
            // Returns the keys in file order, or null when the index file cannot be opened.
            string[] result = null;
            ArrayList alKeys;
            BinaryReader brRead = FileOperation.OpenToRead(this.IndexFileName);
            if (brRead != null)
            {
                alKeys = new ArrayList();
                try
                {
                    while (brRead.BaseStream.Position < brRead.BaseStream.Length - 4)//-4 nghĩa là bốn số cuối quy ước đánh dấu ngăn cách giữa các mục từ (nhiều hơn 1 nghĩa vẫn được, miễn bốn số cuối là quy ước này)
                    {
                        PrimaryEntryEntity pee = new PrimaryEntryEntity();
                        // The position is captured before ReadFile advances the stream, so the
                        // lowest level stores the offset where the record starts.
                        ulong pos = (ulong)brRead.BaseStream.Position;
                        if (pee.ReadFile(brRead))
                        {
                            alKeys.Add(pee.Key);
                            // Only the lowest level is filled while scanning; the upper slots are
                            // touched only by the Update calls that follow.
                            this._aHashIndex[2].AddIfNotExist(pee.Key, pos, -1);
                        }
                    }
                    //cap nhat lai cac Level cua HashIndex
                    for (int i = HashIndexEntity.Levels - 2; i >= 0; i--)
                    {
                        // Runs from the slot just above the lowest down to slot 0, so each slot is
                        // updated after the slot below it.
                        _aHashIndex[i].Update();
                    }

                    result = MyConvertAndSearchAlgLibrary.ConvertFromListToStringArray(alKeys);
                }
                catch
                {
                    // Any read or index failure becomes this one exception and the original error
                    // is dropped; the finally block still closes the reader.
                    throw new Exception("Không thể khởi tạo từ điển!");
                }
                finally
                {
                    brRead.Close();
                }
            }

            return result;
        }

        public bool WriteFiles(String dir)
        {
            // Writes from slot 2 down to slot 0. On the first exception it returns false, and
            // files already written stay on disk.
            try
            {
                for (int i = this._aHashIndex.Length - 1; i >= 0; i--)
                {
                    _aHashIndex[i].WriteFile(dir + @"/" + HashIndexFileNames[i]);
                }
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// <para>Tìm trong từ điển từ key</para>
        /// <para>Nếu có, trả về nội dung các mục từ tương ứng</para>
        /// <para>Nếu không, trả về null</para>
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string[] SearchTerm(string key, out PrimaryEntryEntity[] apee)
        {
            // Result stays null when nothing matches or the data file cannot be opened; apee still
            // holds whatever Search returned.
            string[] result = null;
            apee = this.Search(key);
            if (apee != null)
            {
                BinaryReader br = FileOperation.OpenToRead(DictName);
                if (br != null)
                {
                    result = new string[apee.Length];
                    //tu do đọc đủ thông tin documen tương ứng với từ tìm thấy
                    for (int i = 0; i < result.Length; i++)
                    {
                        br.BaseStream.Position = (long)apee[i].FilePosition;
                        byte[] b = br.ReadBytes((int)apee[i].Length);
                        // ASCII decoding turns any byte above 127 into '?', so the text is correct
                        // only for 7-bit data.
                        result[i] = System.Text.Encoding.ASCII.GetString(b);
                    }
                    br.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every primary record whose key equals Key (case ignored), or null on no match or
        /// any exception.
        /// </summary>
        public PrimaryEntryEntity[] Search(String Key)
        {
            PrimaryEntryEntity[] result = null;
            BinaryReader br = null;
            try
            {
                // Slot 0 gives one or two entries: the first entry's offset starts the
                // primary-index range to scan.
                EntryEntity[] pees = this._aHashIndex[0].Search(Key, 0, this._aHashIndex[0].GetEntryCount());

                if (pees != null)
                {
                    long upperbound;
                    ArrayList alIndex;
                    br = FileOperation.OpenToRead(this.IndexFileName);
                    if (br != null)
                    {
                        alIndex = new ArrayList();
                        br.BaseStream.Position = (long)pees[0].FilePosition;
                        // With two entries the second offset is an exclusive upper bound; with
                        // one, reading runs to the end of the file.
                        if (pees.Length == 2)
                            upperbound = (long)pees[1].FilePosition;
                        else
                            upperbound = br.BaseStream.Length;
                        //loop o day co the gay loi the co neu entries so luu o Level0 = 1
                        while (br.BaseStream.Position < upperbound)
                        {
                            PrimaryEntryEntity pee = new PrimaryEntryEntity();
                            pee.ReadFile(br);
                            alIndex.Add(pee);
                        }

                        int start = -1;
                        int end = -1;
                        if (alIndex.Count > 0)
                        {
                            // BinarySearch fills start and end with the inclusive range of equal
                            // keys inside alIndex.
                            if (this.BinarySearch(alIndex, Key, ref start, ref end))
                            {
                                result = this.ConvertList2EntryArray(alIndex, start, end);
                            }
                            else
                                result = null;
                        }

                        br.Close();
                    }
                }
            }
            catch { if (br != null) br.Close(); return null; }
            return result;
        }

        /// <summary>
        /// Copies the inclusive slice start..end, so start=3 and end=5 give three entries.
        /// </summary>
        protected PrimaryEntryEntity[] ConvertList2EntryArray(ArrayList index, int start, int end)
        {
            PrimaryEntryEntity[] result = null;
            if (index != null)
            {
                result = new PrimaryEntryEntity[end - start + 1];
                for (int i = start; i <= end; i++)
                {
                    result[i - start] = (PrimaryEntryEntity)index[i];
                }
            }
            return result;
        }
        /// <summary>
        /// sap xep tang dan
        /// </summary>
        /// <param name="alPrimaryIndex"></param>
        /// <param name="key">luon a-z</param>
        /// <returns></returns>
        protected bool BinarySearch(ArrayList alPrimaryIndex, string key, ref int start, ref int end)
        {
            // Expects the list sorted ascending by key in the same ordinal, case-ignoring order
            // that InterchangeSortIndex produces.
            if (alPrimaryIndex == null || alPrimaryIndex.Count == 0)
                return false;

            int cur, lowerbound, upperbound;
            CompareInfo ci = System.Globalization.CompareInfo.GetCompareInfo("vi-VN");
            // With OrdinalIgnoreCase the comparison is ordinal and ignores case, so the vi-VN
            // culture does not change the order.
            CompareOptions co = CompareOptions.OrdinalIgnoreCase;

            lowerbound = 0;
            upperbound = alPrimaryIndex.Count - 1;
            key = key.ToLower();

            int key_idx = -1;
            PrimaryEntryEntity pee;
            int compare_status = -1;
            do
            {
                // Example: keys [a, c, e] and key d: cur=1 (c<d) sets lowerbound=2; cur=2 (e>d)
                // sets upperbound=1 and the loop ends with compare_status>0.
                cur = (lowerbound + upperbound) / 2;
                pee = (PrimaryEntryEntity)alPrimaryIndex[cur];
                compare_status = ci.Compare(pee.Key, key, co);
                if (compare_status == 0)
                {
                    key_idx = cur;
                    break;
                }
                #region Update for SoundEx
                //nếu gặp từ có ý nghĩa hơn từ cần tìm 
                //thì lấy bán trên, nếu không thì lấy bán dưới
                else
                {
                    if (compare_status > 0)
                        upperbound = cur - 1;//cur - 1 = high
                    else
                        lowerbound = cur + 1;//cur + 1 = low
                }
                #endregion
            }
            while (lowerbound <= upperbound);

            // A hit may sit anywhere inside a run of equal keys, so the search walks outward from
            // cur. For [a, b, b, b, c] and key b, cur=2, start ends at 1 and end at 3.
            if (key_idx != -1)
            {
                int i;
                //tim cho start
                i = cur;
                while (i >= 0)
                {
                    pee = (PrimaryEntryEntity)alPrimaryIndex[i];
                    if (ci.Compare(pee.Key, key, co) == 0)
                    {
                        start = i;
                        i--;
                    }
                    else
                    {
                        break;
                    }

                }
                //tim cho end
                i = cur;
                while (i < alPrimaryIndex.Count)
                {
                    pee = (PrimaryEntryEntity)alPrimaryIndex[i];
                    //so sanh lan nua vi dung toan bo Key trong CauTrucTuDienEntity
                    pee.Key = pee.Key.ToLower();
                    if (ci.Compare(pee.Key, key, co) == 0)
                    {
                        end = i;
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }
                return true;
            }
            else
            {
                // On a miss, start and end hold the insertion point: d in [a, c, e] stays at 2
                // (before e), while f gives cur=2 with e<f, so it becomes 3.
                if (compare_status < 0)
                    cur++;
                start = cur;
                end = cur;
                return false;
            }
        }

        /// <summary>
        /// Reads from slot 2 down to slot 0. Exceptions are not caught and propagate, so true is
        /// returned only when every file was read.
        /// </summary>
        public bool ReadFiles(String dir)
        {
            for (int i = this._aHashIndex.Length - 1; i >= 0; i--)
            {
                _aHashIndex[i].ReadFile(dir + @"/" + HashIndexFileNames[i]);
            }
            return true;
        }

        /// <summary>
        /// Collects up to Count distinct keys starting at byte offset pos. Only neighbouring
        /// duplicates are skipped, so the result is distinct only if the file is sorted.
        /// </summary>
        public ArrayList ReadPrimaryIndex(ulong pos, int Count)
        {
            BinaryReader br = null;
            try
            {
                ArrayList alIndex;
                String lastKey, curKey;
                br = FileOperation.OpenToRead(this.IndexFileName);
                alIndex = new ArrayList();
                // If OpenToRead gives no reader, this line fails inside the try, and the method
                // returns null like any other failure.
                br.BaseStream.Position = (long)pos;

                #region Read all if Count = MAXCOUNT
                lastKey = "";
                while (br.BaseStream.Position < br.BaseStream.Length && alIndex.Count < Count)
                {
                    PrimaryEntryEntity pee = new PrimaryEntryEntity();
                    pee.ReadFile(br);
                    curKey = pee.Key.ToLower();
                    // Keys are compared in lowercase, but the first spelling seen is the one kept:
                    // with Abc then abc, only Abc is added.
                    if (curKey != lastKey)
                    {
                        alIndex.Add(pee.Key);
                        lastKey = pee.Key.ToLower();
                    }
                }
                br.Close();
                return alIndex;
                #endregion
            }
            catch { if (br != null) br.Close(); return null; }
        }
        public String[] ReadPrimaryIndex()
        {
            // Offset 0 and int.MaxValue read every distinct key in the file.
            return this.ReadPrimaryIndexToArray(0, int.MaxValue);
        }

        public String[] ReadPrimaryIndexToArray(ulong pos, int Count)
        {
            String[] result = null;
            ArrayList al = this.ReadPrimaryIndex(pos, Count);
            if (al != null)
            {
                result = this.ConvertListToStringArray(al);
            }
            return result;
        }

        protected String[] ConvertListToStringArray(ArrayList al)
        {
            String[] result = null;
            result = new String[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                result[i] = (String)al[i];
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Exchange sort with O(n²) comparisons that orders entries by key, ignoring case, and
        /// breaks ties by ascending FilePosition. Example: (b,10),(a,20),(B,5) becomes
        /// (a,20),(B,5),(b,10). The list is reordered in place.
        /// </summary>
        public static void InterchangeSortIndex(ref ArrayList _alPrimaryIndex)
        {
            CompareInfo ci = System.Globalization.CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions co = CompareOptions.OrdinalIgnoreCase;

            PrimaryEntryEntity a, b, tmp;
            for (int i = 0; i < _alPrimaryIndex.Count - 1; i++)
            {
                for (int j = i + 1; j < _alPrimaryIndex.Count; j++)
                {
                    a = (PrimaryEntryEntity)_alPrimaryIndex[i];
                    b = (PrimaryEntryEntity)_alPrimaryIndex[j];
                    int res = ci.Compare(a.Key, b.Key, co);
                    if (res > 0 || (res == 0 && a.FilePosition > b.FilePosition))
                    {
                        tmp = a;//hoant a, b --> ko can ghi vao file
                        _alPrimaryIndex[i] = b;
                        _alPrimaryIndex[j] = tmp;
                    }
                }
            }
        }
    }
}

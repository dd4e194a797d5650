/*
 * Keeps a three-level hash index over a primary index file of (key, byte offset, length) records,
 * and reads and writes terms in the dictionary data file that those records point to. Build or
 * ReadFiles fill the hash levels. Search walks down from level 0 to a byte range of the primary
 * file, reads the records in that range and binary-searches them for the key. Edits follow one
 * pattern: load primary records into an ArrayList, change the list, rewrite the primary file, then
 * refill level 2 and update levels 1 and 0 before saving all three hash files. InitialHashIndices
 * must run before any member that touches _aHashIndex. Key lookups use
 * CompareOptions.OrdinalIgnoreCase, so the primary file must be sorted under that same ordering.
 */
#region Khai báo các thư viện sử dụng
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using PharmacyTermDictionary.Boundaries;
#endregion

//-----------------------------------------------------------------
namespace PharmacyTermDictionary.Controllers
{
    /// <summary>
    /// Several virtual members here only return a fixed value (null, true, false or -1), and
    /// subclasses can override them. The hash levels, index file name and directory are per
    /// instance, while the header length and hash file names are shared statics.
    /// </summary>
    abstract class DictController
    {
        // Nhóm các biến quản lý file truy xuất từ điển
        #region File và đường dẫn của từ điển
        protected HashIndexEntity[] _aHashIndex = null;      // Mảng chỉ mục băm
        // Tên file của chỉ mục au
        protected string IndexFileName = null;
        // Đường dẫn của chỉ mục
        protected string IndexDirectory = null;
        public static string PrimaryIndex_FileName = "InnerIndex.idx";

        // Số byte cố định của 1 đoạn dữ liệu
        protected static ulong ConstDataLength;
        // Mảng chỉ mục
        public static string[] HashIndexFileNames = new string[] { "OuterIndex0.idx", "OuterIndex1.idx", "OuterIndex2.idx" };
        #endregion

        #region Khởi tạo
        #region Định nghĩa chỉ mục băm
        protected void InitialHashIndices()
        {
            // Exactly three slots are filled below, so HashIndexEntity.Levels must be 3 for every
            // slot to hold an object before the linking loops dereference it.
            _aHashIndex = new HashIndexEntity[HashIndexEntity.Levels];
            _aHashIndex[0] = new HashIndexLevel2Entity();
            _aHashIndex[1] = new HashIndexLevel1Entity();
            _aHashIndex[2] = new HashIndexLevel0Entity();
            
            int i;
            // Forward links. With 3 levels this sets 0→1 and 1→2; when the loop ends i equals
            // Levels-1, so the deepest level gets a null next link.
            for (i = 0; i < HashIndexEntity.Levels - 1; i++ )
                _aHashIndex[i].NextLevelHashIndex = _aHashIndex[i + 1];
            _aHashIndex[i].NextLevelHashIndex = null;

            // Back links in the other direction: 2→1 and 1→0. The loop ends with i at 0, so the
            // top level has no previous level.
            for (i = HashIndexEntity.Levels - 1; i > 0; i--)
                _aHashIndex[i].PreLevelIndex = _aHashIndex[i - 1];
            _aHashIndex[i].PreLevelIndex = null;
        }
        
        #endregion

        #region Xây dựng chỉ mục
        /// <summary>
        /// Returns every key in file order, duplicates included, or null when the primary file
        /// cannot be opened. As a side effect it fills level 2 with each key's byte offset and then
        /// derives the upper levels.
        /// </summary>
        public string[] Build()
        {
            string[] aWords = null;
            ArrayList alPrimaryIndex;


            BinaryReader br = FileOperation.OpenToRead(IndexDirectory + IndexFileName);
            
            if (br != null)
            {
                alPrimaryIndex = new ArrayList();
                try
                {
                    // Reading stops once 4 or fewer bytes remain, so those trailing bytes are
                    // never parsed. For example, a 100-byte file is read only while the position
                    // is below 96.
                    while (br.BaseStream.Position < br.BaseStream.Length - 4)
                    {
                        ulong pos;
                        PrimaryEntryEntity entry = new PrimaryEntryEntity();

                        // The offset is captured before ReadFile advances the stream, so level 2
                        // stores where the record starts, not where it ends.
                        pos = (ulong)br.BaseStream.Position;
                        // A record whose ReadFile returns false is neither listed nor indexed.
                        if ( entry.ReadFile(br) == true)
                        {
                            alPrimaryIndex.Add(entry.Key);
                            _aHashIndex[2].AddIfNotExist(entry.Key, pos, -1);
                        }
                    }

                    // Goes from level Levels-2 up to 0, so each upper level is updated only after
                    // the level below it is complete.
                    for (int i = HashIndexEntity.Levels - 2; i >= 0; i--)
                    { 
                        _aHashIndex[i].Update();
                    }

                    aWords = MyConvertAndSearchAlgLibrary.ConvertFromListToStringArray(alPrimaryIndex);
                }
                catch
                {
                    // Any failure, including one raised inside a hash level, is replaced by this
                    // generic exception and its original details are lost; the finally block still
                    // closes the reader.
                    throw new Exception("Không thể khởi tạo từ điển!");
                }
                finally
                {
                    br.Close();
                }
            }
            return aWords;
        }
        public virtual TermEntity BuildTerm(Control.ControlCollection Controls, int index, string term)
        {
            return null;
        }
        #endregion

        #region Defragment
        public virtual bool Defragment()
        {
            bool rtnValue = true;
            return rtnValue;
        }
        #endregion
        /// <summary>
        /// Reads four consecutive ContentItemUC controls starting at index: the translated key, two
        /// definitions and one reference. Returns null if a control is missing or is not a
        /// ContentItemUC.
        /// </summary>
        public TermEntity BuildTermFromControl(Control.ControlCollection Controls, int index, int isEn2Vn, string term)
        {
            TermEntity te;
            ContentItemUC contentItem;
            // Slots are addressed through Setting.ENGLISH_INDEX and Setting.VIETNAMESE_INDEX, so
            // the order of keys does not depend on the reading direction.
            string[] keys = new string[2];

            try
            {
                #region Term
                contentItem = (ContentItemUC)Controls[index];
                DefineEntity de1, de2;
                // In this direction de1 comes from index+1. In the other branch it comes from
                // index+2, so de1 and de2 keep fixed roles whichever language the screen shows
                // first.
                if (isEn2Vn == 0) //Theo chiều từ Anh -> Việt
                {
                    keys[Setting.ENGLISH_INDEX] = term;
                    keys[Setting.VIETNAMESE_INDEX] = contentItem.GetText();
                    contentItem = (ContentItemUC)Controls[index + 1];
                    de1 = new DefineEntity(contentItem);
                    contentItem = (ContentItemUC)Controls[index + 2];
                    de2 = new DefineEntity(contentItem);
                }
                else //Theo chiều từ Việt -> Anh
                {
                    keys[Setting.VIETNAMESE_INDEX] = term;
                    keys[Setting.ENGLISH_INDEX] = contentItem.GetText();
                    contentItem = (ContentItemUC)Controls[index + 1];
                    de2 = new DefineEntity(contentItem);
                    contentItem = (ContentItemUC)Controls[index + 2];
                    de1 = new DefineEntity(contentItem);
                }

                // Nguồn tham khảo
                contentItem = (ContentItemUC)Controls[index + 3];
                // Only one reference string is taken, from the control at index+3.
                string[] sReferences = new string[1];
                sReferences[0] = contentItem.GetText();

                te = new TermEntity(keys, de1, de2, sReferences);
                #endregion
            }
            catch
            {
                te = null;
            }

            return te;
        }
        #region  Xây lại toàn bộ chỉ mục
        /// <summary>
        /// Refills the deepest level from the given records and then updates each upper level in
        /// turn. Returns false on any exception, and in that case the levels may be left partly
        /// rebuilt.
        /// </summary>
        public bool Rebuild(ArrayList aPrimaryEntries)
        {
            bool rtnValue = true;

            try
            { 
                // Xây chỉ mục trên đủ 2 cấp hoàn chỉnh
                int i = HashIndexEntity.Levels - 1;
                _aHashIndex[i].Rebuild(aPrimaryEntries);
                // Xây chỉ mục trên cấp còn lại
                while (i > 0)
                {
                    i--;
                    _aHashIndex[i].Update();
                }
            }
            catch
            {
                rtnValue = false;
            }
            
            return rtnValue;
        }
        #endregion

        #endregion



        #region Tìm kiếm
        /// <summary>
        /// Level 0 returns one or two hash entries for the key. The first gives the start offset in
        /// the primary file, and the second, if present, gives the end offset; with only one, the
        /// range runs to the end of the file. Returns null when there is no hash hit, the file
        /// cannot be opened, the range holds no match, or anything throws.
        /// </summary>
        public PrimaryEntryEntity[] Search(string Key)
        { 
            PrimaryEntryEntity[] aPrimaryEntryEntity = null;
            BinaryReader br = null;

            try
            {
                EntryEntity[] aEntryEntity = _aHashIndex[0].Search(Key, 0, _aHashIndex[0].GetEntryCount());
                if (aEntryEntity != null)
                {
                    long end;
                    ArrayList alPrimaryIndex;

                    br = FileOperation.OpenToRead(IndexDirectory + IndexFileName);
                    if (br != null)
                    {
                        alPrimaryIndex = new ArrayList();

                        // Xác định vùng tìm kiếm index chính
                        br.BaseStream.Position = (long)aEntryEntity[0].FilePosition;
                        if (aEntryEntity.Length == 2)
                            end = (long)aEntryEntity[1].FilePosition;
                        else
                            end = br.BaseStream.Length;

                        // Đọc các chỉ mục chính ứng với key vào vùng tìm kiếm
                        PrimaryEntryEntity entry;
                        // Every record whose start lies before the end offset is read, without
                        // checking ReadFile's result.
                        while (br.BaseStream.Position < end)
                        {
                            entry = new PrimaryEntryEntity();
                            entry.ReadFile(br);
                            alPrimaryIndex.Add(entry);
                        }

                        // Tìm trong vùng tìm kiếm
                        int start = -1, end1 = -1;
                        if (alPrimaryIndex.Count > 0)
                        {
                            // On a hit, start and end hold the first and last indices of the run
                            // of equal keys, and that inclusive slice is returned.
                            if (BinarySearch(alPrimaryIndex, Key, ref start, ref end1))
                            { 
                                aPrimaryEntryEntity = ConvertList2EntryArray(alPrimaryIndex, start, end1);
                            }
                            else
                                aPrimaryEntryEntity = null;
                        }
                        // Đóng file
                        br.Close();
                    }
                }
            }
            catch
            {
                // On failure the reader is closed here, because the normal Close call inside the
                // try is skipped.
                if (br != null)
                    br.Close();
                return null;
            }

            return aPrimaryEntryEntity;
        }
        #endregion
        #region Sắp xếp lại các chỉ mục
        public virtual void InterchangeSortIndex(ref TermEntity[] a, ref PrimaryEntryEntity[] index)
        { 
        
        }
        #endregion

        #region Thuật toán xây dựng chỉ ms
        #region Tìm kiếm nhị phân
        /// <summary>
        /// The list must be sorted by key under the same comparison. On a hit, start and end are
        /// set to the first and last indices of the equal run, and the method returns true. On a
        /// miss, both are set to the insertion point and it returns false. For example, with [a, b,
        /// b, b, c] and "b", the first probe hits index 2, the scans widen the run to 1..3, and the
        /// method returns true.
        /// </summary>
        protected bool BinarySearch(ArrayList alPrimaryIndex, string key, ref int start, ref int end)
        {
            // With a null or empty list, start and end are left unchanged.
            if (alPrimaryIndex == null || alPrimaryIndex.Count == 0)
                return false;
            
            // With OrdinalIgnoreCase the vi-VN culture does not affect the order. Strings are
            // compared code unit by code unit after case folding.
            CompareInfo cmpInfo = CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions cmpOptions = CompareOptions.OrdinalIgnoreCase;

            int iLeft, iMid, KeyPos, iRight, iCompare;
            

            iLeft = 0;
            iRight = alPrimaryIndex.Count - 1;
            // The key is lowercased with the current culture before the comparison, which ignores
            // case anyway.
            key = key.ToLower();
            KeyPos = -1;

            do
            {
                iMid = (iLeft + iRight) / 2;
                PrimaryEntryEntity entry =(PrimaryEntryEntity)alPrimaryIndex[iMid];
                iCompare = cmpInfo.Compare(entry.Key, key, cmpOptions);
                if (iCompare == 0)
                {
                    KeyPos = iMid;
                    break;
                }
                if (iCompare > 0)
                    iRight = iMid - 1;
                else
                    iLeft = iMid + 1;
            } while (iLeft <= iRight);

            if (KeyPos != -1)
            {
                // Starts from the probe that matched. It first scans left to the first equal key,
                // then scans right from the same point to the last equal key.
                int i = iMid;

                // Tìm điểm đầu tiên có key là key
                while (i >= 0)
                {
                    PrimaryEntryEntity entry = (PrimaryEntryEntity)alPrimaryIndex[i];
                    if (cmpInfo.Compare(entry.Key, key, cmpOptions) == 0)
                    {
                        start = i;
                        i--;
                    }
                    else
                    {
                        break;
                    }
                }

                // Tìm điểm sau cùng của mỗi phân tử cùng key
                i = iMid;
                while (i < alPrimaryIndex.Count)
                {
                    PrimaryEntryEntity entry = (PrimaryEntryEntity)alPrimaryIndex[i];
                    if (cmpInfo.Compare(entry.Key, key, cmpOptions) == 0)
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
                // Miss example with [a, c, e] and "f": the probes see c then e, both smaller, so
                // iMid 2 becomes 3, which is past the end. With "d", the last probe sees e, which
                // is greater, so the result stays at 2.
                if (iCompare < 0)
                    iMid++;
                start = iMid;
                end = iMid;
                return false;
            }                
        }
        #endregion

        #region Thuật toán tìm vị trí cần chèn
        /*
         * Mô tả: Dùng thuật toán tìm kiếm nhị phân để tìm ra vị trí mới cần chèn trong danh sách đã sắp xếp
         * Dữ liệu đầu vào: 
         *      - alSorted: Một danh sách đã được sắp xếp theo key,
         * Dữ liệu đầu ra: 
         * Trả về vị trí cần chèn của danh sách đã được sắp xếp.
         */
        public int FindPosToInsert(ArrayList alSortedIndex, string key)
        {
            // Returns -1 for a null or empty list. Otherwise it returns the index just after the
            // last key equal to the given one, so a new duplicate lands after the existing ones,
            // or the sorted insertion point on a miss.
            if (alSortedIndex == null || alSortedIndex.Count == 0)
                return -1;

            int iLeft, iPos, iRight, iCompare;
            CompareInfo cmpInfo = CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions cmpOptions = CompareOptions.OrdinalIgnoreCase;

            iLeft = 0;
            iRight = alSortedIndex.Count - 1;
            key = key.ToLower();
            do
            {
                iPos = (iLeft + iRight) / 2;

                PrimaryEntryEntity entry = (PrimaryEntryEntity)alSortedIndex[iPos];
                iCompare = cmpInfo.Compare(entry.Key, key, cmpOptions);
                // Example with [a, b, b, c] and "b": the probe hits index 1, the scan moves to 2
                // (b) and then to 3 (c, not equal), and 3 is returned. If the run reaches the end
                // of the list, Count is returned.
                if (iCompare == 0)
                {
                    while(iCompare == 0 && iPos <= iRight)
                    {
                        iPos++;
                        if (iPos == alSortedIndex.Count)
                            break;
                        entry = (PrimaryEntryEntity)alSortedIndex[iPos];
                        iCompare = cmpInfo.Compare(entry.Key, key, cmpOptions);
                    }
                    return iPos;
                }
                if (iCompare > 0)
                    iRight = iPos - 1;
                else
                    iLeft = iPos + 1;
            } while (iLeft <= iRight);

            // On a miss where the last probe was smaller than the key, the insertion point is one
            // past it.
            if (iCompare < 0)
                if (iPos > -1)
                    iPos = iPos + 1;

            return iPos;
        }
        #endregion

        #region Xóa thông tin cũ
        /// <summary>
        /// Locates the key as FindPosToInsert does. If it is found, the whole run of equal keys
        /// within the final search window is removed, and the method returns the index where that
        /// run began. On a miss, nothing is removed and the insertion point is returned. Returns -1
        /// for a null or empty list.
        /// </summary>
        public int DeleteOldElements(ref ArrayList alSortedIndex, string key)
        {
            if (alSortedIndex == null || alSortedIndex.Count == 0)
                return -1;

            int iLeft, iPos, iRight, iCompare;
            CompareInfo cmpInfo = CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions cmpOptions = CompareOptions.OrdinalIgnoreCase;

            iLeft = 0;
            iRight = alSortedIndex.Count - 1;
            key = key.ToLower();

            PrimaryEntryEntity entry;
            do
            {
                iPos = (iLeft + iRight) / 2;

                entry = (PrimaryEntryEntity)alSortedIndex[iPos];
                iCompare = cmpInfo.Compare(entry.Key, key, cmpOptions);
                if (iCompare == 0)
                {
                    break;
                }
                if (iCompare > 0)
                    iRight = iPos - 1;
                else
                    iLeft = iPos + 1;
            } while (iLeft <= iRight);

            if (iCompare < 0)
                if (iPos > -1)
                    iPos = iPos + 1;

            if (iCompare == 0)
            {
                // Example with [a, b, b, c] and "b": the hit is at 1, the left scan stops at a,
                // and the right scan takes 2 and stops at c. RemoveRange(1, 2) leaves [a, c], and
                // the method returns 1.
                int start = iPos, end = iPos;
                iPos--;
                while (iPos >= iLeft)
                {
                    entry = (PrimaryEntryEntity)alSortedIndex[iPos];
                    iCompare  = cmpInfo.Compare(entry.Key, key, cmpOptions);
                    if (iCompare == 0)
                    {
                        start = iPos;
                        iPos--;
                    }
                    else
                    {
                        break;
                    }
                }
                iPos = end;
                iPos++;
                while (iPos <= iRight)
                {
                    entry = (PrimaryEntryEntity)alSortedIndex[iPos];
                    iCompare = cmpInfo.Compare(entry.Key, key, cmpOptions);
                    if (iCompare == 0)
                    {
                        end = iPos;
                        iPos++;
                    }
                    else
                    {
                        break;
                    }
                }
                alSortedIndex.RemoveRange(start, end - start + 1);
                iPos = start;
            }

            return iPos;
        }
        /// <summary>
        /// Only locates the position: it returns the index of an equal key, or the insertion point,
        /// and does not modify the list. Unlike the string overload, it does not lowercase the key
        /// first.
        /// </summary>
        public int DeleteOldElements(ref ArrayList alSortedIndex, PrimaryEntryEntity key)
        {
            if (alSortedIndex == null || alSortedIndex.Count == 0)
                return -1;

            int iLeft, iPos, iRight, iCompare;
            CompareInfo cmpInfo = CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions cmpOptions = CompareOptions.OrdinalIgnoreCase;

            iLeft = 0;
            iRight = alSortedIndex.Count - 1;

            do
            {
                iPos = (iLeft + iRight) / 2;

                PrimaryEntryEntity entry = (PrimaryEntryEntity)alSortedIndex[iPos];
                iCompare = cmpInfo.Compare(entry.Key, key.Key, cmpOptions);
                if (iCompare == 0)
                {
                    break;
                }
                if (iCompare > 0)
                    iRight = iPos - 1;
                else
                    iLeft = iPos + 1;
            } while (iLeft <= iRight);

            if (iCompare < 0)
                if (iPos > -1)
                    iPos = iPos + 1;

            return iPos;
        }
        protected virtual int RemoveElements(ref ArrayList PrimaryEntries, int start, int end, int pos, PrimaryEntryEntity entry)
        {
            return -1;
        }
        #endregion
        #endregion

        #region Xóa dữ liệu tại vị trí "filePos"

        /// <summary>
        /// Reloads the whole primary index and removes, for each given entry, the first record with
        /// the same FilePosition. It then rewrites the primary file from offset 0, which refills
        /// level 2 and updates levels 1 and 0, and saves the hash files. The result is aligned with
        /// the input, with null where no record matched.
        /// </summary>
        public virtual PrimaryEntryEntity[] RemoveByFilePos(PrimaryEntryEntity[] Entry)
        {
            PrimaryEntryEntity[] rtnEntry;

            // Đọc toàn bộ chỉ mục chính
            ArrayList alIndexContainer = ReadAllPrimaryIndex();

            // Tìm các phần tử có FilePos
            rtnEntry = RemoveElements(ref alIndexContainer, Entry);

            // Cập nhật lại chỉ mục chính
            WritePrimaryIndex_UpdateSparseIndex(ref alIndexContainer, 0L);

            // Cập nhật lại chỉ mục băm
            WriteFiles();

            return rtnEntry;
        }
        #endregion
        #region Xóa từ
        /// <summary>
        /// Records with IsSupporterDefination == 1 are skipped and reported as -1. Every other
        /// record is removed by FilePosition. Each reported index is the one the record had at the
        /// moment of its removal, after any earlier removals had shifted the list.
        /// </summary>
        public virtual int[] Remove(ref ArrayList PrimaryEntries, ArrayList Entries)
        {
            int[] rtn = new int[Entries.Count];

            for (int i = 0; i < Entries.Count; i++)
            {
                // Nếu đây là đối tượng thêm bổ sung
                if (((PrimaryEntryEntity)Entries[i]).IsSupporterDefination == 1)
                    rtn[i] = -1;
                else
                    rtn[i] = Remove(ref PrimaryEntries, ((PrimaryEntryEntity)Entries[i]).FilePosition);
            }

            return rtn;
        }
        /// <summary>
        /// Matches only by FilePosition, ignoring the key. Each result is the removed record, or
        /// null if none matched.
        /// </summary>
        public virtual PrimaryEntryEntity[] RemoveElements(ref ArrayList PrimaryEntries, PrimaryEntryEntity[] Entries)
        {
            PrimaryEntryEntity[] rtn = new PrimaryEntryEntity[Entries.Length];

            for (int i = 0; i < Entries.Length; i++)
                rtn[i] = RemoveElement(ref PrimaryEntries, Entries[i].FilePosition);

            return rtn;
        }
        /// <summary>
        /// Binary-searches the key's run, then removes the first record in that run with the same
        /// FilePosition. Returns its former index, or -1 if the key or the position is not found.
        /// The list must be sorted.
        /// </summary>
        public virtual int RemoveElement(ref ArrayList PrimaryEntries, PrimaryEntryEntity entry)
        {
            if (PrimaryEntries == null || PrimaryEntries.Count == 0)
                return -1;

            int start, end, rtn;

            start = end = -1;
            rtn = -1;
            if (BinarySearch(PrimaryEntries, entry.Key, ref start, ref end) == true)
            {
                for (int i = start; i <= end; i++)
                { 
                    PrimaryEntryEntity elementEntry = (PrimaryEntryEntity)PrimaryEntries[i];
                    if (entry.FilePosition == elementEntry.FilePosition)
                    {
                        rtn = i;
                        break;
                    }
                }
                if (rtn != -1)
                    PrimaryEntries.RemoveAt(rtn);
            }
            return rtn;
        }
        /// <summary>
        /// Linear scan, so the list need not be sorted. The loop condition rtn == -1 stops it at
        /// the first match, so at most one record is removed.
        /// </summary>
        public virtual PrimaryEntryEntity RemoveElement(ref ArrayList PrimaryEntries, ulong filePos)
        {
            PrimaryEntryEntity rtnPrimaryEntryEntity;

            int rtn = -1;           
            for (int i = 0; i < PrimaryEntries.Count && rtn == -1; i++)
            {
                PrimaryEntryEntity elementEntry = (PrimaryEntryEntity)PrimaryEntries[i];
                if (elementEntry.FilePosition == filePos)
                    rtn = i;
            }

            if (rtn != -1)
            {
                rtnPrimaryEntryEntity = (PrimaryEntryEntity)PrimaryEntries[rtn];
                PrimaryEntries.RemoveAt(rtn);
            }
            else
                rtnPrimaryEntryEntity = null;
            return rtnPrimaryEntryEntity;
        }
        /// <summary>
        /// Same scan as RemoveElement, but it returns the removed index, or -1, instead of the
        /// record.
        /// </summary>
        public int Remove(ref ArrayList PrimaryEntries, ulong FilePos)
        {
            int rtn = -1;
            
            for (int i = 0; i < PrimaryEntries.Count && rtn == -1; i ++)
            {
                PrimaryEntryEntity elementEntry = (PrimaryEntryEntity)PrimaryEntries[i];
                if (elementEntry.FilePosition == FilePos)
                    rtn = i;
            }

            if (rtn != -1)
                PrimaryEntries.RemoveAt(rtn);
            return rtn;
        }
        #endregion

        #region Tìm điểm cần chèn
        /// <summary>
        /// Always returns null and leaves isExist unchanged.
        /// </summary>
        protected TermEntity[] FindPosToInsert(string key, ref bool isExist)
        {
            TermEntity[] rtnTerms = null;

            return rtnTerms;
        }
        #endregion

        #region Tìm kiếm theo TERM
        /// <summary>
        /// apee is set from Search even when the dictionary file cannot be opened; in that case the
        /// returned term array is null. Otherwise each term i is read at apee[i].FilePosition for
        /// apee[i].Length bytes, so both arrays line up index for index.
        /// </summary>
        public TermEntity[] SearchTerm(string key, out PrimaryEntryEntity[] apee)
        { 
            TermEntity[] aTermEntity = null;

            // Tìm trên chỉ mục
            apee = Search(key);

            // Trả về danh sách chỉ số cưa các term
            if (apee != null)
            {
                // Mở đường dẫn
                BinaryReader reader = FileOperation.OpenToRead(Setting.DictFileName);
                if (reader != null)
                {
                    aTermEntity = new TermEntity[apee.Length];
                    for (int i = 0; i < aTermEntity.Length; i++)
                    {
                        aTermEntity[i] = new TermEntity();
                        aTermEntity[i].ReadFile(reader, apee[i].FilePosition, apee[i].Length);
                    }
                    reader.Close();
                }
            }

            return aTermEntity;
        }
        #endregion

        #region Chèn vào
        /// <summary>
        /// Starts at the deepest level with the primary offset and no child pointer. Each level's
        /// returned slot becomes the child pointer passed to the level above. The loop stops after
        /// level 0, or as soon as a level returns -1. Returns true only if the last Insert
        /// attempted succeeded, and false on any exception.
        /// </summary>
        public bool Insert(PrimaryEntryEntity entry, ulong FilePos)
        {
            int iLevelIndex = HashIndexEntity.Levels - 1;
            int rtn = -1;
            EntryEntity ee = new EntryEntity(entry.Key, -1, FilePos);
            try
            {
                do
                {
                    rtn = _aHashIndex[iLevelIndex].Insert(ee.Key, ee.StartPosInNextLevelIndex, ee.FilePosition);
                    if (rtn != -1)
                    { 
                        ee.StartPosInNextLevelIndex = rtn;
                        // Tăng các mảng con chứa trỏ
                        if (iLevelIndex < HashIndexEntity.Levels - 1)
                            _aHashIndex[iLevelIndex].IncreaseChildPos(rtn+1, 1);
                    }
                    iLevelIndex--;
                }while(iLevelIndex >= 0 && rtn != -1);
            }
            catch
            {
                return false;
            }
            if(rtn == -1)
                return false;
            else
                return true;
        }
        public virtual bool InsertNewIndex(ArrayList alNewPrimIndex)
        {
            bool rtn = false;
            return rtn;
        }
        #endregion

        #region Cập nhật chỉ mục
        /// <summary>
        /// Keeps a key only when it differs, ignoring case, from the previous kept key, so only
        /// adjacent duplicates collapse. For example, [Acid, acid, Base] gives [Acid, Base],
        /// keeping the first spelling. Returns null for a null list.
        /// </summary>
        public string[] GetWords(ArrayList primaryEntries)
        {
            string[] words = null;
            if (primaryEntries != null)
            {
                ArrayList alWords = new ArrayList();
                foreach (PrimaryEntryEntity entry in primaryEntries)
                {
                    if ((alWords.Count == 0) || (string.Compare((string)alWords[alWords.Count - 1], entry.Key, true) != 0))
                        alWords.Add(entry.Key);
                }
                words = MyConvertAndSearchAlgLibrary.ConvertFromListToStringArray(alWords);
            }

            return words;
        }
        /// <summary>
        /// Returns false without changes if the primary file cannot be read or the new list is null
        /// or empty. Otherwise it removes old records by FilePosition (records flagged as
        /// supporters stay) and lets InsertNewEntries add the new ones. Then it truncates and
        /// rewrites the primary file, refills the hash levels from the list and saves them. The
        /// result is true only when all three steps succeed.
        /// </summary>
        public virtual bool UpdateIndex(ArrayList alNewPrimIndex, ArrayList alOldPrimIndex)
       {
            bool rtn = false;
            // Đọc vào
            ArrayList allPrimaryIndex = ReadAllPrimaryIndex();
            if (allPrimaryIndex != null && alNewPrimIndex != null && alNewPrimIndex.Count > 0)
            {
                try
                {
                    int[] index = null;
                    // Nếu alOld khác null tức là update thì mới xóa
                    if (alOldPrimIndex != null && alOldPrimIndex.Count > 0)
                        index = Remove(ref allPrimaryIndex, alOldPrimIndex);

                    int stop = InsertNewEntries(alNewPrimIndex, allPrimaryIndex);
                    rtn = WritePrimaryIndex(ref allPrimaryIndex);
                    rtn &= Rebuild(allPrimaryIndex);
                    rtn &= WriteFiles();
                }
                catch
                {
                    rtn = false;
                }
            }


            return rtn;
        }

        public void SetSupportedIndexToTop(ref PrimaryEntryEntity[] apee)
        { 
            int iPos = 0;
            int i = 0;
            while (i < apee.Length)
            { 
                
                i++;
            }
        }

        /// <summary>
        /// Finds the key's level-0 hash entries and picks the one for oldPos through
        /// HashIndexEntity.Search. It then rewrites the primary record at that entry's offset with
        /// FilePosition changed to newPos. Returns false if there is no index, no hit or no file.
        /// </summary>
        public virtual bool UpdateIndex(string key, ulong oldPos, ulong newPos)
        {
            bool rtn = false;
            if (_aHashIndex != null)
            {
                EntryEntity[] aEntry = _aHashIndex[0].Search(key, 0, _aHashIndex[0].GetEntryCount());
                if (aEntry != null)
                {
                    EntryEntity entry = HashIndexEntity.Search(aEntry, oldPos);
                    if (entry != null)
                    {
                        FileStream fs = FileOperation.OpenFile(IndexDirectory + IndexFileName, (int)FileOperation.OpenStyle.Read_Write);
                        if (fs != null)
                        {
                            // The reader and writer share one FileStream. Because the read
                            // advanced it, the position is set again before writing, so the record
                            // is overwritten in place and must take the same number of bytes.
                            BinaryReader br = new BinaryReader(fs);
                            BinaryWriter bw = new BinaryWriter(fs);

                            if (bw != null && br != null)
                            {
                                PrimaryEntryEntity tempEntry = new PrimaryEntryEntity();
                                br.BaseStream.Position = (long)entry.FilePosition;
                                tempEntry.ReadFile(br);
                                tempEntry.FilePosition = newPos;
                                bw.BaseStream.Position = (long)entry.FilePosition;
                                tempEntry.WriteFile(bw);
                                rtn = true;
                            }
                            fs.Close();
                        }
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Chèn vào từng phần tử mới vào chỉ mục
        /// Trả về vị trí chèn
        /// </summary>
        protected virtual int InsertNewEntries(ArrayList alNewPrimIndex, ArrayList primayIndecies)
        {
            // The base version inserts nothing; UpdateIndex ignores the returned value.
            return -1;
        }
        #endregion

        #region Bảo phục từ điển
        /// <summary>
        /// The base version does nothing and reports success.
        /// </summary>
        public virtual bool Restore(ArrayList entries)
        {
            bool rtn = true;
            return rtn;
        }
        #endregion

        #region Đọc danh sách các cụm từ
        /// <summary>
        /// The base version returns null; the overloads below take an offset.
        /// </summary>
        public virtual string[] ReadPrimaryIndex()
        { 
            string[] aTerm = null;
            return aTerm;
        }
        #endregion

        #region Nhập dữ liệu từ bên ngoài
        /// <summary>
        /// The base version imports nothing and reports success.
        /// </summary>
        public virtual bool InsertPrimaryEntries(ArrayList PrimaryEntries)
        { 
            bool rtn = true;
            return rtn;
        }
        #endregion

        protected void Remove(ref ArrayList primaryIndex, PrimaryEntryEntity removeElement)
        { 
            // FindPosToInsert gives the index just after the last equal key, clamped to the last
            // valid index; -1 means the list is empty. Example with [a, b, b, c] and "b": the
            // start is 3 (c, kept), then 2 and 1 are removed, and the walk stops at a because a
            // match has been seen. If the key is absent, the walk reaches index 0 without removing
            // anything.
            int i = Math.Min(FindPosToInsert(primaryIndex, removeElement.Key), primaryIndex.Count - 1);
            bool flag = false;
            // Xóa các elements trên đó
            if (i != -1)
            {
                while (i >= 0)
                {
                    PrimaryEntryEntity entry = (PrimaryEntryEntity)primaryIndex[i];
                    // This comparison uses the current culture with ignoreCase, unlike the ordinal
                    // comparison FindPosToInsert used to find the start.
                    if (string.Compare(entry.Key, removeElement.Key, true) == 0)
                    {
                        primaryIndex.RemoveAt(i);
                        flag = true;
                    }                    
                    else
                    {
                        // Nếu như đủ điều kiện xóa rồi thì dừng lại
                        if (flag)
                            break;
                    }
                    i--;
                }
            }
        }
        #region Sửa
        /// <summary>
        /// The base version changes nothing and returns null for both the result and the out list.
        /// </summary>
        public virtual ArrayList Update(PrimaryEntryEntity[] oldPrimaryEntries, ArrayList term, out ArrayList RemovedPrimaryEntries)
        {
            RemovedPrimaryEntries = null;
            return null;
        }
        #endregion

        #region Xóa
        /// <summary>
        /// Search supplies the records that are returned; null means nothing is changed. The
        /// rewrite starts at the primary offset of level 2's StartIndexUpdating entry. Only records
        /// equal to termWord at the head of the range read from there are dropped, and the first
        /// other key stops the removal.
        /// </summary>
        public virtual PrimaryEntryEntity[] Remove(string termWord)
        { 
            PrimaryEntryEntity[] rtn = Search(termWord);
            if (rtn != null)
            {
                EntryEntity start = _aHashIndex[2].GetEntry(_aHashIndex[2].StartIndexUpdating);
                // Lấy toàn bộ chỉ mục chính
                ArrayList alPrimaryEntryEntity = ReadPrimaryIndex((long)start.FilePosition, long.MaxValue);
                while(alPrimaryEntryEntity.Count > 0)
                {
                    PrimaryEntryEntity entry = (PrimaryEntryEntity)alPrimaryEntryEntity[0];
                    if (string.Compare(entry.Key, termWord, true) == 0)
                        alPrimaryEntryEntity.RemoveAt(0);
                    else
                    {
                        break;
                    }
                }
                // Ghi tiếp lại phần còn lại vào file Inner
                WritePrimaryIndex_UpdateSparseIndex(ref alPrimaryEntryEntity, (long)start.FilePosition);

                // Ghi lại chỉ mục                
                WriteFiles();
            }            

            return rtn;
        }
        #endregion
        #region Cập nhật chỉ mục
        /// <summary>
        /// Does nothing and reports success.
        /// </summary>
        public bool Update(string termWord)
        {
            bool rtn = true;
            return rtn;
        }
        #endregion

        #region I/O from files
        #region Đoc toàn bộ chỉ mục
        /// <summary>
        /// Loads levels from the deepest to the top. Exceptions propagate, so the true result only
        /// means no exception occurred.
        /// </summary>
        public bool ReadFiles()
        {
            for (int i = _aHashIndex.Length - 1; i >= 0; i--)
            {
                _aHashIndex[i].ReadFile(IndexDirectory + HashIndexFileNames[i]);
            }
            return true;
        }
        #endregion
        #region Ghi lại chỉ mục
        /// <summary>
        /// Writes in the same order. A failure returns false, but files written before the failure
        /// stay written.
        /// </summary>
        public bool WriteFiles()
        {
            try
            {
                for (int i = _aHashIndex.Length - 1; i >= 0; i--)
                {
                    _aHashIndex[i].WriteFile(IndexDirectory + HashIndexFileNames[i]);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Ghi chỉ mục chính
        /// <summary>
        /// Truncates the primary file and writes the records in list order. The hash levels are not
        /// touched, so a Rebuild has to follow, as in UpdateIndex. If a write fails, the file may
        /// already be truncated.
        /// </summary>
        public bool WritePrimaryIndex(ref ArrayList alPrimaryIndex)
        {
            BinaryWriter bw = null;
            try
            {
                FileStream fs = FileOperation.OpenFile(IndexDirectory + IndexFileName, (int)FileOperation.OpenStyle.Truncated);
                bw = new BinaryWriter(fs);

                PrimaryEntryEntity entry;
                for (int i = 0; i < alPrimaryIndex.Count; i++)
                {
                    entry = (PrimaryEntryEntity)alPrimaryIndex[i];
                    entry.WriteFile(bw);
                }
                bw.Close();
            }
            catch
            {
                if (bw != null)
                    bw.Close();
                return false;
            }
            return true;
        }
        /// <summary>
        /// FilePos chooses the mode. long.MaxValue appends at the end and clears nothing. 0
        /// rewrites from the start and empties level 2. Any other value seeks there and clears
        /// level 2 from StartIndexUpdating. Each record's start offset is added to level 2 as it is
        /// written.
        /// </summary>
        public bool WritePrimaryIndex_UpdateSparseIndex(ref ArrayList alPrimaryIndex, long FilePos)
        {
            BinaryWriter bw = null;
            try
            {
                FileStream fs = FileOperation.OpenFile(IndexDirectory + IndexFileName, (int)FileOperation.OpenStyle.Read_Write);
                bw = new BinaryWriter(fs);

                if (bw != null)
                {
                    if (FilePos == long.MaxValue)
                        bw.Seek(0, SeekOrigin.End);
                    else
                    {
                        bw.Seek((int)FilePos, SeekOrigin.Begin);
                        if (FilePos == 0)
                            _aHashIndex[2].RemoveAllFrom(0);
                        else
                            _aHashIndex[2].RemoveAllFrom(_aHashIndex[2].StartIndexUpdating);
                    }

                    PrimaryEntryEntity entry;
                    long _temp;
                    int i;
                    for (i = 0; i < alPrimaryIndex.Count; i++)
                    {
                        entry = (PrimaryEntryEntity)alPrimaryIndex[i];
                        _temp = bw.BaseStream.Position;
                        entry.WriteFile(bw);
                        _aHashIndex[2].AddIfNotExist(entry.Key, (ulong)_temp, -1);
                    }
                    // Cuts the file at the end of the new data so old records beyond it disappear.
                    // For example, rewriting 500 bytes from offset 400 in a 1000-byte file leaves
                    // a 900-byte file.
                    bw.BaseStream.SetLength(bw.BaseStream.Position);
                    bw.Close();

                    // Upper levels are updated only after the file is closed and level 2 is
                    // complete, going from level 1 to level 0.
                    i = HashIndexEntity.Levels - 2;

                    for (; i >= 0; i--)
                    {
                        _aHashIndex[i].Update();
                    }
                }
            }
            catch
            {
                if (bw != null)
                    bw.Close();
                return false;
            }
            return true;
        }
        #endregion

        #region Ghi tiêu đề vào từ điển
        public void WriteHeader(BinaryWriter bw)
        {
            // Overwrites the first 8 bytes of the stream and leaves the position just after them.
            bw.Seek(0, SeekOrigin.Begin);
            bw.Write(DictController.ConstDataLength);
        }
        #endregion

        #region  Ghi TERM vào file
        // Trả về vị trí chỉ mục của từ.
        // Nếu trong phần tạo mới từ điển thì truyền tham số của isSupported = 0
        // Nếu là mở rộng thì truyền tham số = 1
        // Trên cùng 1 term thì chỉ dùng đến những chỉ mục dịch từ tiếng Anh->Vn là đủ
        // Nhưng để khi cần dùng đến vòng dịch ngược đỡ phải xây lại do cụm từ thay đổi ngữ nghĩa 
        // (vd: deaminization, delevaporation) nên ta sẽ ghi luôn 2 chỉ mục
        protected PrimaryEntryEntity[] WriteTermToFile(BinaryWriter bw, TermEntity term, byte isSupported)
        {
            PrimaryEntryEntity[] rtnEntity = new PrimaryEntryEntity[2];
            try
            {
                // term.WriteFile returns the start offset, or ulong.MaxValue on failure. The
                // length is the end position minus that start; for example, a term written from
                // 2048 to 2300 gets Length 252.
                ulong filePosition = term.WriteFile(bw);
                ulong filePos = (ulong)bw.BaseStream.Position - filePosition;

                // If the write failed, the array is returned holding two nulls. Both records share
                // the same offset and length and differ only in key; a slot whose key is null
                // keeps its default Key.
                if (filePosition != ulong.MaxValue)
                {
                    for (int j = 0; j < 2; j++)
                        rtnEntity[j] = new PrimaryEntryEntity();

                    for (int j = 0; j < rtnEntity.Length; j++)
                    {
                        string key = term.Keys[j];
                        if (key != null)
                        {
                            rtnEntity[j].Key = key;
                            rtnEntity[j].Length = filePos;
                            rtnEntity[j].FilePosition = filePosition;
                        }
                    }
                    rtnEntity[0].IsSupporterDefination = isSupported;
                    rtnEntity[1].IsSupporterDefination = isSupported;
                }

            }
            catch
            {
                rtnEntity = null;
            }
            return rtnEntity;
        }
        /// <summary>
        /// Opens the dictionary without truncating and writes UTF-16 text. Term i, for i below
        /// oldPrimaryIndex.Length, is written at the old record's offset and flagged 1; later terms
        /// are appended and flagged 0. Each term adds two primary records, so 3 terms give 6
        /// records. Any exception, including AddRange receiving null, makes the result null.
        /// </summary>
        public ArrayList AppendTermToDict(PrimaryEntryEntity[] oldPrimaryIndex, ArrayList TermEntites)
        {
            ArrayList alInnerIndex = new ArrayList();
            BinaryWriter bw = null;
            try
            {
                FileStream fs = new FileStream(Setting.DictFileName, FileMode.OpenOrCreate, FileAccess.Write);
                bw = new BinaryWriter(fs, Encoding.Unicode);
                if (bw != null)
                {
                    TermEntity tempEntry;
                    PrimaryEntryEntity[] temp;
                    for (int i = 0; i < TermEntites.Count; i++)
                    {
                        tempEntry = (TermEntity)TermEntites[i];
                        // Nếu như là từ mở rộng thì gán vị trí chèn bằng vị trí từ gốc
                        if (oldPrimaryIndex != null && i < oldPrimaryIndex.Length)
                        {
                            bw.BaseStream.Position = (long)oldPrimaryIndex[i].FilePosition;
                            temp = WriteTermToFile(bw, tempEntry, 1);
                        }
                        else
                        {
                            bw.BaseStream.Position = bw.BaseStream.Length;
                            temp = WriteTermToFile(bw, tempEntry, 0);
                        }
                        alInnerIndex.AddRange(temp);
                    }
                    bw.Close();
                }
            }
            catch
            {
                if (bw != null)
                    bw.Close();
                alInnerIndex = null;
            }
            return alInnerIndex;
        }
        #endregion

        #region Đọc chỉ mục chính

        /// <summary>
        /// Starts at byte offset pos and gathers up to Count distinct keys, collapsing consecutive
        /// keys that are equal after ToLower. Count limits the keys gathered, not the records read.
        /// Any failure, including a file that cannot be opened, returns null.
        /// </summary>
        public ArrayList ReadPrimaryIndex(ulong pos, int Count)
        {
            BinaryReader br = null;
            try
            {
                br = FileOperation.OpenToRead(IndexDirectory + IndexFileName);
                ArrayList aTerms = new ArrayList();
                br.BaseStream.Position = (long)pos;

                string temp = "";
                while (br.BaseStream.Position < br.BaseStream.Length && aTerms.Count < Count)
                {
                    PrimaryEntryEntity entry = new PrimaryEntryEntity();
                    entry.ReadFile(br);
                    string sCurrent = entry.Key.ToLower();
                    if (sCurrent != temp)
                    {
                        aTerms.Add(entry.Key);
                        temp = entry.Key.ToLower();
                    }
                }
                br.Close();
                return aTerms;
            }
            catch
            {
                if (br != null)
                    br.Close();
                return null;
            }
        }
        /// <summary>
        /// Takes records whose start lies before end, so the last one may run past end.
        /// long.MaxValue reads to the end of the file, as Remove does.
        /// </summary>
        public ArrayList ReadPrimaryIndex(long start, long end)
        {
            BinaryReader br = null;
            try
            {
                br = FileOperation.OpenToRead(IndexDirectory + IndexFileName);
                ArrayList aTerms = new ArrayList();
                br.BaseStream.Position = start;
                while (br.BaseStream.Position < end && br.BaseStream.Position < br.BaseStream.Length)
                {
                    PrimaryEntryEntity entry = new PrimaryEntryEntity();
                    entry.ReadFile(br);
                    aTerms.Add(entry);
                }
                br.Close();
                return aTerms;

            }
            catch
            {
                if (br != null)
                    br.Close();
                return null;
            }
        }
        /// <summary>
        /// Returns the keys from ReadPrimaryIndex(pos, Count) as an array, or null if reading
        /// failed.
        /// </summary>
        public string[] ReadPrimaryIndexToArray(ulong pos, int Count)
        {
            string[] aString = null;
            ArrayList aTerms = ReadPrimaryIndex(pos, Count);
            if (aTerms != null)
            {
                aString = ConvertListToStringArray(aTerms);
            }
            return aString;
        }
        /// <summary>
        /// Reads every record from offset 0 to the end of the file, or returns null on any failure.
        /// </summary>
        public ArrayList ReadAllPrimaryIndex()
        {
            BinaryReader br = null;
            try
            {
                br = FileOperation.OpenToRead(IndexDirectory + IndexFileName);
                ArrayList aTerms = new ArrayList();
                while (br.BaseStream.Position < br.BaseStream.Length)
                {
                    PrimaryEntryEntity entry = new PrimaryEntryEntity();
                    entry.ReadFile(br);
                    aTerms.Add(entry);
                }
                br.Close();
                return aTerms;
            }
            catch
            {
                if (br != null)
                    br.Close();
                return null;
            }
        }
        
        #endregion
        #endregion

        #region Chuyển đổi
        // Chuyển từ danh sách mảng sang kiểu mảng Strings
        protected string[] ConvertListToStringArray(ArrayList al)
        {
            // Each element must be a string, or the cast throws.
            string[] aString = new string[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                aString[i] = (string)al[i];
            }
            return aString;
        }
        protected PrimaryEntryEntity[] ConvertList2EntryArray(ArrayList index)
        {
            // Returns null for a null or empty list, rather than an empty array.
            PrimaryEntryEntity[] entry = null;
            if (index != null && index.Count > 0)
            {
                entry = new PrimaryEntryEntity[index.Count];
                for (int i = 0; i < entry.Length; i++)
                {
                    entry[i] = (PrimaryEntryEntity)index[i];
                }
            }
            return entry;
        }
        protected PrimaryEntryEntity[] ConvertList2EntryArray(ArrayList index, int start, int end)
        {
            PrimaryEntryEntity[] entry = null;
            if (index != null)
            {
                // Copies the inclusive range; for example, start 1 and end 3 give 3 elements.
                entry = new PrimaryEntryEntity[end - start + 1];
                for (int i = start; i <= end; i++)
                {
                    entry[i - start] = (PrimaryEntryEntity)index[i];
                }
            }
            return entry;
        }
        #endregion

        #region Convert sang string
        public override string ToString()
        {
            // Produces one labelled block per hash level, from level 0 to the deepest.
            string s = "Result:\r\n";
            for (int i = 0; i < _aHashIndex.Length; i++)
            {
                s += "Index level " + i.ToString() + " :\r\n";
                s += _aHashIndex[i].ToString() + "\r\n";
            }
            return s;
        }

        #endregion

        #region Hiển thị nội dung
        // Set nội dung vào HTMLEditor

        public string GetTermContent(TermEntity[] ate, byte isE2V)
        {
            // Each term's content gets a "***" prefix and a blank line after it; a null array
            // throws.
            string sHTML = "";
            for (int i = 0; i < ate.Length; i++)
                sHTML+= "***"+ate[i].GetContent(isE2V)+"\r\n\r\n";
            return sHTML;
        }
        public virtual string DisplayContent(TermEntity[] ate, PrimaryEntryEntity[] apee)
        {
            // The base version returns only the opening html and head markup with a UTF-8 meta
            // tag.
            string sHTML = "<html>" +
                            "<head>" +
                            "<title></title>" +
                            "<meta http-equiv='Content-Type' " +
                            "content='text/html; charset=utf-8'>";
            return sHTML;
        }

        //Đọc file css
        public static string SetCSS(string cssFile)
        {
            // The CSS text is wrapped in HTML comment markers inside the style element.
            string cssContent = "<style type='text/css'>\r\n" + "<!--";
            cssContent += FileOperation.ReadFile(cssFile);
            cssContent += "--> </style>";
            return cssContent;
        }

        public static string GetJavaScripts(string javaFile)
        {
            // The text actually comes from FileOperation.ReadFile, not from sr. Exceptions from
            // that read are swallowed, so the result can be an empty script element.
            string cssContent = "<script language='JavaScript'>";
            FileStream fs = FileOperation.Read(javaFile);
            StreamReader sr = new StreamReader(fs);
            if (sr != null)
            {
                try
                { 
                    cssContent += FileOperation.ReadFile(javaFile);
                }
                catch
                { 
                }
                sr.Close();
            }
            cssContent += "</script>";
            return cssContent;
        }
        #endregion

        #region So sánh
        public bool IsTheSame(TermEntity[] term1, TermEntity[] term2)
        {
            // Returns false for null, empty or differently sized arrays. Otherwise it returns true
            // only if every pair at the same index compares equal.
            bool flag = false;
            // Kiểm tra xem 2 từ có giống nhau hay ko
            if (term1 == null || term2 == null)
                return flag;
            if (term1.Length == 0 || term2.Length == 0)
                return flag;

            if (term1.Length != term2.Length)
                return flag;
            for (int counter = 0; counter < term1.Length; counter++)
            {
                flag = term1[counter].Compare(term2[counter]);
                if (flag == false)
                    break;
            }

            return flag;
        }
        public bool IsTheSame(ArrayList alTerm1, ArrayList alTerm2)
        {
            // Same rule as the array overload; elements of both lists must be TermEntity, or the
            // cast throws.
            bool flag = false;
            // Kiểm tra xem 2 từ có giống nhau hay ko
            if (alTerm1 == null || alTerm2 == null)
                return flag;
            if (alTerm1.Count == 0 || alTerm2.Count == 0)
                return flag;

            if (alTerm1.Count != alTerm2.Count)
                return flag;

            int pos = 0;
            foreach (TermEntity term in alTerm1)
            {
                flag = term.Compare((TermEntity)alTerm2[pos]);
                if (flag == false)
                    break;
                pos++;
            }

            return flag;
        }

        #endregion
    }


}

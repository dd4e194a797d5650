using System.Collections;
using System.Globalization;
using System.IO;

namespace PharmacyTermDictionary
{
    /// <summary>
    /// Chỉ mục băm nhiều cấp trên file chỉ mục chính.
    /// Cấp 0: mỗi khóa khác nhau của chỉ mục chính một mục, theo thứ tự trong file,
    /// với vị trí bản ghi đầu tiên của khóa. Các cấp trên là chỉ mục thưa của cấp dưới:
    /// cứ _iNumOfWords mục của cấp dưới thì lấy một mục.
    /// </summary>
    abstract class HashIndexEntity
    {
        public const int Levels = 3;

        protected int _iLevel;	//Cấp của chỉ mục (0: cấp sát chỉ mục chính)
        protected int _iNumOfWords;	//Số mục của cấp dưới mà một mục của cấp này đại diện
        protected int _iLongestKeyIndex;	//Vị trí của khóa dài nhất trong cấp
        /// <summary>
        /// Entries must stay in ascending order under Compare, because every search is a binary
        /// search over them.
        /// </summary>
        protected ArrayList _alEntries = new ArrayList();

        public HashIndexEntity NextLevelHashIndex;
        public HashIndexEntity PreLevelIndex;
        // Vị trí mục ở cấp 0 mà từ đó chỉ mục chính được ghi lại
        public int StartIndexUpdating;

        #region Truy xuất
        public int GetEntryCount()
        {
            return _alEntries.Count;
        }

        public EntryEntity GetEntry(int index)
        {
            return (EntryEntity)_alEntries[index];
        }

        protected static int Compare(string a, string b)
        {
            // OrdinalIgnoreCase makes keys that differ only in letter case equal, so they share
            // one entry.
            return CompareInfo.GetCompareInfo("vi-VN").Compare(a, b, CompareOptions.OrdinalIgnoreCase);
        }

        // Vị trí cuối cùng trong [start, end] có khóa không lớn hơn key, -1 nếu không có
        protected int FindLastNotGreater(string key, int start, int end)
        {
            int found = -1;
            while (start <= end)
            {
                int mid = (start + end) / 2;
                if (Compare(GetEntry(mid).Key, key) <= 0)
                {
                    found = mid;
                    start = mid + 1;
                }
                else
                    end = mid - 1;
            }
            return found;
        }

        // Vùng của cấp dưới mà mục thứ pos đại diện
        protected int ChildCount(int pos)
        {
            // The last entry's range runs to the end of the lower level. Starts 0, 5, 10 over 12
            // lower entries give ranges of 5, 5 and 2. NextLevelHashIndex must not be null here.
            int end = (pos + 1 < GetEntryCount()) ? GetEntry(pos + 1).StartPosInNextLevelIndex : NextLevelHashIndex.GetEntryCount();
            return end - GetEntry(pos).StartPosInNextLevelIndex;
        }
        #endregion

        #region Tìm kiếm
        /// <summary>
        /// Tìm key trong các mục [start, start + count) rồi xuống đến cấp 0.
        /// Trả về [mục của key] hoặc [mục của key, mục kế tiếp], null nếu không có key.
        /// </summary>
        public EntryEntity[] Search(string key, int start, int count)
        {
            // A count of 0 makes the range empty, so the result is null.
            int pos = FindLastNotGreater(key, start, start + count - 1);
            if (pos == -1)
                return null;
            EntryEntity entry = GetEntry(pos);
            if (NextLevelHashIndex != null)
                return NextLevelHashIndex.Search(key, entry.StartPosInNextLevelIndex, ChildCount(pos));
            if (Compare(entry.Key, key) != 0)
                return null;
            // This is set only on the level 0 object the search reaches, not on the upper levels.
            StartIndexUpdating = pos;
            // The next entry's FilePosition marks where this key's records end in the primary
            // file.
            if (pos + 1 < GetEntryCount())
                return new EntryEntity[] { entry, GetEntry(pos + 1) };
            return new EntryEntity[] { entry };
        }

        public static EntryEntity Search(EntryEntity[] entries, ulong pos)
        {
            foreach (EntryEntity entry in entries)
                if (entry.FilePosition == pos)
                    return entry;
            return null;
        }

        /// <summary>
        /// Vị trí trong chỉ mục chính từ đó phải đọc và ghi lại khi chèn key:
        /// mục của key, nếu không có thì mục của khóa lớn nhất đứng trước key, nếu không có nữa thì mục đầu tiên.
        /// long.MaxValue khi chỉ mục rỗng.
        /// </summary>
        public long FindPosToInsert(string key, out bool exactly)
        {
            return FindPosToInsert(key, 0, GetEntryCount(), out exactly);
        }

        protected long FindPosToInsert(string key, int start, int count, out bool exactly)
        {
            exactly = false;
            if (count <= 0)
                return long.MaxValue;
            int pos = FindLastNotGreater(key, start, start + count - 1);
            // A key smaller than every key in the range falls back to the first entry of the
            // range.
            if (pos == -1)
                pos = start;
            EntryEntity entry = GetEntry(pos);
            if (NextLevelHashIndex != null)
                return NextLevelHashIndex.FindPosToInsert(key, entry.StartPosInNextLevelIndex, ChildCount(pos), out exactly);
            exactly = Compare(entry.Key, key) == 0;
            StartIndexUpdating = pos;
            return (long)entry.FilePosition;
        }
        #endregion

        #region Cập nhật
        /// <summary>
        /// Only the last entry is checked for duplicates, so keys must arrive in sorted order for
        /// this to remove them.
        /// </summary>
        public void AddIfNotExist(string key, ulong filePos, int startPosInNextLevelIndex)
        {
            int count = GetEntryCount();
            if (count > 0 && Compare(GetEntry(count - 1).Key, key) == 0)
                return;
            _alEntries.Add(new EntryEntity(key, startPosInNextLevelIndex, filePos));
            // On the first add, _iLongestKeyIndex already points at the new entry, so this test is
            // false.
            if (key.Length > GetEntry(_iLongestKeyIndex).Key.Length)
                _iLongestKeyIndex = count;
        }

        public void RemoveAllFrom(int index)
        {
            if (index < GetEntryCount())
                _alEntries.RemoveRange(index, GetEntryCount() - index);
            // Keeps _iLongestKeyIndex inside the shortened list.
            if (_iLongestKeyIndex >= GetEntryCount())
                _iLongestKeyIndex = 0;
        }

        /// <summary>
        /// Returns -1 if the key already exists, otherwise the new entry's position. Upper levels
        /// still have to be shifted with IncreaseChildPos.
        /// </summary>
        public int Insert(string key, int startPosInNextLevelIndex, ulong filePos)
        {
            int pos = FindLastNotGreater(key, 0, GetEntryCount() - 1);
            if (pos != -1 && Compare(GetEntry(pos).Key, key) == 0)
                return -1;
            _alEntries.Insert(pos + 1, new EntryEntity(key, startPosInNextLevelIndex, filePos));
            // An insert at or before the longest key pushes it one place to the right. The count
            // check skips this when the list was empty.
            if (GetEntryCount() > 1 && pos + 1 <= _iLongestKeyIndex)
                _iLongestKeyIndex++;
            if (key.Length > GetEntry(_iLongestKeyIndex).Key.Length)
                _iLongestKeyIndex = pos + 1;
            return pos + 1;
        }

        public void IncreaseChildPos(int from, int increase)
        {
            for (int i = from; i < GetEntryCount(); i++)
                GetEntry(i).StartPosInNextLevelIndex += increase;
        }

        // Dựng lại cấp này từ cấp dưới
        public virtual bool Update()
        {
            // Needs a lower level. With _iNumOfWords = 4 and 10 lower entries, this level takes
            // the keys at 0, 4 and 8.
            _alEntries.Clear();
            _iLongestKeyIndex = 0;
            for (int i = 0; i < NextLevelHashIndex.GetEntryCount(); i += _iNumOfWords)
                AddIfNotExist(NextLevelHashIndex.GetEntry(i).Key, NextLevelHashIndex.GetEntry(i).FilePosition, i);
            return true;
        }

        // Dựng lại cấp 0 từ danh sách chỉ mục chính được ghi từ vị trí 0
        public void Rebuild(ArrayList primaryEntries)
        {
            RemoveAllFrom(0);
            // Each record is written to a memory stream only to measure its byte offset. The
            // offsets match a primary file written from position 0 in the same order.
            BinaryWriter bw = new BinaryWriter(new MemoryStream());
            foreach (PrimaryEntryEntity entry in primaryEntries)
            {
                // AddIfNotExist keeps only the first record of each key, so each entry holds the
                // offset of that key's first record.
                AddIfNotExist(entry.Key, (ulong)bw.BaseStream.Position, -1);
                entry.WriteFile(bw);
            }
            bw.Close();
        }
        #endregion

        #region I/O
        public bool ReadFile(string path)
        {
            _alEntries.Clear();
            _iLongestKeyIndex = 0;
            BinaryReader br = FileOperation.OpenToRead(path);
            if (br == null)
                return false;
            try
            {
                // File layout: an Int32 count, then for each entry a length-prefixed string, an
                // Int32 and a UInt64.
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string key = br.ReadString();
                    int startPos = br.ReadInt32();
                    _alEntries.Add(new EntryEntity(key, startPos, br.ReadUInt64()));
                    if (key.Length > GetEntry(_iLongestKeyIndex).Key.Length)
                        _iLongestKeyIndex = i;
                }
            }
            catch (EndOfStreamException)
            {
                // If the file ends early, entries already read stay loaded and the call returns
                // false.
                return false;
            }
            finally
            {
                br.Close();
            }
            return true;
        }

        public bool WriteFile(string path)
        {
            BinaryWriter bw = FileOperation.OpenToWrite(path);
            if (bw == null)
                return false;
            // The layout must match what ReadFile expects.
            bw.Write(GetEntryCount());
            foreach (EntryEntity entry in _alEntries)
            {
                bw.Write(entry.Key);
                bw.Write(entry.StartPosInNextLevelIndex);
                bw.Write(entry.FilePosition);
            }
            bw.Close();
            return true;
        }
        #endregion

        public override string ToString()
        {
            // Keys are padded to the longest key's length so the columns line up.
            int width = (GetEntryCount() > 0) ? GetEntry(_iLongestKeyIndex).Key.Length : 0;
            string s = "";
            foreach (EntryEntity entry in _alEntries)
                s += entry.Key.PadRight(width) + "\t" + entry.StartPosInNextLevelIndex + "\t" + entry.FilePosition + "\r\n";
            return s;
        }
    }
}

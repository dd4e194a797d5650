namespace PharmacyTermDictionary
{
    /// <summary>
    /// Một mục của chỉ mục băm: khóa, vị trí mục tương ứng ở cấp dưới
    /// và vị trí bản ghi đầu tiên của khóa trong file chỉ mục chính
    /// </summary>
    class EntryEntity
    {
        public string Key;
        /// <summary>
        /// Index of the first entry in the next lower level that this entry covers. Level 0 entries
        /// store -1 here.
        /// </summary>
        public int StartPosInNextLevelIndex;
        public ulong FilePosition;

        public EntryEntity(string key, int startPosInNextLevelIndex, ulong filePosition)
        {
            Key = key;
            StartPosInNextLevelIndex = startPosInNextLevelIndex;
            FilePosition = filePosition;
        }
    }
}

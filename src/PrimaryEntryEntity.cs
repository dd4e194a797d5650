using System;
using System.IO;

namespace PharmacyTermDictionary
{
    /// <summary>
    /// Một bản ghi của chỉ mục chính: khóa và vị trí, độ dài của mục từ trong file từ điển.
    /// Các bản ghi nằm liền nhau trong file chỉ mục chính.
    /// </summary>
    class PrimaryEntryEntity
    {
        public string Key;
        public byte IsSupporterDefination;	//1: mục từ gốc của bảng thuật ngữ, 0: do người dùng thêm
        public ulong FilePosition;
        public ulong Length;

        public PrimaryEntryEntity()
        {
        }

        public PrimaryEntryEntity(string key, byte isSupported, ulong filePos, ulong length)
        {
            Key = key;
            IsSupporterDefination = isSupported;
            FilePosition = filePos;
            Length = length;
        }

        public bool ReadFile(BinaryReader br)
        {
            try
            {
                // Fields are read in the same order WriteFile writes them. The key is a
                // length-prefixed string, so each record is variable length.
                Key = br.ReadString();
                IsSupporterDefination = br.ReadByte();
                FilePosition = br.ReadUInt64();
                Length = br.ReadUInt64();
            }
            catch (EndOfStreamException)
            {
                // A record cut off midway returns false but leaves the fields read so far updated.
                return false;
            }
            return true;
        }

        public void WriteFile(BinaryWriter bw)
        {
            bw.Write(Key);
            bw.Write(IsSupporterDefination);
            bw.Write(FilePosition);
            bw.Write(Length);
        }

        public bool isTheSame(PrimaryEntryEntity entry)
        {
            // IsSupporterDefination is ignored; keys match ignoring case.
            return string.Compare(Key, entry.Key, true) == 0 && FilePosition == entry.FilePosition && Length == entry.Length;
        }

        public override string ToString()
        {
            return Key + "\t" + IsSupporterDefination + "\t" + FilePosition + "\t" + Length;
        }
    }
}

/*
 * Turns glossary text into TermEntity objects, writes them to a binary dictionary file, and
 * builds, sorts, searches and saves a list of PrimaryEntryEntity index entries. Raw text is split
 * into chunks, grouped into terms at each chunk holding both brackets, and matched against the
 * references loaded by ReadReference, so ReadReference must run before ConvertDataToProStructure.
 * WriteDict or AppendTermToEndFile then writes each term and stores two index entries per term in
 * _alPrimaryIndex. The sort, search, dedupe and WriteIndex methods all work on that shared list.
 * Terms can also be rebuilt from ContentItemUC controls on a form.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PharmacyTermDictionary.Boundaries;

namespace PharmacyTermDictionary.Controllers
{
    class TermController
    {
        /// <summary>
        /// Two carriage returns separate term chunks in the glossary text. SEPERTE_REF (CRLF)
        /// separates the lines of reference and word files.
        /// </summary>
        public const string SEPERATE_TERM = "\r\r";
        public const string SEPERTE_REF = "\r\n";
        /// <summary>
        /// A chunk that contains both of these brackets is treated as the first chunk of a new term
        /// (see IsAHeadeWord).
        /// </summary>
        public const string REFERENCE_START_STR = "[";
        public const string REFERENCE_END_STR = "]";
        public const string OPTION_START_STR = "(";
        public const string OPTION_END_STR = ")";
        public const string SYNONYM_STR = "//";
        /// <summary>
        /// Filled by ConvertDataToProStructure or GetTermsFromControls and read by WriteDict and
        /// AppendTermToEndFile.
        /// </summary>
        private ArrayList _alTerms;
        /// <summary>
        /// Loaded by ReadReference and looked up by 1-based number in SetRefString.
        /// </summary>
        private ArrayList _alReferences;
        //Quản lý chỉ mục chính
        private ArrayList _alPrimaryIndex;

        /// <summary>
        /// Stores the caller's list itself, so sorting or deduplicating here changes the caller's
        /// ArrayList too.
        /// </summary>
        public TermController(ArrayList primaryEntries)
        {
            _alPrimaryIndex = primaryEntries;
        }
        public TermController()
        {
        }
        //Đọc tập tin
        public bool ConvertDataFromFile(string FileName)
        {
            string strData = FileOperation.ReadFile(FileName);
            // When the read returns an empty string, conversion is skipped and false is returned.
            if (strData == "") return false;
            else return ConvertDataToProStructure(strData);
        }
        //Chuyển dữ liệu từ dạng chuỗi thành đối tượng
        public bool ConvertDataToProStructure(string Data)
        {
            string[] arrTerms;
            ArrayList al;
            int iCount;
            TermEntity te;
            // RemoveEmptyEntries drops empty pieces, so repeated separators do not create blank
            // chunks.
            arrTerms = Data.Split(new string[] { SEPERATE_TERM }, StringSplitOptions.RemoveEmptyEntries);
            if (arrTerms == null) return false;
            else
            {
                _alTerms = new ArrayList();
                iCount = 0;
                do
                {
                    // Chunks before the first heading are skipped one at a time. At a heading,
                    // GetTermData takes it plus the following non-heading chunks, and iCount jumps
                    // past all of them. Example: chunks [H1, a, b, H2, c] give groups {H1,a,b} and
                    // {H2,c}, with iCount going 0, 3, 5.
                    if (arrTerms[iCount].Contains(REFERENCE_START_STR) && arrTerms[iCount].Contains(REFERENCE_END_STR))
                    {
                        al = GetTermData(arrTerms, iCount);
                        // A group rejected by TermEntity.Test is dropped, but iCount still moves
                        // past its chunks.
                        if (TermEntity.Test(al))
                        {
                            te = new TermEntity(al);
                            // Fills the term's reference texts from _alReferences. The return
                            // value is ignored, so a term keeps going even if lookup failed.
                            SetRefString(ref te);
                            _alTerms.Add(te);
                        }
                        iCount += al.Count;
                    }
                    else iCount++;

                } while (iCount < arrTerms.Length);
                // Returns true even when no group passed TermEntity.Test.
                return true;
            }
        }
        /// <summary>
        /// Always takes Data[Index] itself, then keeps adding chunks until the array ends or the
        /// next heading chunk is reached.
        /// </summary>
        public ArrayList GetTermData(string[] Data, int Index)
        {
            ArrayList al = new ArrayList();
            int iCount = Index;
            bool hasNextTerm;
            do
            {
                al.Add(Data[iCount]);
                iCount++;
                hasNextTerm = iCount < Data.Length && !IsAHeadeWord(Data, iCount);
            } while (hasNextTerm);
            return al;
        }
        public bool IsAHeadeWord(string[] Data, int Index)
        {
            // Only checks that both bracket characters appear somewhere in the chunk, not their
            // order or position.
            return Data[Index].Contains(REFERENCE_START_STR) && Data[Index].Contains(REFERENCE_END_STR);
        }
        //Đọc tập tin tham khảo
        public bool ReadReference(string ReferenceFile)
        {
            bool result = false;
            string strData = FileOperation.ReadFile(ReferenceFile);
            if (strData != string.Empty)
            {
                string[] arrRef;
                // Each non-empty CRLF line becomes one ReferenceEntity. Its constructor throws on
                // a line it cannot parse, and that exception is not caught here.
                arrRef = strData.Split(new string[] { SEPERTE_REF }, StringSplitOptions.RemoveEmptyEntries);
                _alReferences = new ArrayList();
                for (int i = 0; i < arrRef.Length; i++)
                {
                    _alReferences.Add(new ReferenceEntity(arrRef[i]));
                }
                // The previous reference list is replaced, not merged.
                result = true;
            }
            return result;
        }
        
        #region BUILD INDEXES
        //Xác định các tham khảo nào xuất hiện trong mục từ thông qua số thứ tự
        //gán chúng vào biến chuỗi References của lớp TermEntity
        protected bool SetRefString(ref TermEntity term)
        {
            bool rs = false;
            // The indices are 1-based: reference number 3 reads _alReferences[2].
            int[] index = term.ReferenceIndices;
            if (index != null)
            {
                try
                {
                    string[] refs = new string[index.Length];
                    for (int i = 0; i < index.Length; i++)
                    {
                        refs[i] = ((ReferenceEntity)this._alReferences[index[i] - 1]).Reference;
                    }
                    term.References = refs;
                    rs = true;
                }
                catch
                {
                    // An out-of-range number or a reference list never loaded lands here, and
                    // term.References is left unchanged.
                    rs = false;
                }
            }
            return rs;
        }
        public ArrayList GetPrimaryIndex()
        {
            return _alPrimaryIndex;
        }
        //Ghi một mục từ với dạng nhị phân vào tập tin từ điển
        //Trả về chỉ mục chính cho mục từ đó
        public PrimaryEntryEntity[] WriteTermToFile(BinaryWriter bw, TermEntity term)
        {
            // Each term yields two index entries, one per slot of term.Keys. Both share the term's
            // file position and byte length.
            PrimaryEntryEntity[] rs = new PrimaryEntryEntity[2];
            try
            {
                // The value from term.WriteFile is the start offset. The byte length is the stream
                // position after the write minus that offset. The check below treats
                // ulong.MaxValue as a failed write, in which case both slots stay null.
                ulong filepos = term.WriteFile(bw);
                ulong length = (ulong)bw.BaseStream.Position - filepos;
                if (filepos != ulong.MaxValue)
                {
                    for (int i = 0; i < 2; i++)
                        rs[i] = new PrimaryEntryEntity();
                    for (int i = 0; i < rs.Length; i++)
                    {
                        string keys = term.Keys[i];
                        // A null key leaves that entry with its default fields, but the entry is
                        // still returned.
                        if (keys != null)
                        {
                            rs[i].Key = keys;
                            rs[i].Length = length;
                            rs[i].FilePosition = filepos;
                        }
                    }
                    // Entry 0 gets flag 1 and entry 1 gets flag 0. The built list therefore
                    // alternates flags in pairs, which WriteIndex(file, type) relies on to pick
                    // one side by stepping by two.
                    rs[0].IsSupporterDefination = 1;
                    rs[1].IsSupporterDefination = 0;
                }
            }
            catch
            {
                rs = null;
            }
            return rs;
        }
        //Thêm ds các mục từ vào cuối tập tin
        public bool AppendTermToEndFile(string DictFileName)
        {
            // The index is rebuilt from scratch. It holds only the entries for the terms written
            // in this call, with offsets in the appended file.
            _alPrimaryIndex = new ArrayList();
            PrimaryEntryEntity[] rs;
            BinaryWriter bw = null;
            try
            {
                FileStream fs = FileOperation.OpenFile(DictFileName, (int)OpenFileIndex.AddToEnd);
                // The Unicode encoding sets how the BinaryWriter writes strings inside term
                // records.
                bw = new BinaryWriter(fs, Encoding.Unicode);
                TermEntity term;
                for (int i = 0; i < _alTerms.Count; i++)
                {
                    term = (TermEntity)this._alTerms[i];
                    rs = WriteTermToFile(bw, term);
                    //ds chỉ mục
                    _alPrimaryIndex.AddRange(rs);
                }
                bw.Close();
            }
            catch
            {
                if (bw != null)
                    bw.Close();
                // On any exception the writer is closed and false is returned. Index entries added
                // before the failure stay in _alPrimaryIndex.
                return false;
            }
            return true;
        }
        #endregion
        public bool WriteWord(string fileName)
        {
            bool result = true;
            StreamWriter sw = null;
            try
            {
                FileStream fs = FileOperation.OpenFile(fileName, (int)OpenFileIndex.Create);
                sw = new StreamWriter(fs, Encoding.Unicode);
                // Distinct keys from the current index, in index order, are sorted by the library
                // routine and then written one per line.
                string[] words = GetIndexWords();
                MyConvertAndSearchAlgLibrary.InterchangeSortIndex(ref words);
                for (int i = 0; i < words.Length; i++)
                {
                    sw.WriteLine(words[i]);
                }
                sw.Close();
            }
            catch
            {
                if (sw != null)
                    sw.Close();
                // Any failure, including an unopened file or a null _alPrimaryIndex, closes the
                // writer if it exists and returns false.
                result = false;
            }
            return result;
        }
        //Ghi bộ bộ mục từ ra tập tin
        public bool WriteDict(string DictFileName)
        {
            bool result = true;
            BinaryWriter bw = null;
            try
            {
                FileStream fs = FileOperation.OpenFile(DictFileName, (int)OpenFileIndex.Create);
                bw = new BinaryWriter(fs, Encoding.Unicode);
                PrimaryEntryEntity[] rs;
                // Uses the same per-term loop as AppendTermToEndFile, but opens the file with the
                // Create index and again replaces _alPrimaryIndex.
                int count = _alTerms.Count;
                _alPrimaryIndex = new ArrayList();
                TermEntity term;
                for (int i = 0; i < count; i++)
                {
                    term = (TermEntity)this._alTerms[i];
                    rs = WriteTermToFile(bw, term);
                    _alPrimaryIndex.AddRange(rs);
                }
                bw.Close();
            }
            catch
            {
                if (bw != null)
                    bw.Close();
                result = false;
            }
            return result;
        }
        //Ghi tập chỉ mục chính
        public bool WriteIndex(string IndexFile)
        {
            bool result = true;
            // result is never set to false. If the file cannot be opened nothing is written. Write
            // exceptions are not caught here and reach the caller after the finally block closes
            // the writer.
            BinaryWriter bw = FileOperation.OpenToWrite(IndexFile);
            if (bw != null)
            {
                try
                {
                    if (_alPrimaryIndex != null)
                    {
                        PrimaryEntryEntity pee;
                        for (int i = 0; i < _alPrimaryIndex.Count; i++)
                        {
                            pee = (PrimaryEntryEntity)_alPrimaryIndex[i];
                            pee.WriteFile(bw);
                        }
                    }
                }
                finally
                {
                    bw.Close();
                }
            }
            return result;
        }
        //Ghi tập chỉ mục chính
        public bool WriteIndex(string IndexFile, int type)
        {
            bool result = true;
            BinaryWriter bw = FileOperation.OpenToWrite(IndexFile);
            if (bw != null)
            {
                try
                {
                    if (_alPrimaryIndex != null)
                    {
                        PrimaryEntryEntity pee;
                        int start;
                        // type 0 selects even positions, the flag-1 entries from WriteTermToFile.
                        // Any other value selects odd positions. This holds only while the list is
                        // still in the pairwise order in which it was built.
                        if (type == 0)
                            start = 0;
                        else
                            start = 1;
                        int count = 0;
                        string _key = "";
                        for (int i = start; i < _alPrimaryIndex.Count; i = i + 2)
                        {
                            pee = (PrimaryEntryEntity)_alPrimaryIndex[i];
                            pee.WriteFile(bw);
                            // count counts changes of key between consecutive written entries, so
                            // a run of equal keys counts once. Example: keys a, a, b, a give count
                            // 3.
                            if (count == 0 || (count > 0 && _key != pee.Key))
                            {
                                _key = pee.Key;
                                count++;
                            }
                        }
                        // The distinct-key count is written as a trailing Int32 after all the
                        // entries.
                        bw.Write(count);
                    }
                }
                finally
                {
                    bw.Close();
                }
            }
            return result;
        }
        //Đọc tập chỉ mục chính
        public bool ReadIndex(string IndexFile)
        {
            bool result = true;
            BinaryReader br = FileOperation.OpenToRead(IndexFile);
            if (br != null)
            {
                _alPrimaryIndex = new ArrayList();
                //Bỏ qua đoạn dính kèm ở cuối tập tin
                while (br.BaseStream.Position < br.BaseStream.Length)
                {
                    PrimaryEntryEntity pee = new PrimaryEntryEntity();
                    // An entry whose ReadFile returns false is not added.
                    if (pee.ReadFile(br))
                        _alPrimaryIndex.Add(pee);
                }
                br.Close();
            }

            return result;
        }
        //Đọc ds các term
        public string[] ReadWords(string filename)
        {
            string[] terms;
            string data = FileOperation.ReadFile(filename);
            // Word files are CRLF-separated lines, and empty lines are dropped.
            terms = data.Split(new string[] { SEPERTE_REF }, StringSplitOptions.RemoveEmptyEntries);
            return terms;
        }
        public string PrintOutIndex()
        {
            string rs = "";
            // Each entry's ToString is followed by CRLF, and the whole string is rebuilt by
            // concatenation on every pass.
            for (int i = 0; i < _alPrimaryIndex.Count; i++)
            {
                rs += ((PrimaryEntryEntity)_alPrimaryIndex[i]).ToString();
                rs += SEPERTE_REF;
            }
            return rs;
        }
        public void InterchangeSortIndex()
        {
            // Keys are compared with the vi-VN CompareInfo and OrdinalIgnoreCase. Equal keys are
            // ordered by FilePosition, so entries for the same word end up in file order.
            CompareInfo cmpinfo = CompareInfo.GetCompareInfo("vi-VN");
            CompareOptions cmpopt = CompareOptions.OrdinalIgnoreCase;
            PrimaryEntryEntity pee1, pee2, tg;
            //Sap lai ds
            for (int i = 0; i < _alPrimaryIndex.Count - 1; i++)
            {
                // Swaps position i with every later entry that sorts before it, so after each
                // outer pass position i holds the smallest remaining entry. Cost is O(n²)
                // comparisons.
                for (int j = i + 1; j < _alPrimaryIndex.Count; j++)
                {
                    pee1 = (PrimaryEntryEntity)_alPrimaryIndex[i];
                    pee2 = (PrimaryEntryEntity)_alPrimaryIndex[j];

                    int iCmp = cmpinfo.Compare(pee1.Key, pee2.Key, cmpopt);
                    if (iCmp > 0 || (iCmp == 0 && pee1.FilePosition > pee2.FilePosition))
                    {
                        tg = pee1;
                        _alPrimaryIndex[i] = pee2;
                        _alPrimaryIndex[j] = tg;
                    }
                }
            }
        }
        //Chọn trực tiếp O(n2)
        public void SelectionSort()
        {
            // Sets the thread culture to vi-VN, which the ToLower and CompareTo calls below use.
            // The setting stays on the thread after the method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("vi-VN");
            try
            {
                PrimaryEntryEntity pee;
                string pees, be;
                for (int i = 0; i < _alPrimaryIndex.Count - 1; i++)
                {
                    // Finds the smallest lowercased key from i onward, then makes one swap per
                    // pass. When keys tie, the earliest candidate is kept.
                    int least = i;
                    for (int j = i + 1; j < _alPrimaryIndex.Count; j++)
                    {
                        pee = (PrimaryEntryEntity)_alPrimaryIndex[j];
                        pees = pee.Key.ToLower();
                        be = ((PrimaryEntryEntity)_alPrimaryIndex[least]).Key.ToLower();
                        if (pees.CompareTo(be) < 0)//Nếu khóa của pees đứng trước be
                            least = j;
                    }
                    Permute(ref _alPrimaryIndex, i, least);
                }
            }
            catch
            {
            }
        }
        public string[] GetIndexWords()
        {
            ArrayList alKeys = new ArrayList();
            string[] pee = new string[_alPrimaryIndex.Count];
            for (int i = 0; i < pee.Length; i++)
            {
                // Only adjacent duplicates are dropped, using case-sensitive equality, so the
                // index should be sorted first. Example: keys a, a, b, a give a, b, a.
                if (alKeys.Count == 0 || (string)alKeys[alKeys.Count - 1] != ((PrimaryEntryEntity)_alPrimaryIndex[i]).Key)
                    alKeys.Add(((PrimaryEntryEntity)_alPrimaryIndex[i]).Key);
            }
            pee = MyConvertAndSearchAlgLibrary.ConvertFromListToStringArray(alKeys);
            return pee;
        }
        /// <summary>
        /// Swaps elements i and j of the list in place.
        /// </summary>
        private static void Permute(ref ArrayList al, int i, int j)
        {
            PrimaryEntryEntity temp = (PrimaryEntryEntity)al[i];
            al[i] = al[j];
            al[j] = temp;
        }
        //Chèn trực tiếp
        public void InsertionSort()
        {
            try
            {
                PrimaryEntryEntity temp;
                string pees, be;
                for (int i = 1; i < _alPrimaryIndex.Count; i++)
                {
                    temp = (PrimaryEntryEntity)_alPrimaryIndex[i];
                    pees = temp.Key.ToLower();

                    // Shifts entries with larger lowercased keys one slot right until the insert
                    // point is found. be is reloaded only while j is non-negative, so the loop
                    // never reads index -1.
                    int j = i - 1;
                    be = ((PrimaryEntryEntity)_alPrimaryIndex[j]).Key.ToLower();
                    while (j >= 0 && be.CompareTo(pees) > 0)
                    {
                        _alPrimaryIndex[j + 1] = _alPrimaryIndex[j];
                        j--;
                        if (j >= 0)
                            be = ((PrimaryEntryEntity)_alPrimaryIndex[j]).Key.ToLower();
                    }
                    // Uses the current thread culture without setting it, unlike the other
                    // lowercase sorts. An exception, such as a null key, ends sorting and leaves
                    // the list partly sorted.
                    _alPrimaryIndex[j + 1] = temp;
                }
            }
            catch
            {
            }
        }
        //Nỗi bọt
        public void BubbleSort()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("vi-VN");
            try
            {
                string pees, be;
                for (int i = 0; i < _alPrimaryIndex.Count - 1; i++)
                {
                    // Walks from the end toward i, swapping out-of-order neighbours, so the
                    // smallest remaining key rises to position i on each pass.
                    for (int j = _alPrimaryIndex.Count - 1; j > i; j--)
                    {
                        pees = ((PrimaryEntryEntity)_alPrimaryIndex[j]).Key.ToLower();
                        be = ((PrimaryEntryEntity)_alPrimaryIndex[j - 1]).Key.ToLower();
                        if (pees.CompareTo(be) < 0)
                        {
                            Permute(ref _alPrimaryIndex, j, j - 1);
                        }
                    }
                }
            }
            catch
            {
            }
        }
        //Nỗi bọt hai chiều
        public void ShakerSort()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("vi-VN");
            try
            {
                // left and right bound the range still unsorted. last records where the latest
                // swap happened, so each pass shrinks the range past parts already in order. An
                // empty list gives right -1 and the loop ends at once.
                int left = 0;
                int right = _alPrimaryIndex.Count - 1;
                int last = right, k;
                do
                {
                    k = right;
                    string pees, be;
                    // The backward pass carries small keys toward left.
                    for (int j = k; j > left; j--)
                    {
                        pees = ((PrimaryEntryEntity)_alPrimaryIndex[j]).Key.ToLower();
                        be = ((PrimaryEntryEntity)_alPrimaryIndex[j - 1]).Key.ToLower();
                        if (pees.CompareTo(be) < 0)
                        {
                            Permute(ref _alPrimaryIndex, j - 1, j);
                            last = j;
                        }
                    }
                    left = last;
                    k = left;
                    // The forward pass carries large keys toward right.
                    for (int j = k; j < right; j++)
                    {
                        pees = ((PrimaryEntryEntity)_alPrimaryIndex[j]).Key.ToLower();
                        be = ((PrimaryEntryEntity)_alPrimaryIndex[j + 1]).Key.ToLower();
                        if (be.CompareTo(pees) < 0)
                        {
                            Permute(ref _alPrimaryIndex, j, j + 1);
                            last = j;
                        }
                    }
                    right = last;
                } while (left < right);
            }
            catch
            {
            }

        }
        public int BinarySearch(string key)
        {
            // Returns -1 when the index is missing or empty.
            if (_alPrimaryIndex == null || _alPrimaryIndex.Count == 0) return -1;
            else
            {
                int middle;
                int begin = 0;
                int end = _alPrimaryIndex.Count - 1;
                // Both keys are lowercased with the current culture and compared with CompareTo.
                // The list must be sorted with the same ordering, as the lowercase sorts above do,
                // for the halving to be valid.
                key = key.ToLower();
                int result = -1;
                do
                {
                    // Example: with 5 entries, begin 0 and end 4 give middle 2. If entry 2 is
                    // greater than the key, end becomes 1 and the next middle is 0.
                    middle = (begin + end) / 2;
                    PrimaryEntryEntity pee = (PrimaryEntryEntity)_alPrimaryIndex[middle];
                    string peeKey = pee.Key.ToLower();
                    int iCmp = peeKey.CompareTo(key);
                    if (iCmp == 0)
                    {
                        // When the key appears more than once, any one of the matching positions
                        // may be returned.
                        result = middle;
                        break;
                    }
                    if (iCmp > 0)
                        end = middle - 1;
                    else
                        begin = middle + 1;
                } while (begin <= end);
                return result;
            }
        }
        //Loại bỏ các phần tử bị trùng
        public void RemoveSameElements()
        {
            int[] remove;
            int position = 0;
            // For each position, Count finds later entries that isTheSame reports as equal.
            // position advances only when none are found, so after a removal the same entry is
            // checked again.
            while (position < _alPrimaryIndex.Count - 1)
            {
                PrimaryEntryEntity key = (PrimaryEntryEntity)_alPrimaryIndex[position];
                remove = Count(_alPrimaryIndex, key, position + 1);
                if (remove != null && remove.Length > 0)
                {
                    // Indices are removed from the highest down, so the positions still to be
                    // removed do not shift.
                    for (int i = remove.Length - 1; i >= 0; i--)
                        _alPrimaryIndex.RemoveAt(remove[i]);
                }
                else
                    position++;
            }
        }
        /// <summary>
        /// Scans from pos, collecting indices of entries that match pee. It stops at the first
        /// entry whose lowercased key differs, so it relies on the list being sorted by key.
        /// Same-key entries that are not isTheSame are passed over.
        /// </summary>
        public int[] Count(ArrayList al, PrimaryEntryEntity pee, int pos)
        {
            int[] result = null;
            ArrayList al2 = new ArrayList();
            PrimaryEntryEntity primary;
            for (int i = pos; i < al.Count; i++)
            {
                primary = (PrimaryEntryEntity)al[i];
                if (pee.isTheSame(primary))
                {
                    al2.Add(i);
                }
                else if (pee.Key.ToLower().CompareTo(primary.Key.ToLower()) != 0)
                {
                    break;
                }
            }
            result = MyConvertAndSearchAlgLibrary.ConvertFromListToIntArray(al2);
            return result;
        }

        public ArrayList GetTermsArrFromControls(string key, Control.ControlCollection collection)
        {
            ArrayList arrTerms = new ArrayList();
            ArrayList arrContents;
            int index = 0;
            try
            {
                // GetTermStructure moves index just past each group, or sets it to -1 on error,
                // which ends the loop.
                while (index < collection.Count && index != -1)
                {
                    int begin = index;
                    arrContents = GetTermStructure(collection, begin, ref index);
                    // Each non-empty group of controls becomes one TermEntity. A control that is
                    // not a ContentItemUC throws and ends the scan, returning the terms built so
                    // far.
                    if (arrContents.Count > 0)
                        arrTerms.Add(SetTermEntity(key, arrContents));
                }
            }
            catch
            {
            }
            return arrTerms;
        }
        public void GetTermsFromControls(string key, Control.ControlCollection collection)
        {
            _alTerms = GetTermsArrFromControls(key, collection);
        }
        public TermEntity[] ConvertFromArray(ArrayList al)
        {
            TermEntity[] result = null;
            if (al != null)
            {
                result = new TermEntity[al.Count];
                for (int i = 0; i < result.Length; i++)
                    result[i] = (TermEntity)al[i];
            }
            return result;
        }

        /// <summary>
        /// Groups controls starting at index. The first control is always taken. Then non-Ref
        /// controls are added until a VnMeaning control, which starts the next group, or a run of
        /// Ref controls, which closes this group. end receives the index just after the group.
        /// Example: types [VnMeaning, EnDef, VnDefTran, Ref, Ref, VnMeaning] from 0 give a group of
        /// five and end 5.
        /// </summary>
        protected ArrayList GetTermStructure(Control.ControlCollection collection, int index, ref int end)
        {
            ArrayList al = new ArrayList();
            ContentItemUC cic = (ContentItemUC)collection[index];
            al.Add(cic);
            int count = index + 1;
            try
            {
                while (count < collection.Count)
                {
                    cic = (ContentItemUC)collection[count];
                    if (cic.Type == TermElement.Ref)
                    {
                        while (cic.Type == TermElement.Ref && count < collection.Count)
                        {
                            al.Add(cic);
                            count++;
                            if (count < collection.Count)
                                cic = (ContentItemUC)collection[count];
                        }
                        end = count;
                        return al;
                    }
                    else if (cic.Type == TermElement.VnMeaning)
                        break;
                    else
                    {
                        al.Add(cic);
                        count++;
                    }
                }
                end = count;
            }
            catch
            {
                // -1 tells GetTermsArrFromControls to stop.
                end = -1;
            }
            return al;
        }
        public TermEntity SetTermEntity(string key, ArrayList controls)
        {
            TermEntity result = new TermEntity();
            // The given key fills slot 0 (Setting.ENGLISH_INDEX). The Vietnamese slot starts empty
            // and is filled by a VnMeaning control.
            string[] keys = new string[2] { key, "" };
            DefineEntity left, right;
            ContentItemUC cic;
            ArrayList al = new ArrayList();
            left = new DefineEntity();
            right = new DefineEntity();
            // When several controls share a type, the last one wins for the Vietnamese key and for
            // each definition, while every Ref text is kept in order.
            for (int i = 0; i < controls.Count; i++)
            {
                cic = (ContentItemUC)controls[i];
                if (cic.Type == TermElement.VnMeaning)
                {
                    keys[Setting.VIETNAMESE_INDEX] = cic.GetText();
                }
                if (cic.Type == TermElement.EnDefination)
                {
                    left = new DefineEntity(cic);
                }
                if (cic.Type == TermElement.VnDefTran)
                    right = new DefineEntity(cic);
                if (cic.Type == TermElement.Ref)
                {
                    al.Add(cic.GetText());
                }
            }
            result = new TermEntity(keys, left, right, MyConvertAndSearchAlgLibrary.ConvertFromListToStringArray(al));
            return result;
        }
        /// <summary>
        /// Expects four consecutive controls from index: a meaning, two definitions and one
        /// reference. With isEn2Vn 0, term is the English key and the definitions are read left
        /// then right. Otherwise term is the Vietnamese key and the two definition controls are
        /// read in the reverse order.
        /// </summary>
        public TermEntity BuildTermFromControl(Control.ControlCollection Controls, int index, int isEn2Vn, string term)
        {
            TermEntity term1;
            ContentItemUC cic;
            string[] keys = new string[2];
            try
            {
                cic = (ContentItemUC)Controls[index];
                DefineEntity left, right;
                if (isEn2Vn == 0)
                {
                    keys[Setting.ENGLISH_INDEX] = term;
                    keys[Setting.VIETNAMESE_INDEX] = cic.GetText();
                    cic = (ContentItemUC)Controls[index + 1];
                    left = new DefineEntity(cic);
                    cic = (ContentItemUC)Controls[index + 2];
                    right = new DefineEntity(cic);
                }
                else
                {
                    keys[Setting.VIETNAMESE_INDEX] = term;
                    keys[Setting.ENGLISH_INDEX] = cic.GetText();
                    cic = (ContentItemUC)Controls[index + 1];
                    right = new DefineEntity(cic);
                    cic = (ContentItemUC)Controls[index + 2];
                    left = new DefineEntity(cic);
                }
                cic = (ContentItemUC)Controls[index + 3];
                string[] refs = new string[] { cic.GetText() };
                term1 = new TermEntity(keys, left, right, refs);
            }
            catch
            {
                // Returns null if a control is missing or is not a ContentItemUC.
                term1 = null;
            }
            return term1;
        }
    }
}

/*
 * Maintains the Vietnamese-keyed index, which has three parts: a key-sorted primary index of
 * PrimaryEntryEntity records, a sparse hash index that locates where reading should start, and a
 * word file with one key per line. Each mutation first edits the primary index, either through the
 * base DictController or by its own read-modify-write of the index tail. It then rewrites the word
 * file so both stay in step. Incoming entry lists hold their PrimaryEntryEntity records at odd
 * positions, so the loops over them start at 1 and step by 2.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PharmacyTermDictionary.Boundaries;

namespace PharmacyTermDictionary.Controllers
{
    class VnDictController:DictController
    {
        /// <summary>
        /// Word file name, resolved against IndexDirectory by ReadWords and WriteWord.
        /// </summary>
        private string WordFileName;
        public VnDictController()
            : base()
        {
            InitialHashIndices();
            IndexDirectory = Setting.IndexDir + "/" + Setting.VnIndex + "/";
            IndexFileName = Setting.VietnameseIndexFileName;
            this.WordFileName = Setting.VnWordFile;
        }

        /// <summary>
        /// Writes the primary index, rebuilds from it, writes the files, then extracts, sorts and
        /// saves the word list. Returns false when the primary write or Rebuild fails. WriteFiles
        /// is not checked, so otherwise the result is WriteWord's.
        /// </summary>
        public bool Build(System.Collections.ArrayList primaryEntries)
        {
            bool bRet = false;
            if (WritePrimaryIndex(ref primaryEntries))
            {
                bRet = Rebuild(primaryEntries);
                if (bRet)
                {
                    WriteFiles();
                    string[] words = this.GetWords(primaryEntries);
                    MyConvertAndSearchAlgLibrary.InterchangeSortIndex(ref words);
                    bRet = WriteWord(words);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Exchange sort, O(n²), comparing Keys[Setting.ENGLISH_INDEX] under vi-VN rules and
        /// ignoring case. Index is swapped identically so a[k] and index[k] stay paired, which
        /// means index must be at least as long as a. The sort is not stable: [B1, B2, A] becomes
        /// [A, B2, B1].
        /// </summary>
        public override void InterchangeSortIndex(ref TermEntity[] a, ref PrimaryEntryEntity[] index)
        {
            System.Globalization.CompareInfo cp = System.Globalization.CompareInfo.GetCompareInfo("vi-VN");
            System.Globalization.CompareOptions ops = System.Globalization.CompareOptions.IgnoreCase;
            for (int i= 0; i < a.Length - 1; ++i)
            {
                for (int j = i + 1; j < a.Length; ++j)
                {
                    int cmp = cp.Compare(a[i].Keys[Setting.ENGLISH_INDEX], a[j].Keys[Setting.ENGLISH_INDEX], ops);
                    if (cmp > 0)
                    {
                        TermEntity k = a[i];
                        a[i] = a[j];
                        a[j] = k;

                        PrimaryEntryEntity p = index[i];
                        index[i] = index[j];
                        index[j] = p;
                    }
                }
            }
        }

        /// <summary>
        /// RemoveEmptyEntries drops blank lines, so an empty file yields an empty array.
        /// </summary>
        private string[] ReadWords()
        {
            string[] words;
            string filecontent = FileOperation.ReadFile(IndexDirectory + this.WordFileName);
            words = filecontent.Split(new string[]{"\r\n"}, StringSplitOptions.RemoveEmptyEntries);

            return words;
        }

        /// <summary>
        /// Overwrites the word file (OpenFileIndex.Create) in UTF-16, one word per line. Any
        /// exception returns false.
        /// </summary>
        public bool WriteWord(string[] words)
        {
            bool bRet = true;
            try
            {
                FileStream fsTemp = FileOperation.OpenFile(IndexDirectory + this.WordFileName, (int)OpenFileIndex.Create);
                StreamWriter sw = new StreamWriter(fsTemp, UnicodeEncoding.Unicode);
                sw.NewLine = "\r\n"; // ReadWords tách theo "\r\n" (Mono ghi "\n")
                for (int i = 0; i < words.Length; ++i)
                {
                    sw.WriteLine(words[i]);
                }
                sw.Close();
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Merges new entries into the whole primary index held in memory. The first entry of each
        /// run of equal keys calls DeleteOldElements, which clears stored entries and gives the
        /// insert point. Later entries in the run use FindPosToInsert, so the delete happens once
        /// per run. Missing keys are added to the word list, ignoring case. Returns false if the
        /// index read returned null, or the new list is null or empty.
        /// </summary>
        public override bool InsertNewIndex(System.Collections.ArrayList alNewPrimIndex)
        {
            bool bRet = false;
            System.Collections.ArrayList primayIndecies = ReadAllPrimaryIndex();
            if (primayIndecies != null && alNewPrimIndex != null && alNewPrimIndex.Count > 0)
            {
                try
                {
                    int i = 1;
                    string[] words = ReadWords();
                    string lastKey = "";
                    for (; i < alNewPrimIndex.Count; i += 2)
                    {
                        int pos;
                        PrimaryEntryEntity pee = (PrimaryEntryEntity)alNewPrimIndex[i];
                        if (pee.Key != null && pee.Key != "")
                        {
                            // The comparison is case-sensitive, so keys differing only in case
                            // each start a new run.
                            if (lastKey != pee.Key)
                            {
                                pos = DeleteOldElements(ref primayIndecies, pee.Key);
                                lastKey = pee.Key;
                            }
                            else
                                pos = FindPosToInsert(primayIndecies, pee.Key);
                            if (pos != -1)
                            {
                                primayIndecies.Insert(pos, pee);
                            }

                            pos = MyConvertAndSearchAlgLibrary.FindPosToInsertIfNotExist(words, pee.Key, System.Globalization.CompareOptions.IgnoreCase);
                            if (pos != -1)
                                MyConvertAndSearchAlgLibrary.InsertTo(ref words, pee.Key, pos);
                        }
                    }
                    // &= evaluates its right side regardless, so all four writes run even after a
                    // failure.
                    bRet = WritePrimaryIndex(ref primayIndecies);
                    bRet &= WriteWord(words);
                    bRet &= Rebuild(primayIndecies);
                    bRet &= WriteFiles();
                }
                catch
                {
                    bRet = false;
                }

            }
            return bRet;
        }

        /// <summary>
        /// Reads one term from five consecutive ContentItemUC controls starting at index: English
        /// word, English definition, optional UploadImage, translated definition, reference. A bad
        /// cast or missing control returns null.
        /// </summary>
        public override TermEntity BuildTerm(Control.ControlCollection Controls, int index, string term)
        {
            TermEntity result;
            string[] keys = new string[2];
            string imgName;
            Bitmap image = null;
            try
            {
                ContentItemUC content = (ContentItemUC)Controls[index];
                keys[Setting.VIETNAMESE_INDEX] = term.Trim();
                keys[Setting.ENGLISH_INDEX] = content.GetText().Trim(); //Word
                content = (ContentItemUC)Controls[index + 1];
                DefineEntity engDefinition = new DefineEntity(content);
                content = (ContentItemUC)Controls[index + 2];
                // Exact type match: a subclass of UploadImage, or an empty ImageType, gives no
                // image.
                if (content.GetType() == typeof(PharmacyTermDictionary.Boundaries.UploadImage) && ((PharmacyTermDictionary.Boundaries.UploadImage)content).ImageType != "")
                {
                    // Name is the English word's hex hash, "_", index / Setting.TermPart (integer
                    // division), then ImageType. For example, index 10 with TermPart 5 gives order
                    // 2.
                    imgName = MyConvertAndSearchAlgLibrary.GetHexHashStringFromWord(keys[Setting.ENGLISH_INDEX]);
                    int nOrder = (index / Setting.TermPart);
                    imgName += "_" + nOrder.ToString() +  ((PharmacyTermDictionary.Boundaries.UploadImage)content).ImageType;
                    image = ((PharmacyTermDictionary.Boundaries.UploadImage)content).DisplayImage;
                }
                else
                {
                    image = null;
                    imgName = "";
                }

                content = (ContentItemUC)Controls[index + 3];
                DefineEntity tranDefinition = new DefineEntity(content);
                content = (ContentItemUC)Controls[index + 4];
                string[] refer = { content.GetText() };
                result = new TermEntity(keys, tranDefinition, imgName, engDefinition, refer);
                if (image != null)
                    result.DisplayImage = image;
            }
            catch
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Looks up each new key in the sparse index and reads the primary index from the smallest
        /// offset to the end. It then drops leading entries that match the first new key ignoring
        /// case, inserts the new entries, and writes that tail back. A null or empty list returns
        /// true without touching files.
        /// </summary>
        public override bool InsertPrimaryEntries(System.Collections.ArrayList PrimaryEntries)
        {
            bool bRet = true;
            if (PrimaryEntries != null && PrimaryEntries.Count > 0)
            {
                try
                {
                    long lowerSearchPos = Int64.MaxValue;
                    long offset = 0;
                    bool bExist = false;
                    for (int i = 1; i < PrimaryEntries.Count; i+=2)
                    {
                        PrimaryEntryEntity newpee = (PrimaryEntryEntity)PrimaryEntries[i];
                        offset = _aHashIndex[0].FindPosToInsert(newpee.Key, out bExist);
                        if (offset < lowerSearchPos)
                            lowerSearchPos = offset;
                    }

                    System.Collections.ArrayList primayIndecies;
                    if (lowerSearchPos < Int64.MaxValue)
                        primayIndecies = this.ReadPrimaryIndex(lowerSearchPos, Int64.MaxValue);
                    else
                        primayIndecies = new System.Collections.ArrayList();

                    PrimaryEntryEntity originalpee;
                    // Only front entries are checked, and only against the first new key. The loop
                    // stops at the first other key.
                    while (primayIndecies.Count > 0)
                    {
                        originalpee = (PrimaryEntryEntity)primayIndecies[0];
                        if (String.Compare(originalpee.Key, ((PrimaryEntryEntity)PrimaryEntries[1]).Key, true) == 0)
                            primayIndecies.RemoveAt(0);
                        else
                        {
                            break;
                        }
                    }

                    // Inserting backwards keeps entries that land on one position in list order.
                    // Math.Max turns -1 into 0.
                    for (int i = PrimaryEntries.Count - 1; i >= 1; i-=2)
                    {
                        originalpee = (PrimaryEntryEntity)PrimaryEntries[i];
                        primayIndecies.Insert(Math.Max(FindPosToInsert(primayIndecies, originalpee.Key), 0), originalpee);
                    }

                    WritePrimaryIndex_UpdateSparseIndex(ref primayIndecies, lowerSearchPos);
                }
                catch
                {
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns word-file keys, not PrimaryEntryEntity records.
        /// </summary>
        public override string[] ReadPrimaryIndex()
        {
            return ReadWords();
        }

        /// <summary>
        /// Removed keys are dropped from the word list ignoring case. WriteWord's result is
        /// unchecked.
        /// </summary>
        public override PrimaryEntryEntity[] Remove(string termWord)
        {
            PrimaryEntryEntity[] found = base.Remove(termWord);
            string[] words = ReadWords();
            for (int i = 0; i < found.Length; ++i)
            {
                MyConvertAndSearchAlgLibrary.Remove(ref words, found[i].Key, System.Globalization.CompareOptions.IgnoreCase);
            }
            this.WriteWord(words);

            return found;
        }

        /// <summary>
        /// Appends the term via AppendTermToDict, then replaces the stored entries whose key equals
        /// the first new entry's key, working on the tail read from that key's sparse offset.
        /// Replaced entries are returned in RemovedPrimaryEntries, which stays null if nothing was
        /// appended. An exception returns null.
        /// </summary>
        public override System.Collections.ArrayList Update(PrimaryEntryEntity[] oldPrimaryEntries, System.Collections.ArrayList term, out System.Collections.ArrayList RemovedPrimaryEntries)
        {
            System.Collections.ArrayList primayIndecies = null;
            System.Collections.ArrayList newKeyList = AppendTermToDict(oldPrimaryEntries, term);
            RemovedPrimaryEntries = null;
            if (newKeyList != null && newKeyList.Count > 0)
            {
                try
                {
                    long offset = 0;
                    bool bExist = false;
                    int i;
                    PrimaryEntryEntity curpee = (PrimaryEntryEntity)newKeyList[1];
                    offset = _aHashIndex[0].FindPosToInsert(curpee.Key, out bExist);
                    if (offset < Int64.MaxValue)
                        primayIndecies = this.ReadPrimaryIndex(offset, Int64.MaxValue);
                    else
                        primayIndecies = new System.Collections.ArrayList();

                    int from = -1, to = -1;
                    // Sets from and to to the inclusive range of matches. New entries are inserted
                    // at from.
                    bool bFound = BinarySearch(primayIndecies, curpee.Key, ref from, ref to);

                    RemovedPrimaryEntries = new System.Collections.ArrayList();
                    if (bFound)
                    {
                        for (i = from; i <= to; ++i)
                        {
                            curpee = (PrimaryEntryEntity)primayIndecies[i];
                            RemovedPrimaryEntries.Add(primayIndecies[i]);                      
                        }
                        primayIndecies.RemoveRange(from, to - from + 1);                            
                    }

                    for (i = newKeyList.Count - 1; i >= 1; i -=2)
                    {
                        curpee = (PrimaryEntryEntity)newKeyList[i];
                        primayIndecies.Insert(from, curpee);
                    }

                    WritePrimaryIndex_UpdateSparseIndex(ref primayIndecies, offset);
                    WriteFiles();
                }
                catch
                {
                    newKeyList = null;
                }

            }
            return newKeyList;
        }

        /// <summary>
        /// WriteWord sits left of &amp;&amp;, so the word list is regenerated and saved even if the
        /// base update failed.
        /// </summary>
        public override bool UpdateIndex(System.Collections.ArrayList alNewPrimIndex, System.Collections.ArrayList alOldPrimIndex)
        {
            bool bRet = base.UpdateIndex(alNewPrimIndex, alOldPrimIndex);

            string[] words = this.ReadPrimaryIndexToArray(0, Int32.MaxValue);
            MyConvertAndSearchAlgLibrary.InterchangeSortIndex(ref words);
            bRet = this.WriteWord(words) && bRet;

            return bRet;
        }

        /// <summary>
        /// Skips supporter definitions and empty keys. Returns the position computed for the last
        /// qualifying entry, or -1 if none qualified.
        /// </summary>
        protected override int InsertNewEntries(System.Collections.ArrayList alNewPrimIndex, System.Collections.ArrayList primayIndecies)
        {
            int pos = -1;
            for (int i = 1; i < alNewPrimIndex.Count; i += 2)
            {

                PrimaryEntryEntity pee = (PrimaryEntryEntity)alNewPrimIndex[i];
                if (pee.IsSupporterDefination != 1)
                    if (pee.Key != null && pee.Key != "")
                    {
                        pos = FindPosToInsert(primayIndecies, pee.Key);
                        if (pos != -1)
                        {
                            primayIndecies.Insert(pos, pee);
                        }
                    }
            }
            return pos;
        }

        /// <summary>
        /// Regenerates and re-sorts the word list from the full index instead of editing it.
        /// </summary>
        public override PrimaryEntryEntity[] RemoveByFilePos(PrimaryEntryEntity[] Entry)
        {
            PrimaryEntryEntity[] found = base.RemoveByFilePos(Entry);
            string[] words = this.ReadPrimaryIndexToArray(0, Int32.MaxValue);
            MyConvertAndSearchAlgLibrary.InterchangeSortIndex(ref words);
            this.WriteWord(words);

            return found;
        }

        /// <summary>
        /// apee must be at least as long as ate. Empty input gives a page with an empty body.
        /// </summary>
        public override string DisplayContent(TermEntity[] ate, PrimaryEntryEntity[] apee)
        {
            string content = "<html><head><title></title>" +
            "<meta http-equiv='Content-Type' content='text/html; charset=utf-8'>";
            content += SetCSS(Application.StartupPath + "/Style.css");
            content += GetJavaScripts(Application.StartupPath + "/javaScripts.js");
            content += "</head><body style='FONT-SIZE: 10pt; FONT-FAMILY: Tahoma, Arial'>";
            for (int i = 0; i < ate.Length; ++i)
            {
                content += ate[i].DisplayContent(0, apee[i].IsSupporterDefination, i);
                content += "<hr/>";
            }

            content += "</body></html>";
            return content;
        }
    }
}

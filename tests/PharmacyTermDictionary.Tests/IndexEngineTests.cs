/*
 * Tests the English and Vietnamese dictionary indexes through their controllers, on a fresh
 * dictionary copy made in the constructor for each test. After changes a new controller reads the
 * files again, so the assertions check what was written to disk and not in-memory state. The same
 * class also covers TermController's sorts and binary search, MyConvertAndSearchAlgLibrary's
 * insert-position, removal and hash helpers, and how references are read from the editor's
 * controls.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using PharmacyTermDictionary.Boundaries;
using PharmacyTermDictionary.Controllers;
using Xunit;

namespace PharmacyTermDictionary.Tests
{
    /// <summary>The primary index and its three-level sparse index, through the controllers.</summary>
    public class IndexEngineTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from an unchanged
        /// dictionary.
        /// </summary>
        public IndexEngineTests()
        {
            TestHelpers.FreshDictionary();
        }

        static EnDictController ReadBack()
        {
            EnDictController dict = new EnDictController();
            dict.ReadFiles();
            return dict;
        }

        static VnDictController ReadBackVietnamese()
        {
            VnDictController dict = new VnDictController();
            dict.ReadFiles();
            return dict;
        }

        static TermEntity Term(string english, string vietnamese)
        {
            return new TermEntity(new[] { english, vietnamese }, new DefineEntity("definition"), "", new DefineEntity("định nghĩa"), new[] { "ref" });
        }

        /// <summary>
        /// Entries carry only keys; their numeric fields are all 0, which is enough for insertion
        /// order.
        /// </summary>
        static ArrayList Entries(params string[] keys)
        {
            return new ArrayList(keys.Select(key => new PrimaryEntryEntity(key, 0, 0, 0)).ToArray());
        }

        [Fact]
        public void WordIsFoundAfterItsIndexIsWrittenAndReadBack()
        {
            // Search ignores case: a capitalised query finds the key stored in lower case.
            PrimaryEntryEntity[] found = ReadBack().Search("Bioavailability");
            Assert.Single(found);
            Assert.Equal("bioavailability", found[0].Key);

            VnDictController vn = ReadBackVietnamese();
            // The Vietnamese index holds two entries with this key.
            Assert.Equal(2, vn.Search("hạn dùng").Length);
        }

        [Fact]
        public void MissingWordGivesNoResult()
        {
            EnDictController dict = ReadBack();
            // Words before the first key, after the last, between keys, and a prefix of a key,
            // batch numbe, all give null and not a near match.
            foreach (string key in new[] { "aaa", "batch numbe", "cefalexin", "zzz" })
                Assert.Null(dict.Search(key));
        }

        [Fact]
        public void OtherWordsAreStillFoundAfterARemovalAndInsertions()
        {
            EnDictController dict = ReadBack();
            // The word list is read before the changes, so every other word can be checked
            // afterwards.
            string[] words = dict.ReadPrimaryIndex();
            dict.Remove("excipient");
            string[] inserted = { "aaa first", "zzz last", "cefalexin" };
            foreach (string key in inserted)
            {
                ArrayList removed;
                // Each call adds one term; the removed list is not needed here.
                dict.Update(null, new ArrayList { Term(key, "nghĩa " + key) }, out removed);
            }

            EnDictController reread = ReadBack();
            Assert.Null(reread.Search("excipient"));
            foreach (string key in words)
                if (key != "excipient")
                    Assert.NotNull(reread.Search(key));
            foreach (string key in inserted)
                Assert.Equal(key, reread.Search(key)[0].Key);
        }

        [Fact]
        public void MeaningThatSortsLastInTheOtherIndexIsAddedThere()
        {
            // As the editor saves: this dictionary first, then the other one's index
            ArrayList removed;
            ArrayList added = ReadBack().Update(null, new ArrayList { Term("zinc stability", "độ ổn định") }, out removed);
            Assert.True(new VnDictController().UpdateIndex(added, removed));
            VnDictController vn = ReadBackVietnamese();
            // The existing entry for độ ổn định plus the new one.
            Assert.Equal(2, vn.Search("độ ổn định").Length);
        }

        [Fact]
        public void UpdateThatCannotBeIndexedIsReportedAsFailed()
        {
            EnDictController dict = ReadBack();
            // Removing every word leaves an empty index, into which the update cannot be indexed.
            foreach (string word in dict.ReadPrimaryIndex())
                dict.Remove(word);
            ArrayList removed;
            ArrayList added = dict.Update(null, new ArrayList { Term("aspirin", "thuốc giảm đau") }, out removed);
            // Update gives null instead of a list, and UpdateIndex reports false when handed that
            // null.
            Assert.Null(added);
            Assert.False(new VnDictController().UpdateIndex(added, removed));
        }

        [Fact]
        public void IndexRecordGetsItsNewFilePositionInPlace()
        {
            EnDictController dict = ReadBack();
            ulong batch = dict.Search("batch")[0].FilePosition;
            // Only the file position of the record is rewritten; the next lookup of batch shows
            // its own record kept its key.
            dict.UpdateIndex("active pharmaceutical ingredient", 0, batch);
            EnDictController reread = ReadBack();
            Assert.Equal(batch, reread.Search("active pharmaceutical ingredient")[0].FilePosition);
            Assert.Equal("batch", reread.Search("batch")[0].Key);
        }

        [Fact]
        public void VietnameseEntriesAreInsertedInOrderAndReplaceTheirKey()
        {
            VnDictController vn = ReadBackVietnamese();
            // Inserting entries whose key already exists replaces them, so the two hạn dùng
            // entries become one.
            Assert.True(vn.InsertPrimaryEntries(Entries("expiry date", "hạn dùng")));
            Assert.Single(vn.Search("hạn dùng"));

            Assert.True(vn.InsertPrimaryEntries(Entries("aspirin", "a mới", "zinc", "độ ổn định mới")));
            string[] keys = vn.ReadAllPrimaryIndex().Cast<PrimaryEntryEntity>().Select(e => e.Key).ToArray();
            Assert.Equal(20, keys.Length);
            // After insertions the whole index is still in order, comparing keys without case.
            Assert.Equal(keys.OrderBy(key => key, StringComparer.OrdinalIgnoreCase), keys);
            foreach (string key in new[] { "a mới", "độ ổn định mới", "viên nén" })
                Assert.NotNull(vn.Search(key));
        }

        [Fact]
        public void WordListsAndImageNamesFollowTheirRules()
        {
            CompareOptions co = CompareOptions.IgnoreCase;
            // b goes between a and c at 1; with duplicates the place is after the last equal key,
            // 3; the string array overload gives 2 after its last b.
            Assert.Equal(1, MyConvertAndSearchAlgLibrary.FindPosToInsert(new ArrayList { "a", "c", "e" }, "b", co));
            Assert.Equal(3, MyConvertAndSearchAlgLibrary.FindPosToInsert(new ArrayList { "a", "b", "b" }, "b", co));
            Assert.Equal(2, MyConvertAndSearchAlgLibrary.FindPosToInsert(new[] { "a", "b" }, "b", co));
            // An empty list gives position 0.
            Assert.Equal(0, MyConvertAndSearchAlgLibrary.FindPosToInsertIfNotExist(new string[0], "a", co));

            string[] words = { "a", "c" };
            // Remove returns −1 for a word that is missing, whether it falls between words or past
            // the end, and leaves the array as it was.
            Assert.Equal(-1, MyConvertAndSearchAlgLibrary.Remove(ref words, "b", co));
            Assert.Equal(-1, MyConvertAndSearchAlgLibrary.Remove(ref words, "d", co));
            Assert.Equal(new[] { "a", "c" }, words);

            // Image names: the MD5 digest, two hex digits a byte
            Assert.Equal("34060417EEAE4622C4674A9C4100D2ED", MyConvertAndSearchAlgLibrary.GetHexHashStringFromWord("paracetamol"));
        }

        [Fact]
        public void IndexIsSortedAndSearchedWithItsKeysKeptAsWritten()
        {
            // Both sorts order without case but keep each key as written, so Batch stays
            // capitalised and comes first.
            foreach (Action<TermController> sort in new Action<TermController>[] { tc => tc.InsertionSort(), tc => tc.ShakerSort() })
            {
                TermController unsorted = new TermController(Entries("tablet", "Batch", "validation", "placebo", "excipient"));
                sort(unsorted);
                Assert.Equal(new[] { "Batch", "excipient", "placebo", "tablet", "validation" }, unsorted.GetIndexWords());
            }
            TermController sorted = new TermController(Entries("Batch", "excipient", "placebo"));
            // BinarySearch ignores case and returns the index in the sorted list.
            Assert.Equal(0, sorted.BinarySearch("batch"));
            Assert.Equal(2, sorted.BinarySearch("placebo"));
            Assert.Equal("Batch", sorted.GetIndexWords()[0]);
        }

        [Fact]
        public void ReferencesAreReadWhole()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            // Two reference parts follow one meaning, so both must end up in the term, in panel
            // order.
            TermElement[] types = { TermElement.VnMeaning, TermElement.EnDefination, TermElement.VnDefTran, TermElement.Ref, TermElement.Ref };
            string[] texts = { "viên nén", "A solid dose.", "Dạng rắn.", "WHO", "Dược điển" };
            for (int i = 0; i < types.Length; i++)
            {
                ContentItemUC item = new ContentItemUC();
                item.Type = types[i];
                item.SetText(texts[i]);
                panel.Controls.Add(item);
            }
            TermEntity term = (TermEntity)new TermController().GetTermsArrFromControls("tablet", panel.Controls)[0];
            Assert.Equal(new[] { "WHO", "Dược điển" }, term.References);

            string reference = null;
            int index = 0;
            // Parse returns false for plain reference text.
            Assert.False(ReferenceEntity.Parse("WHO Model Formulary", ref reference, ref index));
        }
    }
}

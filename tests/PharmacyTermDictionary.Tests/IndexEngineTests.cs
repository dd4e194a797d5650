using System.Collections;
using PharmacyTermDictionary.Controllers;
using Xunit;

namespace PharmacyTermDictionary.Tests
{
    /// <summary>The primary index and its three-level sparse index, through the controllers.</summary>
    public class IndexEngineTests
    {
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

        [Fact]
        public void WordIsFoundAfterItsIndexIsWrittenAndReadBack()
        {
            PrimaryEntryEntity[] found = ReadBack().Search("Bioavailability");
            Assert.Single(found);
            Assert.Equal("bioavailability", found[0].Key);

            VnDictController vn = new VnDictController();
            vn.ReadFiles();
            Assert.Equal(2, vn.Search("hạn dùng").Length);
        }

        [Fact]
        public void MissingWordGivesNoResult()
        {
            EnDictController dict = ReadBack();
            foreach (string key in new[] { "aaa", "batch numbe", "cefalexin", "zzz" })
                Assert.Null(dict.Search(key));
        }

        [Fact]
        public void OtherWordsAreStillFoundAfterARemovalAndInsertions()
        {
            EnDictController dict = ReadBack();
            string[] words = dict.ReadPrimaryIndex();
            dict.Remove("excipient");
            string[] inserted = { "aaa first", "zzz last", "cefalexin" };
            foreach (string key in inserted)
            {
                TermEntity term = new TermEntity(new[] { key, "nghĩa " + key }, new DefineEntity("definition"), "", new DefineEntity("định nghĩa"), new[] { "ref" });
                ArrayList removed;
                dict.Update(null, new ArrayList { term }, out removed);
            }

            EnDictController reread = ReadBack();
            Assert.Null(reread.Search("excipient"));
            foreach (string key in words)
                if (key != "excipient")
                    Assert.NotNull(reread.Search(key));
            foreach (string key in inserted)
                Assert.Equal(key, reread.Search(key)[0].Key);
        }
    }
}

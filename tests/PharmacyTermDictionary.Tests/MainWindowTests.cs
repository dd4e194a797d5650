/*
 * These tests drive the main window through its private controls, fetched by field name, with
 * simulated clicks and key presses. They then check the shown term, the index list and the HTML
 * the window builds for a word. The base constructor deletes Data and Index and rebuilds them from
 * the shipped glossary, so a term one test removes is back for the next. A dialog's answer must be
 * queued with AnswerNextDialog before the click that opens it.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PharmacyTermDictionary.Boundaries;
using PharmacyTermDictionary.Controllers;
using Xunit;
using static PharmacyTermDictionary.Tests.TestHelpers;

namespace PharmacyTermDictionary.Tests
{
    /// <summary>The main window's jobs, on the dictionary a first start builds from the shipped glossary.</summary>
    public class MainWindowTests : MainWindowTestBase
    {
        /// <summary>
        /// A renamed private field makes the reflection lookup fail, and every test using that
        /// property fails with it.
        /// </summary>
        TextBox Term { get { return Field<TextBox>(Main, "tboxTerm"); } }
        string Shown { get { return Field<TextBox>(Main, "tboxResultTerm").Text; } }
        ComboBox Dicts { get { return Field<ComboBox>(Main, "cboxLoaiTuDien"); } }

        void Select(string word)
        {
            // IndexOf gives -1 for a word not in the list, which clears the selection instead of
            // throwing; only a later assertion notices.
            Index.SelectedIndex = Index.Items.IndexOf(word);
        }

        [Fact]
        public void StartOpensTheEnglishVietnameseDictionaryWithItsIndex()
        {
            Assert.True(File.Exists(Setting.DictFileName));
            Assert.Equal("Từ điển Anh-Việt", Dicts.Text);
            // The count and both ends tie this test to the shipped glossary's contents and its
            // sort order.
            Assert.Equal(19, Index.Items.Count);
            Assert.Equal("active pharmaceutical ingredient", Index.Items[0]);
            Assert.Equal("validation", Index.Items[18]);
        }

        [Fact]
        public void EnglishTermIsFoundByTypingEnterTheSearchButtonAndTheIndex()
        {
            // A typed prefix already moves the index selection to the first match, before Enter is
            // pressed.
            Type(Term, "bioav");
            Assert.Equal("bioavailability", Index.SelectedItem);
            // Type never inserts '\r' into the box; it only reaches the KeyPress handler, which
            // runs the lookup.
            Type(Term, "\r");
            Assert.Equal("bioavailability", Shown);
            string html = Html("bioavailability");
            Assert.Contains("sinh khả dụng", html);
            Assert.Contains("rate and extent", html);
            Assert.Contains("Tốc độ và mức độ", html);
            Assert.Contains("WHO Expert Committee", html);
            // Type inserts at the caret, so without clearing, "expiry" would be appended to
            // "bioavailability".
            Term.Text = "";
            // The box holds only "expiry", yet "expiry date" is shown, so Enter looks up the
            // selected index entry.
            Type(Term, "expiry\r");
            Assert.Equal("expiry date", Shown);

            Select("placebo");
            Click(Field<MyButtonImage>(Main, "cmdSearch"));
            Assert.Equal("placebo", Shown);

            Select("tablet");
            // Clicking the index also copies the term into the search box.
            Click(Index);
            Assert.Equal("tablet", Shown);
            Assert.Equal("tablet", Term.Text);
        }

        [Fact]
        public void WordNotInTheDictionaryGivesNoResult()
        {
            // An unknown word and an empty key both give an empty string, not null.
            Assert.Equal("", Html("aspirin"));
            Assert.Equal("", Html(""));
        }

        [Fact]
        public void VietnameseTermIsFoundAfterSwitchingDictionary()
        {
            Dicts.SelectedIndex = 1;
            Application.DoEvents();
            Assert.True(Field<ToolStripMenuItem>(Main, "mitemVnDict").Checked);
            // The speech button is hidden while the Vietnamese dictionary is open.
            Assert.False(Field<Button>(Main, "cmdSpeech").Visible);
            Assert.Single(Index.Items.Cast<string>(), word => word == "hạn dùng");

            Type(Term, "han5 du2ng\r");
            Assert.Equal("hạn dùng", Shown);
            string html = Html("hạn dùng");
            Assert.Contains("expiry date", html);
            Assert.Contains("expiration date", html);

            // The menu item and the combo box are kept in step both ways.
            Click(Field<ToolStripMenuItem>(Main, "mitemEnDict"));
            Assert.Equal(0, Dicts.SelectedIndex);
            Assert.Equal("active pharmaceutical ingredient", Index.Items[0]);
        }

        [Fact]
        public void PreviousAndNextEntryButtonsWalkTheIndex()
        {
            Select("active pharmaceutical ingredient");
            Click(Index);
            Button previous = Field<Button>(Main, "cmdBackToPreEntry");
            // On the first index entry there is no previous entry, so the back button is disabled
            // until Next moves to "batch".
            Assert.False(previous.Enabled);
            Click(Field<Button>(Main, "cmdGoToNextEntry"));
            Assert.Equal("batch", Shown);
            Assert.True(previous.Enabled);
            Click(previous);
            Assert.Equal("active pharmaceutical ingredient", Shown);
        }

        [Fact]
        public void SpeechButtonSpeaksTheShownTerm()
        {
            // espeak-ng is found on PATH; this one writes down what it is given to speak
            string dir = Path.Combine(Path.GetTempPath(), "snakedict-speech");
            Directory.CreateDirectory(dir);
            string said = Path.Combine(dir, "said.txt");
            // This removes output left by an earlier run, so the wait below cannot pass on stale
            // text.
            File.Delete(said);
            File.WriteAllText(Path.Combine(dir, "espeak-ng"), "#!/bin/sh\ncat > '" + said + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "espeak-ng")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The ':' separator and chmod assume a Unix-like system.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                Select("placebo");
                Click(Index);
                Click(Field<Button>(Main, "cmdSpeech"));
                // Speech finishes after the click returns, so this polls for at most 50 × 100 ms =
                // 5 seconds.
                for (int i = 0; i < 50 && !(File.Exists(said) && File.ReadAllText(said) == "placebo"); i++)
                    Thread.Sleep(100);
                // If the script never ran, ReadAllText throws here; otherwise the assertion
                // reports the text that was actually spoken.
                Assert.Equal("placebo", File.ReadAllText(said));
            }
            finally
            {
                // PATH is restored even on failure, so later tests don't run the fake espeak-ng.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void IndexIsHiddenAndShownByTheMenuAndThePin()
        {
            ToolStripMenuItem menu = Field<ToolStripMenuItem>(Main, "mitemShowIndex");
            Click(menu);
            Assert.False(Index.Visible);
            Assert.Equal("Hiện chỉ mục", menu.Text);
            Click(Field<MyVisualBox>(Main, "cmdKeepVisual"));
            Assert.True(Index.Visible);
            Assert.Equal("Ẩn chỉ mục", menu.Text);
        }

        [Fact]
        public void RoundMainMenuButtonOpensItsMenu()
        {
            Click(Field<MyButtonImage>(Main, "cmdOpenMainMenu"));
            ContextMenuStrip menu = Field<ContextMenuStrip>(Main, "cmenuMainMenu");
            Assert.True(menu.Visible);
            Assert.Equal(new[] { "Cập nhật từ điển", "Xóa thuật ngữ" }, menu.Items.Cast<ToolStripItem>().Select(item => item.Text));
            // This closes the open context menu before teardown disposes the forms.
            menu.Close();
        }

        [Fact]
        public void RemovedTermLeavesBothDictionariesAndIsBackedUpOnlyWhenConfirmed()
        {
            Select("placebo");
            // The answer comes from a timer tick on the message loop while the dialog is up, so it
            // is queued before the click that opens it.
            AnswerNextDialog("cmdCancel");
            Click(Field<ToolStripMenuItem>(Main, "mitemRemove"));
            Assert.Contains("placebo", Index.Items.Cast<string>());

            Select("placebo");
            AnswerNextDialog("cmdOK");
            Click(Field<ToolStripMenuItem>(Main, "mitemRemove"));
            Assert.DoesNotContain("placebo", Index.Items.Cast<string>());
            Assert.Equal("", Html("placebo"));
            // A separate controller reads the files from disk, which shows the removal also
            // reached the Vietnamese dictionary and its index.
            VnDictController vn = new VnDictController();
            vn.ReadFiles();
            Assert.Null(vn.Search("giả dược"));
            Assert.DoesNotContain("giả dược", vn.ReadPrimaryIndex());
            ArrayList backups = BackupTermController.ReadBackupEntries();
            // The first backup record is an array of entries whose keys include the removed term.
            Assert.Contains("placebo", ((PrimaryEntryEntity[])backups[0]).Select(entry => entry.Key));

            // A Vietnamese term with two entries takes only its own word out of the index
            Dicts.SelectedIndex = 1;
            Select("hạn dùng");
            AnswerNextDialog("cmdOK");
            Click(Field<ToolStripMenuItem>(Main, "mitemRemove"));
            // After only "hạn dùng" is removed, the next two words move up to positions 3 and 4 of
            // the index.
            Assert.Equal(new[] { "độ ổn định", "kiểm tra chất lượng" }, vn.ReadPrimaryIndex().Skip(3).Take(2));
        }

        [Fact]
        public void HelpMenuOpensTheHelpWindow()
        {
            Click(Field<ToolStripMenuItem>(Main, "mitemHelp"));
            Assert.Single(Application.OpenForms.OfType<HelpBoundary>());
        }

        [Fact]
        public void DefragmentRewritesTheDictionaryCompactlyAndLookupsStillWork()
        {
            Select("placebo");
            AnswerNextDialog("cmdOK");
            Click(Field<ToolStripMenuItem>(Main, "mitemRemove"));
            // Removing a term first leaves dead space in the file, which defragmenting then
            // reclaims.
            long before = new FileInfo(Setting.DictFileName).Length;

            Click(Field<Button>(Main, "cmdDefragment"));
            Assert.True(new FileInfo(Setting.DictFileName).Length < before);
            Assert.Contains("viên nén", Html("tablet"));
            Dicts.SelectedIndex = 1;
            // Lookups in both directions still work after the rewrite, and the removed term stays
            // gone.
            Assert.Contains("tablet", Html("viên nén"));
            Assert.DoesNotContain("giả dược", Index.Items.Cast<string>());
        }
    }
}

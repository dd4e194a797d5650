/*
 * Drives the term editor the way a user does: each test selects a word in the main window's index,
 * opens the editor through the update menu item, and works inside a callback registered with
 * WhenShown, because the click only returns once the editor has closed. Private controls are
 * reached by field name through Field, buttons are pressed with Click, and each dialog the editor
 * raises is answered beforehand with AnswerNextDialog. A term's meanings sit in the content panel
 * as groups of five controls (meaning, definition, image, translation, reference), so part n of a
 * group is at first + n. Results are checked afterwards through Html and the main index, switching
 * dictionary direction with the type combo box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PharmacyTermDictionary.Boundaries;
using Xunit;
using static PharmacyTermDictionary.Tests.TestHelpers;

namespace PharmacyTermDictionary.Tests
{
    /// <summary>The editor's jobs, with the editor opened from the main window as a user opens it.</summary>
    public class EditorTests : MainWindowTestBase
    {

        /// <summary>
        /// Index 1 of the type combo is the Vietnamese–English direction, as the later searches for
        /// Vietnamese words show; DoEvents pumps pending messages so the work queued by the change
        /// is done before the index is read.
        /// </summary>
        void UseVietnameseEnglish()
        {
            Field<ComboBox>(Main, "cboxLoaiTuDien").SelectedIndex = 1;
            Application.DoEvents();
        }

        // Menu Sửa chữa → Cập nhật từ điển on the selected word; returns when the editor has closed.
        void Edit(string selected, Action<AddNewTermBoundary> act)
        {
            // The word must already be in the index, because the editor is opened from the
            // selected word.
            Index.SelectedIndex = Index.Items.IndexOf(selected);
            // Registered before the click, because the click does not return until the editor is
            // gone, so nothing could act on the editor after it.
            WhenShown(act);
            Click(Field<ToolStripMenuItem>(Main, "mitemUpdateDict"));
            ThrowIfFailed();
        }

        static ComboBox TermBox(AddNewTermBoundary editor)
        {
            return Field<ComboBox>(editor, "tboxTerm");
        }

        static Control.ControlCollection Blocks(AddNewTermBoundary editor)
        {
            return Field<FlowLayoutPanel>(editor, "fpanelContents").Controls;
        }

        static ContentItemUC Block(AddNewTermBoundary editor, int index)
        {
            return (ContentItemUC)Blocks(editor)[index];
        }

        static void NewTerm(AddNewTermBoundary editor, string term)
        {
            // The text is set in one go and only Enter is typed, so the input method never
            // rewrites the letters of the word; Enter makes the editor take the term.
            TermBox(editor).Text = term;
            Type(TermBox(editor), "\r");
        }

        // The five parts of the meaning block that starts at first: meaning, definition, image, translation, reference
        static void Fill(AddNewTermBoundary editor, int first, string meaning, string definition, string translation, string reference)
        {
            // Offset 2 is skipped because that part is the image control, which is set through its
            // Path and not as text.
            Block(editor, first).SetText(meaning);
            Block(editor, first + 1).SetText(definition);
            Block(editor, first + 3).SetText(translation);
            Block(editor, first + 4).SetText(reference);
        }

        static void SaveAndExit(AddNewTermBoundary editor)
        {
            // The Yes answer is queued before the click because the button raises a confirmation
            // dialog that would otherwise wait for a user.
            AnswerNextDialog("cmdYes");
            Click(Field<ToolStripButton>(editor, "mitemSave_Close"));
        }

        static void ExitWithoutSaving(AddNewTermBoundary editor)
        {
            // Leaving without saving also asks for confirmation, so the answer is queued the same
            // way.
            AnswerNextDialog("cmdYes");
            Click(Field<ToolStripMenuItem>(editor, "mstripExitWithoutSave"));
        }

        // Selects all of a box's text, deletes it and lets the box paint
        static void EmptyAndPaint(RichTextBox box)
        {
            box.SelectAll();
            box.SelectedText = "";
            // Drawing into a throwaway bitmap makes the emptied box paint, so an error raised
            // while painting an empty box shows up in the test; the bitmap is disposed right
            // after.
            using (Bitmap shot = new Bitmap(box.Width, box.Height))
                box.DrawToBitmap(shot, box.ClientRectangle);
        }

        static void TypeAspirin(AddNewTermBoundary editor)
        {
            NewTerm(editor, "aspirin");
            // A new term starts with one group of five, so its meaning begins at 0.
            Fill(editor, 0, "thuốc giảm đau", "A salicylate drug.", "Thuốc giảm đau, hạ sốt.", "WHO Model Formulary");
        }

        void AddAspirin()
        {
            // The editor needs a selected word to open from; the typed term then takes its place,
            // so any index word would do.
            Edit("tablet", editor =>
            {
                TypeAspirin(editor);
                SaveAndExit(editor);
            });
        }

        [Fact]
        public void AddedTermIsFoundInItsDictionaryAndByItsMeaningInTheOther()
        {
            AddAspirin();
            // After saving, the main window shows the new term as its result and lists it in the
            // index.
            Assert.Equal("aspirin", Field<TextBox>(Main, "tboxResultTerm").Text);
            Assert.Contains("aspirin", Index.Items.Cast<string>());
            string html = Html("aspirin");
            foreach (string part in new[] { "thuốc giảm đau", "A salicylate drug.", "Thuốc giảm đau, hạ sốt.", "WHO Model Formulary" })
                Assert.Contains(part, html);

            // In the other direction the Vietnamese meaning becomes an index word of its own, and
            // its page leads back to the English term.
            UseVietnameseEnglish();
            Assert.Contains("thuốc giảm đau", Index.Items.Cast<string>());
            Assert.Contains("aspirin", Html("thuốc giảm đau"));

            // The same round trip in reverse: a term added to the Vietnamese–English dictionary
            // appears in the English–Vietnamese one under its English meaning.
            Edit("viên nén", editor =>
            {
                NewTerm(editor, "thuốc kháng sinh");
                Fill(editor, 0, "antibiotic", "Thuốc diệt vi khuẩn.", "A drug that kills bacteria.", "Dược thư quốc gia");
                SaveAndExit(editor);
            });
            Assert.Contains("antibiotic", Html("thuốc kháng sinh"));
            Field<ComboBox>(Main, "cboxLoaiTuDien").SelectedIndex = 0;
            Assert.Contains("thuốc kháng sinh", Html("antibiotic"));
        }

        [Fact]
        public void GlossaryTermIsReadOnlyAndAUsersTermIsEdited()
        {
            Edit("tablet", editor =>
            {
                // The shipped word tablet loads its meaning, but its first two parts are disabled,
                // so it can only be left.
                Assert.Equal("viên nén", Block(editor, 0).GetText());
                Assert.False(Block(editor, 0).Enabled);
                Assert.False(Block(editor, 1).Enabled);
                ExitWithoutSaving(editor);
            });
            AddAspirin();
            Edit("aspirin", editor =>
            {
                // A term the user added has enabled parts and can be changed.
                Assert.True(Block(editor, 1).Enabled);
                Block(editor, 1).SetText("Acetylsalicylic acid, a salicylate.");
                SaveAndExit(editor);
            });
            Assert.Contains("Acetylsalicylic acid", Html("aspirin"));
            Assert.DoesNotContain("A salicylate drug.", Html("aspirin"));
            UseVietnameseEnglish();
            // Changing only the definition must not add a second index entry for the unchanged
            // Vietnamese meaning.
            Assert.Single(Index.Items.Cast<string>(), word => word == "thuốc giảm đau");
            Assert.Contains("Acetylsalicylic acid", Html("thuốc giảm đau"));
        }

        [Fact]
        public void TermWithTwoMeaningsKeepsBoth()
        {
            Edit("tablet", editor =>
            {
                TypeAspirin(editor);
                // Adding a meaning appends a second group of five controls, so it starts at index
                // 5.
                Click(Field<ToolStripButton>(editor, "mitemAdd"));
                Assert.Equal(10, Blocks(editor).Count);
                Fill(editor, 5, "axit acetylsalicylic", "Its chemical name.", "Tên hóa học.", "Dược thư quốc gia");
                SaveAndExit(editor);
            });
            string html = Html("aspirin");
            Assert.Contains("thuốc giảm đau", html);
            Assert.Contains("axit acetylsalicylic", html);
            UseVietnameseEnglish();
            // Each meaning becomes its own entry in the other dictionary, and both lead back to
            // aspirin.
            Assert.Contains("aspirin", Html("thuốc giảm đau"));
            Assert.Contains("aspirin", Html("axit acetylsalicylic"));
        }

        [Fact]
        public void SaveThatChangesNothingLeavesTheDictionaryAsItWas()
        {
            AddAspirin();
            // The file length is taken before a save with no changes and compared after, together
            // with the rendered page, to show nothing was written differently.
            long size = new FileInfo(Setting.DictFileName).Length;
            string html = Html("aspirin");
            Edit("aspirin", SaveAndExit);
            Assert.Equal(size, new FileInfo(Setting.DictFileName).Length);
            Assert.Equal(html, Html("aspirin"));
        }

        [Fact]
        public void MeaningBlocksAreAddedMovedAndRemoved()
        {
            Edit("tablet", editor =>
            {
                NewTerm(editor, "aspirin");
                // The first group exists already, so a group is added only from the second meaning
                // on.
                foreach (string meaning in new[] { "một", "hai", "ba" })
                {
                    if (meaning != "một")
                        Click(Field<ToolStripButton>(editor, "mitemAdd"));
                    // Count − 5 is the start of the last group: after two additions there are 15
                    // controls, so ba is filled at 10.
                    Fill(editor, Blocks(editor).Count - 5, meaning, "", "", "");
                }
                // Reads the meaning, the first part, of every group in panel order; with 15
                // controls that is groups 0, 1 and 2.
                Func<string> order = () => string.Join(" ", Enumerable.Range(0, Blocks(editor).Count / 5).Select(i => Block(editor, i * 5).GetText()));

                // The block's own select handler is called by reflection on control 10, the
                // meaning of ba, so the move buttons act on that group. Traced: top gives ba một
                // hai, down gives một ba hai, bottom gives một hai ba, up gives một ba hai, and
                // remove drops ba, which is still selected.
                Call(Block(editor, 10), "ucSelectedBtn_Click", null, EventArgs.Empty);
                Click(Field<ToolStripButton>(editor, "mitemMoveTop"));
                Assert.Equal("ba một hai", order());
                Click(Field<ToolStripButton>(editor, "mitemMoveDown"));
                Assert.Equal("một ba hai", order());
                Click(Field<ToolStripButton>(editor, "mitemMoveBottom"));
                Assert.Equal("một hai ba", order());
                Click(Field<ToolStripButton>(editor, "mitemMoveUp"));
                Assert.Equal("một ba hai", order());
                Click(Field<ToolStripButton>(editor, "mitemRemove"));
                Assert.Equal("một hai", order());
                ExitWithoutSaving(editor);
            });
            // Html gives an empty string for a word that is not in the dictionary, so nothing was
            // saved.
            Assert.Equal("", Html("aspirin"));
        }

        [Fact]
        public void ImageOfAMeaningIsSavedAndShownInTheResult()
        {
            string picture = Path.Combine(Path.GetTempPath(), "snakedict-pill.png");
            // A plain 40×30 PNG is written so the size can be checked when the term is opened
            // again.
            using (Bitmap bitmap = new Bitmap(40, 30))
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            Edit("tablet", editor =>
            {
                TypeAspirin(editor);
                ((UploadImage)Block(editor, 2)).Path = picture;
                SaveAndExit(editor);
            });
            // The stored image is named from the hex hash of the term followed by _0, the suffix
            // for this term's only meaning, and the page links to it under the image folder.
            string name = MyConvertAndSearchAlgLibrary.GetHexHashStringFromWord("aspirin") + "_0.png";
            Assert.True(File.Exists(Setting.ImageDir + "/" + name));
            Assert.Contains(Setting.ImageDir + "/" + name, Html("aspirin"));
            Edit("aspirin", editor =>
            {
                // Reopening the term loads the stored image at its original size.
                Assert.Equal(new Size(40, 30), ((UploadImage)Block(editor, 2)).DisplayImage.Size);
                ExitWithoutSaving(editor);
            });
        }

        [Fact]
        public void ClosingPromptsSaveOnlyWhenAskedTo()
        {
            Edit("tablet", editor =>
            {
                TypeAspirin(editor);
                // Cancel on the close prompt keeps the editor open.
                AnswerNextDialog("cmdCancel");
                editor.Close();
                Assert.True(editor.Visible);
                // No closes without saving, and the term stays out of the dictionary.
                AnswerNextDialog("cmdNo");
                editor.Close();
            });
            Assert.Equal("", Html("aspirin"));

            Edit("tablet", editor =>
            {
                TypeAspirin(editor);
                ExitWithoutSaving(editor);
            });
            Assert.Equal("", Html("aspirin"));

            Edit("tablet", editor =>
            {
                TypeAspirin(editor);
                // Yes on the close prompt saves, the same as the save-and-exit button.
                AnswerNextDialog("cmdYes");
                editor.Close();
            });
            Assert.Contains("thuốc giảm đau", Html("aspirin"));

            // Nothing changed: it only asks whether to leave
            Edit("tablet", editor =>
            {
                AnswerNextDialog("cmdCancel");
                editor.Close();
                Assert.True(editor.Visible);
                // With nothing changed, the prompt takes OK instead of Yes or No, and OK closes.
                AnswerNextDialog("cmdOK");
                editor.Close();
            });
        }

        [Fact]
        public void SuggestionListFollowsTheTermBeingTyped()
        {
            Edit("tablet", editor =>
            {
                // The box is emptied first, so the typed letters make up the whole term.
                TermBox(editor).Text = "";
                Type(TermBox(editor), "st");
                ListBox suggestions = Field<ListBox>(editor, "_lboxIndex");
                Assert.True(suggestions.Visible);
                // Typing st shows the suggestion list and selects the first index word that begins
                // with st.
                Assert.Equal("stability", suggestions.SelectedItem);
                Type(TermBox(editor), "(");
                Assert.True(suggestions.Visible);
                // A parenthesis is typed through as it is and keeps the list open.
                Assert.Equal("st(", TermBox(editor).Text);
                // Setting Text directly also moves the selected suggestion.
                TermBox(editor).Text = "v";
                Assert.Equal("validation", suggestions.SelectedItem);
                // The Down key is sent through the box's OnKeyDown by reflection; here it leaves
                // the selection on validation.
                Call(TermBox(editor), "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.Equal("validation", suggestions.SelectedItem);
                Click(Field<ToolStripButton>(editor, "mitemVietKeyMode"));
                Click(Field<ToolStripButton>(editor, "mitemTelex"));
                TermBox(editor).Text = "";
                // Enter takes the selected suggestion: the list hides, the box gets the whole word
                // and the first part gets its Vietnamese meaning.
                Type(TermBox(editor), "expiry\r");
                Assert.False(suggestions.Visible);
                Assert.Equal("expiry date", TermBox(editor).Text);
                Assert.Equal("hạn dùng", Block(editor, 0).GetText());
                ExitWithoutSaving(editor);
            });
        }

        [Fact]
        public void VietnameseIsTypedWithTheToolbarsInputMethods()
        {
            UseVietnameseEnglish();
            Edit("viên nén", editor =>
            {
                ComboBox term = TermBox(editor);
                term.Text = "";
                // In the input method the editor starts with, a digit after a letter adds a mark,
                // so thuo6c1 becomes thuốc.
                Type(term, "thuo6c1");
                Click(Field<ToolStripButton>(editor, "mitemTelex"));
                // After the Telex button, doubled letters and r add marks: giarm ddau becomes giảm
                // đau.
                Type(term, " giarm ddau");
                Assert.Equal("thuốc giảm đau", term.Text);
                Click(Field<ToolStripButton>(editor, "mitemVietKeyMode"));
                // This click turns conversion off, so dd stays as typed.
                Type(term, " dd\r");
                Assert.Equal("thuốc giảm đau dd", term.Text);

                // Turning conversion back on applies to a meaning part too: Telex turns Vieejt
                // into Việt.
                Click(Field<ToolStripButton>(editor, "mitemVietKeyMode"));
                RichTextBox translation = Field<RichTextBox>(Block(editor, 3), "tboxContent");
                Type(translation, "Vieejt Nam");
                Assert.Equal("Việt Nam", translation.Text);
                ExitWithoutSaving(editor);
            });
        }

        [Fact]
        public void EnglishSpellCheckingMarksMisspeltWordsRed()
        {
            // The spell checker and the check-as-typing switch are static on ContentItemUC, so the
            // finally block resets them for later tests.
            try
            {
                Edit("tablet", editor =>
                {
                    NewTerm(editor, "asprin");
                    RichTextBox definition = Field<RichTextBox>(Block(editor, 1), "tboxContent");
                    // Two misspelt words and a correct one between them, at known offsets:
                    // salicylatte at 2, drug at 14, pilll at 19.
                    definition.Text = "A salicylatte drug pilll";
                    // On at first; off turns the checking menu items off, and on again
                    ToolStripMenuItem turnOn = Field<ToolStripMenuItem>(editor, "mitemTurnOnSpellChecker");
                    Click(turnOn);
                    Assert.False(Field<ToolStripMenuItem>(editor, "mitemCheckSpell").Enabled);
                    Click(turnOn);
                    Assert.True(turnOn.Checked);
                    // The caret is put after pilll, the red word at the end of the text.
                    definition.Select(definition.TextLength, 0);
                    Click(Field<ToolStripMenuItem>(editor, "mitemCheckSpell"));
                    // The word list is read on the editor's timer, once this click is over
                    When(() => ContentItemUC.SpellChecker != null ? editor : null, form =>
                    {
                        // The misspelt term asprin is shown in red as well.
                        Assert.Equal(Color.Red, TermBox(editor).ForeColor);
                        // Offset 2 with length 11 is salicylatte, which is red; offset 14 with
                        // length 4 is drug, which is not.
                        definition.Select(2, 11);
                        Assert.Equal(Color.Red, definition.SelectionColor);
                        definition.Select(14, 4);
                        Assert.NotEqual(Color.Red, definition.SelectionColor);
                        // Checked with the caret after a red word at its end, the box can still be emptied
                        EmptyAndPaint(definition);

                        // Turns on checking as the user types.
                        Click(Field<ToolStripMenuItem>(editor, "mitemCheckSpellAsTyping"));
                        // Set again: in a box emptied by deleting, Mono's Find no longer finds whole words
                        definition.Text = "A salicylatte drug";
                        definition.Select(definition.TextLength, 0);
                        Type(definition, " pilll");
                        // Space is sent through OnKeyDown by reflection, as a typed space would
                        // be, so the word just typed is checked: offset 19 with length 5 is pilll.
                        Call(definition, "OnKeyDown", new KeyEventArgs(Keys.Space));
                        definition.Select(19, 5);
                        Assert.Equal(Color.Red, definition.SelectionColor);
                        EmptyAndPaint(definition);
                        ExitWithoutSaving(editor);
                    });
                });
            }
            finally
            {
                ContentItemUC.checkAsTyping = false;
                ContentItemUC.SpellChecker = null;
            }
        }
    }
}

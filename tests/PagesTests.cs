/*
 * Drives the running signer window through its page tools, printing, attachments, security,
 * preferences and settings, and checks each result by reading the written PDFs back with
 * iTextSharp. A test copies the sample PDF and starts the window on it. It then queues answers for
 * the dialogs that the next click will open, clicks, and asserts on values captured inside those
 * answers, on the window's private fields and on the file on disk. An answer must be queued before
 * the click that shows its dialog. Answers for message boxes raised by a dialog's button are
 * queued inside that dialog's handler, just before the press. Every test ends in Close, which
 * clears the unsaved-changes flag and refuses leftover prompts so the next test starts with no
 * window open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace SignTool.Tests
{
    /// <summary>Page tools, printing, attachments, Secure Document, Preferences and Settings on the sample PDF.</summary>
    public class PagesTests
    {
        /// <summary>
        /// Absolute folder where the program keeps its signer list and stamp images; the
        /// Preferences test deletes and rewrites files under it, so the test account must be able
        /// to write there.
        /// </summary>
        internal const string DataFolder = "/usr/share/ixsaLia Signer Duo/ixsaLia Signer/";

        /// <summary>A user-visible text of the program.</summary>
        static string Text(string key) => (string)typeof(PDFSigner).Assembly.GetType("SignTool.ResourceSigner")
            .GetProperty(key, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null, null);

        /// <summary>
        /// Opens the file only to read its page count.
        /// </summary>
        static int Pages(string file)
        {
            PdfReader reader = new PdfReader(file);
            // The finally closes the reader even when reading throws, so the file is not left open
            // while the program rewrites it.
            try { return reader.NumberOfPages; } finally { reader.Close(); }
        }

        /// <summary>The page's content with the content of the forms it draws (imported pages).</summary>
        static string PageText(string file, int page)
        {
            PdfReader reader = new PdfReader(file);
            try
            {
                // The raw content stream is decoded as ASCII: good enough for comparing pages as
                // strings and for finding literal text such as "OTHER PAGE", not for rendering.
                var text = new StringBuilder(Encoding.ASCII.GetString(reader.GetPageContent(page)));
                // Pages copied from another document may draw their content through form XObjects,
                // so those are read as well; the null-conditionals cover a page without resources
                // or without XObjects.
                PdfDictionary xobjects = reader.GetPageN(page).GetAsDict(PdfName.Resources)?.GetAsDict(PdfName.Xobject);
                // Keys are copied to a list, and an empty list stands in when there are no
                // XObjects; only entries that resolve to streams have their bytes appended.
                foreach (PdfName name in xobjects?.Keys.ToList() ?? new System.Collections.Generic.List<PdfName>())
                    if (PdfReader.GetPdfObject(xobjects.Get(name)) is PrStream s) text.Append(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(s)));
                return text.ToString();
            }
            finally { reader.Close(); }
        }

        /// <summary>A one-page PDF whose page shows the text.</summary>
        static string OtherPdf(string text)
        {
            // The path from TestApp.CopyOf is used only for its folder; other.pdf is written
            // beside the test copies and overwritten on each call.
            string file = Path.Combine(Path.GetDirectoryName(TestApp.CopyOf()), "other.pdf");
            // A5 page size, so the page differs from the sample's pages when it is inserted or
            // replaced.
            var doc = new Document(PageSize.A5);
            // The writer takes the stream and closes it when the document closes, so the file is
            // complete and free once the method returns.
            PdfWriter.GetInstance(doc, new FileStream(file, FileMode.Create));
            doc.Open();
            doc.Add(new Paragraph(text));
            doc.Close();
            return file;
        }

        /// <summary>Answers the next file dialog with the path.</summary>
        internal static TestApp.Answered AnswerFileDialog(string path) => TestApp.Answer("DialogForm", d =>
        {
            // The file-name box has no usable name, so it is found by position: the combo box
            // whose top is nearest the "File name:" label; Single throws if the label's text
            // differs, for example in another UI language.
            Label label = d.Controls.OfType<Label>().Single(l => l.Text == "File name:");
            d.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
            // Accepting through AcceptButton takes the same path as pressing Enter in the dialog.
            d.AcceptButton.PerformClick();
        });

        /// <summary>Adds a text comment with the Text Comment tool and retypes it in place, without leaving its box.</summary>
        static void RetypedComment(PDFSigner f)
        {
            // Selects the Text Comment tool; the form it opens is answered by the handler queued
            // next, before the drag that opens it.
            TestApp.Click(f, "hToolTextAnnotation");
            TestApp.Answer("TextAnnotationForm", d =>
            {
                TestApp.Get<TextBox>(d, "txtComments").Text = "First text";
                TestApp.Get<Button>(d, "btnOK").PerformClick();
            });
            // Dragging from (60,500) to (260,560) marks a 200 by 60 box on the page picture for
            // the comment.
            AnnotationTests.Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 60, 500);
            AnnotationTests.Mouse(f, "_innerpic_MouseMove", MouseButtons.Left, 260, 560);
            AnnotationTests.Mouse(f, "_innerpic_MouseUp", MouseButtons.Left, 260, 560);
            // Once the form is accepted, the comment shows as a TextBox placed on the page
            // picture; Single means exactly one box may carry the first text.
            TextBox box = TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(b => b.Text == "First text");
            box.Text = "Retyped text";
            // Raising KeyDown directly makes the window treat the box as edited while focus stays
            // in it, so the retyped text is never committed by leaving the box.
            TestApp.Call(f, "textAnnot_KeyDown", box, new KeyEventArgs(Keys.T));
        }

        /// <summary>The text comments of page 1 of a file (opened with its open password, if any).</summary>
        static string[] Comments(string file, string password = null) =>
            AnnotationTests.Annots(file, PdfName.Freetext, password).Select(a => a.GetAsString(PdfName.Contents).ToUnicodeString()).ToArray();

        static void Close(PDFSigner f)
        {
            // Clearing _dirty skips the save-document prompt.
            TestApp.Set(f, "_dirty", false);
            // Edits still held in a box are asked about on closing: they are dropped.
            var ask = TestApp.AnswerMessageBox(DialogResult.No);
            f.Close();
            // Pump lets the close and any prompt it raises run before the answer is withdrawn.
            TestApp.Pump();
            // Stop withdraws the answer if nothing used it, so it cannot answer a dialog in the
            // next test.
            ask.Stop();
        }

        [Fact]
        public void ExtractPages_2To2_WritesAndShowsNewFile_RefusesFromPagePastEnd()
        {
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                // Holds the refusal text read inside the dialog handler, checked after the click
                // returns.
                string refused = null;
                var dlg = TestApp.Answer("ExtractPagesForm", d =>
                {
                    // From 3 to 3 lies past the end of the two-page sample, so OK must be refused.
                    TestApp.Get<TextBox>(d, "txtFrom").Text = "3";
                    TestApp.Get<TextBox>(d, "txtTo").Text = "3";
                    // Queued before OK so the refusal box is answered; its text is then read from
                    // msgbox_text.
                    var msg = TestApp.AnswerMessageBox(DialogResult.OK);
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                    refused = TestApp.Get<string>(msg.Form, "msgbox_text");
                    // A valid range of 2 to 2 then lets the dialog finish.
                    TestApp.Get<TextBox>(d, "txtFrom").Text = "2";
                    TestApp.Get<TextBox>(d, "txtTo").Text = "2";
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                TestApp.Click(f, "mnuToolsExtractPages");
                Assert.True(dlg.Done);
                Assert.Contains(Text("Common_MSG_END_PageNoError"), refused);
                // _orgPDFFile now names the extracted file, which shows the window switched to it.
                string extracted = TestApp.Get<string>(f, "_orgPDFFile");
                Assert.EndsWith("_2-2.pdf", extracted);
                Assert.Equal(1, Pages(extracted));
                // The one extracted page must have the same content as page 2 of the source.
                Assert.Equal(PageText(file, 2), PageText(extracted, 1));
            }
            finally { Close(f); }
        }

        [Fact]
        public void DeleteInsertReplacePages_LeaveExpectedPagesInOrder()
        {
            string file = TestApp.CopyOf();
            string other = OtherPdf("OTHER PAGE");
            string page1 = PageText(file, 1);
            PDFSigner f = TestApp.Start(file);
            try
            {
                // _pdfFile is the working copy the page tools rewrite, not the opened file.
                string working = TestApp.Get<string>(f, "_pdfFile");
                // A value still in its box when a page tool runs is kept.
                Func<TextBox> name = () => TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(c => c.Tag.ToString().EndsWith(";Name"));
                name().Text = "Typed Value";
                // Pressing E without leaving the box leaves the value uncommitted while the page
                // tool runs.
                TestApp.Call(f, "txtBox_KeyDown", name(), new KeyEventArgs(Keys.E));
                // The replacement document is picked through a file dialog, so its answer is
                // queued first.
                var open = AnswerFileDialog(other);
                var rep = TestApp.Answer("ReplacePagesForm", d =>
                {
                    // Replaces page 2 through 2 of the working copy with page 1 of other.pdf.
                    TestApp.Get<TextBox>(d, "txtFromOriginal").Text = "2";
                    TestApp.Get<TextBox>(d, "txtToOriginal").Text = "2";
                    TestApp.Get<TextBox>(d, "txtPageReplacement").Text = "1";
                    // Confirms the replacement when asked.
                    var yes = TestApp.AnswerMessageBox(DialogResult.Yes);
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                TestApp.Click(f, "mnuToolsReplacePages");
                Assert.True(open.Done && rep.Done);
                // A one-for-one replacement keeps two pages, with other.pdf's page second.
                Assert.Equal(2, Pages(working));
                Assert.Contains("OTHER PAGE", PageText(working, 2));
                // The typed value survives on screen and in the rewritten file's Name field.
                Assert.Equal("Typed Value", name().Text);
                PdfReader reader = new PdfReader(working);
                Assert.Equal("Typed Value", reader.AcroFields.GetField("Name"));
                reader.Close();

                open = AnswerFileDialog(other);
                var ins = TestApp.Answer("InsertPagesForm", d =>
                {
                    // With these choices the other page goes in front: pages become [other, page
                    // 1, other].
                    TestApp.Get<RadioButton>(d, "rdoFirst").Checked = true;
                    TestApp.Get<ComboBox>(d, "cmbLocation").SelectedIndex = 0;
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                TestApp.Click(f, "mnuToolsInsertPages");
                Assert.True(open.Done && ins.Done);
                Assert.Equal(3, Pages(working));
                Assert.Contains("OTHER PAGE", PageText(working, 1));
                Assert.Equal(page1, PageText(working, 2));

                var del = TestApp.Answer("DeletePagesForm", d =>
                {
                    // Only To is set, to 1; with From left as shown, page 1 is deleted, leaving
                    // [page 1, other].
                    TestApp.Get<TextBox>(d, "txtTo").Text = "1";
                    var yes = TestApp.AnswerMessageBox(DialogResult.Yes);
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                TestApp.Click(f, "mnuToolsDeletePages");
                Assert.True(del.Done);
                Assert.Equal(2, Pages(working));
                Assert.Equal(page1, PageText(working, 1));
                // The working copy differs from the opened file, so the window must still mark it
                // unsaved.
                Assert.True(TestApp.Get<bool>(f, "_dirty"));
            }
            finally { Close(f); }
        }

        /// <summary>Needs a printer: CUPS with a queue (see README); Mono refuses to print, even to a preview, without one.</summary>
        [Fact]
        public void Print_ChosenPageReachesThePrintDocumentRendered()
        {
            // Stops early with a readable message when no printer queue exists.
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "no printer installed");
            PDFSigner f = TestApp.Start(TestApp.CopyOf());
            try
            {
                RetypedComment(f);
                // PreviewPrintController renders the printed pages to images the test can inspect,
                // without a paper job.
                var controller = new PreviewPrintController();
                var dlg = TestApp.Answer("DialogForm", d =>
                {
                    // The controller is swapped in while the print dialog is showing, after the
                    // window has set up its PrintDocument and before printing starts.
                    TestApp.Get<PrintDocument>(f, "_printDocument").PrintController = controller;
                    var range = d.Controls.Cast<Control>().Single(c => c.Text == "Print range");
                    // The ampersand in "Pa&ges" marks the keyboard mnemonic and is part of the
                    // control's text.
                    range.Controls.OfType<RadioButton>().Single(r => r.Text == "Pa&ges").Checked = true;
                    // Both boxes of the range, From and To, are set to 2, so only page 2 is
                    // printed.
                    foreach (TextBox box in range.Controls.OfType<TextBox>()) box.Text = "2";
                    d.AcceptButton.PerformClick();
                });
                TestApp.Click(f, "mnuFilePrint");
                Assert.True(dlg.Done);
                // What is printed is the working copy, with the comment as retyped.
                Assert.Equal(new[] { "Retyped text" }, Comments(TestApp.Get<string>(f, "_pdfFile")));
                // Exactly one page image must have been produced.
                PreviewPageInfo[] printed = controller.GetPreviewPageInfo();
                Assert.Single(printed);
                // The page is scaled to 200 by 280 and scanned pixel by pixel, index i giving x =
                // i % 200 and y = i / 200; one pixel with red under 128 shows the page is not
                // blank.
                using (var bmp = new Bitmap(printed[0].Image, 200, 280))
                    Assert.Contains(Enumerable.Range(0, 200 * 280).Select(i => bmp.GetPixel(i % 200, i / 200)), c => c.R < 128);
            }
            finally { Close(f); }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("contraseña")]
        public void PrintPreview_ShowsPage1AndPagesThrough_PrintsTheShownPage(string openPassword)
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "no printer installed");
            string file = TestApp.CopyOf();
            // The null case runs on the plain sample; the other case first secures the copy.
            if (openPassword != null)
            {
                // Secured with a non-ASCII open password, which is its permissions password too.
                byte[] plain = File.ReadAllBytes(file);
                using (FileStream output = new FileStream(file, FileMode.Create))
                    PdfEncryptor.Encrypt(new PdfReader(plain), output, Encoding.UTF8.GetBytes(openPassword), Encoding.UTF8.GetBytes(openPassword), 0, true);
                // The program asks for the password on opening, so the answer is queued before
                // Start.
                TestApp.Answer("Form", d => { d.Controls["txtPassword"].Text = openPassword; d.AcceptButton.PerformClick(); });
            }
            PDFSigner f = TestApp.Start(file);
            try
            {
                // (Retyped in place, a comment rewrites the secured file unencrypted: that case has none.)
                if (openPassword == null) RetypedComment(f);
                string[] previewed = null;
                int first = -1, next = -1;
                System.Drawing.Image firstImage = null, nextImage = null;
                string[] preselected = null;
                // One controller takes the print of the shown page and the other the print of all
                // pages, so their page counts can be checked apart.
                PreviewPrintController controller = new PreviewPrintController(), all = new PreviewPrintController();
                var dlg = TestApp.Answer("PrintPreviewForm", d =>
                {
                    // Reads the comments of the file the preview itself loaded, using the same
                    // password.
                    previewed = Comments(TestApp.Get<string>(d, "_pdfFileName"), openPassword);
                    var pages = TestApp.Get<ToolStripComboBox>(d, "hToolcmbNavigation");
                    // A preview that could not read the document is closed once shown (this may run during its Load).
                    if (pages.Items.Count == 0) { d.Shown += delegate { d.Close(); }; d.Close(); return; }
                    // The selected entry of the page list is the shown page, 0-based.
                    first = pages.SelectedIndex;
                    firstImage = TestApp.Get<PictureBox>(d, "_innerpic").Image;
                    // Calls the Next Page handler directly, as a click on its button would.
                    TestApp.Call(d, "hToolNextPage_Click", d, EventArgs.Empty);
                    next = pages.SelectedIndex;
                    nextImage = TestApp.Get<PictureBox>(d, "_innerpic").Image;
                    // The preview's own Print: the page shown is preselected, and it is printed.
                    TestApp.Answer("DialogForm", p =>
                    {
                        TestApp.Get<PrintDocument>(d, "_printDocument").PrintController = controller;
                        var range = p.Controls.Cast<Control>().Single(c => c.Text == "Print range");
                        preselected = range.Controls.OfType<RadioButton>().Where(r => r.Checked).Select(r => r.Text)
                            .Concat(range.Controls.OfType<TextBox>().Select(b => b.Text)).ToArray();
                        p.AcceptButton.PerformClick();
                    });
                    // The print-dialog answer above is queued before this press opens the dialog.
                    TestApp.Get<ToolStripButton>(d, "hToolPrint").PerformClick();
                    // All prints every page.
                    TestApp.Answer("DialogForm", p =>
                    {
                        TestApp.Get<PrintDocument>(d, "_printDocument").PrintController = all;
                        p.Controls.Cast<Control>().Single(c => c.Text == "Print range").Controls.OfType<RadioButton>().Single(r => r.Text == "&All").Checked = true;
                        p.AcceptButton.PerformClick();
                    });
                    TestApp.Get<ToolStripButton>(d, "hToolPrint").PerformClick();
                    d.Close();
                });
                // Any message box during the preview is answered and recorded, so a read error
                // shows up in the assert below with its text.
                var error = TestApp.AnswerMessageBox(DialogResult.OK);
                TestApp.Click(f, "vToolPrintPreview");
                error.Stop();
                Assert.False(error.Done, error.Text);
                Assert.True(dlg.Done);
                // Index 0 then 1: the preview opens on page 1 and Next moves to page 2 with a new
                // image.
                Assert.Equal(0, first);
                Assert.Equal(1, next);
                Assert.NotNull(firstImage);
                Assert.NotSame(firstImage, nextImage);
                // After Next the print dialog opens with Pages selected and 2 in both range boxes:
                // the shown page.
                Assert.Equal(new[] { "Pa&ges", "2", "2" }, preselected);
                Assert.Single(controller.GetPreviewPageInfo());
                // All prints both pages of the two-page sample.
                Assert.Equal(2, all.GetPreviewPageInfo().Length);
                // The secured copy has no comment, since none is typed in that case.
                Assert.Equal(openPassword == null ? new[] { "Retyped text" } : new string[0], previewed);
            }
            finally { Close(f); }
        }

        [Fact]
        public void Attachments_AttachViewDelete_AttachRefusedOnSignedDocument()
        {
            PDFSigner f = TestApp.Start(TestApp.CopyOf());
            try
            {
                // A unique name keeps repeated runs from meeting an earlier attachment or
                // temporary file of the same name.
                string note = Path.Combine(Path.GetDirectoryName(TestApp.CopyOf()), "note-" + Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(note, "attached text");
                // Opens the attachments panel whose buttons are used below.
                TestApp.Click(f, "vToolAttachments");
                var open = AnswerFileDialog(note);
                // Attach asks for the file through a file dialog, answered above.
                TestApp.Get<Button>(f, "_btnAttach").PerformClick();
                TestApp.Pump();
                Assert.True(open.Done);
                TreeView tree = TestApp.Get<TreeView>(f, "_tvAttachTreeView");
                // The attachment appears as the only child of the first root node, under its file
                // name.
                Assert.Equal(Path.GetFileName(note), tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);

                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                // Where no program opens the file, View ends in an error box.
                var noViewer = TestApp.AnswerMessageBox(DialogResult.Yes);
                TestApp.Get<Button>(f, "_btnView").PerformClick();
                TestApp.Pump();
                // View writes the attachment into the temporary folder under its own name before
                // trying to open it.
                Assert.Equal("attached text", File.ReadAllText(Path.Combine(Path.GetTempPath(), Path.GetFileName(note))));

                // If the error box used the pending answer, a fresh Yes is queued for the delete
                // confirmation; otherwise the unused answer serves.
                var yes = noViewer.Done ? TestApp.AnswerMessageBox(DialogResult.Yes) : noViewer;
                TestApp.Get<Button>(f, "_btnDelete").PerformClick();
                TestApp.Pump();
                Assert.True(yes.Done);
                Assert.Empty(TestApp.Get<TreeView>(f, "_tvAttachTreeView").Nodes[0].Nodes);

                // Marks the document signed without signing it.
                TestApp.Set(f, "_isDocumentSigned", true);
                // Clicking the tool twice hides and shows the panel again, so its buttons are set
                // from the signed flag.
                TestApp.Click(f, "vToolAttachments");
                TestApp.Click(f, "vToolAttachments");
                Assert.False(TestApp.Get<Button>(f, "_btnAttach").Enabled);
            }
            finally { Close(f); }
        }

        [Fact]
        public void SecureDocument_WritesFileThatNeedsItsOpenPassword_ReopenedItAllowsWhatItsPermissionsGrant()
        {
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                // Holds the answer for the completion box, queued inside the dialog handler.
                TestApp.Answered done = null;
                var dlg = TestApp.Answer("SecureDocForm", d =>
                {
                    TestApp.Get<TextBox>(d, "txtOpenPassword").Text = "open1";
                    TestApp.Get<TextBox>(d, "txtPermissionsPassword").Text = "perm1";
                    // "All allowed except extract pages", no printing.
                    TestApp.Get<ComboBox>(d, "cmbChangesAllowed").SelectedIndex = 4;
                    // Confirms the securing step when asked.
                    var yes = TestApp.AnswerMessageBox(DialogResult.Yes);
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                    // Queued after OK returns, ready for the box that reports the file was
                    // written.
                    done = TestApp.AnswerMessageBox(DialogResult.OK);
                });
                TestApp.Click(f, "mnuFileSecureDoc");
                Assert.True(dlg.Done && done.Done);
                // Without the open password the secured file cannot be read.
                Assert.ThrowsAny<Exception>(() => new PdfReader(file));
                PdfReader reader = new PdfReader(file, Encoding.UTF8.GetBytes("open1"));
                Assert.Equal(2, reader.NumberOfPages);
                // Kept to show that later saves leave the permissions unchanged.
                int permissions = reader.Permissions;
                reader.Close();

                // Reopened with the open password: printing stays off (not granted), and so does
                // Delete Pages, whose full rewrite would drop the encryption.
                AnswerFileDialog(file);
                // Answers the password prompt raised when the secured file opens.
                TestApp.Answer("Form", d => { d.Controls["txtPassword"].Text = "open1"; d.AcceptButton.PerformClick(); });
                TestApp.Click(f, "hToolOpenFile");
                Assert.False(TestApp.Get<ToolStripItem>(f, "mnuFilePrint").Enabled);
                Assert.False(TestApp.Get<ToolStripItem>(f, "mnuToolsDeletePages").Enabled);
                // A field left unsaved asks again when the window closes: that second error box is answered too.
                var error = TestApp.Answer("MessageBoxForm", d => { TestApp.AnswerMessageBox(DialogResult.OK); d.DialogResult = DialogResult.OK; });
                // The Name field's box, found by its tag ending in ";Name".
                TextBox name = TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(c => c.Tag.ToString().EndsWith(";Name"));
                name.Text = "Alice";
                TestApp.Call(f, "txtBox_KeyDown", name, new KeyEventArgs(Keys.E));
                TestApp.Click(f, "hToolSave");
                error.Stop();
                Assert.False(error.Done, error.Text);
                // Insert Pages is accepted with its default choices.
                var ins = TestApp.Answer("InsertPagesForm", d => TestApp.Get<Button>(d, "btnOK").PerformClick());
                var open = AnswerFileDialog(OtherPdf("OTHER PAGE"));
                TestApp.Click(f, "mnuToolsInsertPages");
                Assert.True(open.Done && ins.Done);
                // Delete Pages stays disabled after an insert.
                Assert.False(TestApp.Get<ToolStripItem>(f, "mnuToolsDeletePages").Enabled);
                TestApp.Click(f, "hToolSave");
                reader = new PdfReader(file, Encoding.UTF8.GetBytes("open1"));
                // After saving: the typed name, three pages, still encrypted and with the same
                // permissions as first written.
                Assert.Equal(new object[] { "Alice", 3, true, permissions }, new object[] { reader.AcroFields.GetField("Name"), reader.NumberOfPages, reader.IsEncrypted(), reader.Permissions });
                reader.Close();
            }
            finally { Close(f); }
        }

        [Fact]
        public void Preferences_SavesSignersButNotAnEleventh_StampChoiceUsedByStampTool()
        {
            // Removing the signer list makes the window start with no stored signers.
            File.Delete(DataFolder + "ixsaLiaSigner.cfg");
            PDFSigner f = TestApp.Start(TestApp.CopyOf());
            // The registry values are captured so the finally block can restore them.
            var registry = new UpdateRegistry();
            var saved = registry.GetRegistryValues();
            string stamps = DataFolder + "Dynamic Stamps/";
            try
            {
                // A damaged signer list is reported; the other preferences still show as stored, unchanged.
                File.WriteAllText(DataFolder + "ixsaLiaSigner.cfg", "not xml");
                // Stores the comment preference as "1", which the dialog must show as a ticked
                // box.
                registry.SetRegistryValues(new Dictionary<string, object> { ["TextComment"] = "1" });
                bool asStored = false;
                TestApp.Answered first = null;
                // The Preferences answer is queued inside the damaged-list box's handler, ready
                // for the form that opens after the box; it checks the stored value shows and
                // nothing is marked changed.
                var damaged = TestApp.Answer("MessageBoxForm", m => { first = TestApp.Answer("PreferencesForm", d => { asStored = TestApp.Get<CheckBox>(d, "chkEditComment").Checked && !TestApp.Get<bool>(d, "_dirty"); d.Close(); }); m.DialogResult = DialogResult.OK; });
                TestApp.Click(f, "mnuToolsPreferences");
                Assert.True(damaged.Done && first.Done && asStored);
                // Deleted again so the next opening starts with an empty signer list.
                File.Delete(DataFolder + "ixsaLiaSigner.cfg");

                string refused = null, image = Path.Combine(Path.GetTempPath(), "background.png");
                bool kept = false;
                var dlg = TestApp.Answer("PreferencesForm", d =>
                {
                    // Eleven signers are added; refused is overwritten each time, so it ends with
                    // the text shown for the eleventh.
                    for (int i = 1; i <= 11; i++)
                    {
                        TestApp.Get<TextBox>(d, "txtFirstName").Text = "Signer" + i;
                        TestApp.Get<TextBox>(d, "txtLastName").Text = "Test";
                        var msg = TestApp.AnswerMessageBox(DialogResult.OK);
                        TestApp.Get<Button>(d, "btnAddSigner").PerformClick();
                        refused = TestApp.Get<string>(msg.Form, "msgbox_text");
                    }
                    TestApp.Get<RadioButton>(d, "radioDynamicStamp").Checked = true;
                    TestApp.Get<TextBox>(d, "txtField1").Text = "Checked";
                    // A new background image with a refused value keeps the stamp image already stored.
                    Directory.CreateDirectory(stamps);
                    // An empty placeholder for a stamp image already stored.
                    File.WriteAllText(stamps + "stored.png", "");
                    // A blank 400 by 200 PNG to offer as a new background image.
                    new Bitmap(400, 200).Save(image, System.Drawing.Imaging.ImageFormat.Png);
                    TextBox points = TestApp.Get<TextBox>(d, "txtSignaturePoints"), background = TestApp.Get<TextBox>(d, "txtBackgrondImagePath");
                    // The points value shown is kept, to be restored after the refused attempt.
                    string minimum = points.Text;
                    background.Text = image;
                    // An empty points value is refused on OK.
                    points.Text = "";
                    var pointsRefused = TestApp.AnswerMessageBox(DialogResult.OK);
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                    // True only if the refusal box appeared and the stored image is still in
                    // place.
                    kept = pointsRefused.Done && File.Exists(stamps + "stored.png");
                    background.Text = "";
                    points.Text = minimum;
                    // Accepts again with the background cleared and the points restored.
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                TestApp.Click(f, "mnuToolsPreferences");
                Assert.True(dlg.Done && kept);
                Assert.Contains(Text("Preferences_MSG_MaxSignerCount"), refused);
                // Only ten signers reach the saved list.
                Assert.Equal(10, System.Xml.Linq.XElement.Load(DataFolder + "ixsaLiaSigner.cfg").Elements("Signer").Count());

                TestApp.Click(f, "hToolStamp");
                PictureBox page = TestApp.Get<PictureBox>(f, "_innerpic");
                // With the Stamp tool, a left click at (50,50) places a stamp using the chosen
                // dynamic stamp.
                TestApp.Call(f, "_innerpic_MouseDown", page, new MouseEventArgs(MouseButtons.Left, 1, 50, 50, 0));
                TestApp.Pump();
                PdfReader reader = new PdfReader(TestApp.Get<string>(f, "_pdfFile"));
                PdfArray annots = reader.GetPageN(1).GetAsArray(PdfName.Annots);
                // Page 1 must hold a Stamp annotation whose Contents is "Dynamic".
                Assert.Contains(Enumerable.Range(0, annots.Size).Select(i => annots.GetAsDict(i)),
                    a => PdfName.Stamp.Equals(a.Get(PdfName.Subtype)) && a.GetAsString(PdfName.Contents).ToString() == "Dynamic");
                reader.Close();
            }
            finally
            {
                // Restores the registry and removes the signer list and stamp folder, whatever the
                // test's outcome.
                registry.SetRegistryValues(saved);
                File.Delete(DataFolder + "ixsaLiaSigner.cfg");
                if (Directory.Exists(stamps)) Directory.Delete(stamps, true);
                Close(f);
            }
        }

        [Fact]
        public void Settings_DefaultZoomIsUsedAtNextStart()
        {
            var registry = new UpdateRegistry();
            var saved = registry.GetRegistryValues();
            PDFSigner f = TestApp.Start();
            try
            {
                var dlg = TestApp.Answer("frmSettings", d =>
                {
                    // Picks 150% as the default zoom.
                    TestApp.Get<ComboBox>(d, "cmbZoomOptions").SelectedItem = "150%";
                    TestApp.Get<Button>(d, "btnOk").PerformClick();
                });
                TestApp.Click(f, "mnuToolsSettings");
                Assert.True(dlg.Done);
                // Closing and starting again makes the zoom come from the stored settings, not
                // from the window that was changed.
                Close(f);
                f = TestApp.Start();
                Assert.Equal("150%", TestApp.Get<ToolStripComboBox>(f, "hToolcmbZoom").Text);
            }
            finally
            {
                // Restores the registry values captured at the start.
                registry.SetRegistryValues(saved);
                Close(f);
            }
        }
    

        [Fact]
        public void SendAsAttachment_SavesChangesFirst_EndsInErrorWithoutMailProgram()
        {
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                // The Name field's box, found by its tag ending in ";Name".
                TextBox name = TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(c => c.Tag.ToString().EndsWith(";Name"));
                name.Text = "Mailed";
                // Pressing D leaves the value uncommitted in its box when Send runs.
                TestApp.Call(f, "txtBox_KeyDown", name, new KeyEventArgs(Keys.D));
                TestApp.Answered error = null;
                // Answers Yes to the save question; inside its handler the answer for the
                // following error box is queued.
                TestApp.Answer("MessageBoxForm", d => { error = TestApp.AnswerMessageBox(DialogResult.OK); d.DialogResult = DialogResult.Yes; });
                TestApp.Click(f, "mnuFileSendAsAttachment");
                // The error text must mention MAPI, matched in lowercase.
                Assert.Contains("mapi", TestApp.Get<string>(error.Form, "msgbox_text").ToLowerInvariant());
                var reader = new PdfReader(file);
                // The original file holds the typed value, saved before the mail attempt.
                Assert.Equal("Mailed", reader.AcroFields.GetField("Name"));
                reader.Close();
            }
            finally { Close(f); }
        }
    }
}

/*
 * Drives PDFSigner the way a user would, through the TestApp helpers: each test opens a fresh copy
 * of the sample, clicks menu items and buttons, and reads private fields by reflection to check
 * the result. The form shows a working copy held in _pdfFile, separate from _orgPDFFile, and the
 * tests expect that copy to be deleted on close. A dialog answer must be set up before the click
 * that opens the dialog, because a modal dialog keeps Click from returning until the dialog
 * closes. Edits go into the working copy, so only Save or Save As carries them to disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;
using static SignTool.Tests.TestApp;

namespace SignTool.Tests
{
    /// <summary>The viewer jobs: open, navigate, zoom, save, save as, close, exit, recent files.</summary>
    public class ViewerTests
    {
        /// <summary>Answers the file dialog of Mono (a DialogForm) with the given path.</summary>
        static Answered AnswerFileDialog(string path) => Answer("DialogForm", f =>
        {
            // The exact-type test skips ComboBox subclasses, and the last plain ComboBox is taken
            // as the file name box.
            f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
            // The same handler serves both open and save dialogs, so either caption is accepted;
            // First throws if neither button is there.
            f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        });

        /// <summary>
        /// Zero-based, so page one reads as 0.
        /// </summary>
        static int Page(PDFSigner form) => Get<ToolStripComboBox>(form, "hToolcmbNavigation").SelectedIndex;
        /// <summary>
        /// Its Image is null while no document is open.
        /// </summary>
        static PictureBox Picture(PDFSigner form) => Get<PictureBox>(form, "_innerpic");

        /// <summary>Writes a value into a field of the working copy, as an edit of the document would.</summary>
        static void EditWorkingCopy(PDFSigner form, string value)
        {
            // The edit goes into the working copy, not the original, so the original changes only
            // when the form saves.
            string working = Get<string>(form, "_pdfFile");
            PdfReader reader = new PdfReader(working);
            // The stamper writes into memory rather than into the file being read, and the bytes
            // reach disk only after the stamper and the reader are closed.
            MemoryStream output = new MemoryStream();
            PdfStamper stamper = new PdfStamper(reader, output);
            stamper.AcroFields.SetField("Reference", value);
            // Closing the stamper is what completes the PDF in the stream.
            stamper.Close();
            reader.Close();
            File.WriteAllBytes(working, output.ToArray());
            // Call looks the method up by name and argument count; the test then expects Save to
            // be enabled.
            Call(form, "SetDirtyFlag");
        }

        static string FieldOf(string file)
        {
            PdfReader reader = new PdfReader(file);
            // The finally block closes the reader even when the read fails.
            try { return reader.AcroFields.GetField("Reference"); } finally { reader.Close(); }
        }

        [Fact]
        public void OpenFromArgumentShowsPageOne()
        {
            string file = CopyOf();
            PDFSigner form = Start(file);
            string working = Get<string>(form, "_pdfFile");
            // The working copy must exist and must not be the opened file itself.
            Assert.True(File.Exists(working) && working != file);
            Assert.Equal(0, Page(form));
            // The sample has two pages, so the list holds two entries and the page label ends in
            // 2.
            Assert.Equal(2, Get<ToolStripComboBox>(form, "hToolcmbNavigation").Items.Count);
            Assert.EndsWith("2", Get<ToolStripLabel>(form, "hToollblPageNo").Text);
            Assert.Contains("sample.pdf", form.Text);
            Assert.NotNull(Picture(form).Image);
            Assert.True(Picture(form).Visible && Get<SplitContainer>(form, "_splitter1").Visible);
            form.Close();
            // Closing the form deletes the working copy.
            Assert.False(File.Exists(working));
        }

        [Fact]
        public void OpenThroughFileMenuAndDialog()
        {
            string file = CopyOf();
            PDFSigner form = Start();
            Assert.Null(Picture(form).Image);
            // Set up before the click: the dialog is modal and is answered from a timer tick while
            // it runs.
            Answered dialog = AnswerFileDialog(file);
            Click(form, "mnuFileOpen");
            Assert.True(dialog.Done);
            Assert.Equal(file, form._orgPDFFile);
            Assert.NotNull(Picture(form).Image);
            form.Close();
        }

        [Fact]
        public void NavigateWithButtonsAndPageList()
        {
            PDFSigner form = Start(CopyOf());
            Click(form, "hToolNextPage");
            Assert.Equal(1, Page(form));
            Click(form, "hToolPreviousPage");
            Assert.Equal(0, Page(form));
            Click(form, "hToolLastPage");
            Assert.Equal(1, Page(form));
            // With two pages the last is index 1, and Next is disabled there.
            Assert.False(Get<ToolStripButton>(form, "hToolNextPage").Enabled);
            Click(form, "hToolFirstPage");
            Assert.Equal(0, Page(form));
            Get<ToolStripComboBox>(form, "hToolcmbNavigation").SelectedIndex = 1;
            // Setting SelectedIndex directly needs a pump before the new page is shown.
            Pump();
            Assert.Equal(1, Page(form));
            form.Close();
        }

        [Fact]
        public void ZoomInOutAndFitWidth()
        {
            PDFSigner form = Start(CopyOf());
            ToolStripComboBox zoom = Get<ToolStripComboBox>(form, "hToolcmbZoom");
            int width = Picture(form).Width;
            Click(form, "hToolZoomIn");
            // From the starting 100%, the steps run 100 to 125, back to 100, then 75.
            Assert.Equal("125%", zoom.Text);
            Assert.True(Picture(form).Width > width);
            Click(form, "hToolZoomOut");
            Click(form, "hToolZoomOut");
            Assert.Equal("75%", zoom.Text);
            Assert.True(Picture(form).Width < width);
            zoom.SelectedIndex = 9;
            Click(form, "hToolZoomIn");
            // One zoom-in from index 9 is expected to show 400%.
            Assert.Equal("400%", zoom.Text);
            zoom.SelectedIndex = -1;
            zoom.Text = "";
            Click(form, "hToolZoomOut");
            // With no entry chosen and empty text, a zoom-out leaves the selection unset.
            Assert.Equal(-1, zoom.SelectedIndex);
            zoom.SelectedIndex = 11;
            Pump();
            int space = Get<SplitContainer>(form, "_splitter1").Panel2.ClientSize.Width;
            // For a panel 800 wide, the picture must be between 600 and 800 wide.
            Assert.InRange(Picture(form).Width, space * 3 / 4, space);
            form.Close();
        }

        [Fact]
        public void SaveWritesTheOriginal()
        {
            string file = CopyOf();
            PDFSigner form = Start(file);
            EditWorkingCopy(form, "SAVED-1");
            Assert.True(Get<ToolStripButton>(form, "hToolSave").Enabled);
            Click(form, "mnuFileSave");
            Assert.Equal("SAVED-1", FieldOf(file));
            // Saving clears the changed state, so Save is disabled again.
            Assert.False(Get<ToolStripButton>(form, "hToolSave").Enabled);
            form.Close();
        }

        [Fact]
        public void SaveAsWritesNewFileAndCaptionFollows()
        {
            string file = CopyOf();
            string target = Path.Combine(Path.GetDirectoryName(file), "copy-saved.pdf");
            PDFSigner form = Start(file);
            EditWorkingCopy(form, "SAVED-AS");
            Answered dialog = AnswerFileDialog(target);
            Click(form, "mnuFileSaveAs");
            Assert.True(dialog.Done);
            Assert.Equal("SAVED-AS", FieldOf(target));
            // Save As leaves the original with the value it had in the sample.
            Assert.Equal("REF-001", FieldOf(file));
            Assert.Contains("copy-saved.pdf", form.Text);
            Assert.Equal(target, form._orgPDFFile);
            form.Close();
        }

        [Fact]
        public void CloseLeavesTheGreyPanel()
        {
            PDFSigner form = Start(CopyOf());
            string working = Get<string>(form, "_pdfFile");
            Click(form, "mnuFileClose");
            Assert.False(Get<SplitContainer>(form, "_splitter1").Visible);
            Assert.True(Get<Panel>(form, "_pnlDefaultPanel").Visible);
            Assert.False(File.Exists(working));
            Assert.DoesNotContain("sample.pdf", form.Text);
            Assert.False(Get<ToolStripMenuItem>(form, "mnuFileClose").Enabled);
            form.Close();
        }

        [Fact]
        public void ExitAsksBeforeDroppingChanges()
        {
            string file = CopyOf();
            PDFSigner form = Start(file);
            EditWorkingCopy(form, "UNSAVED");
            // The first exit is cancelled and the form stays; the second answers No, so the form
            // closes without saving and the original keeps its value.
            Answered cancel = AnswerMessageBox(DialogResult.Cancel);
            Click(form, "mnuFileExit");
            Assert.True(cancel.Done);
            Assert.False(form.IsDisposed);
            Answered no = AnswerMessageBox(DialogResult.No);
            Click(form, "mnuFileExit");
            Assert.True(no.Done);
            Assert.True(form.IsDisposed);
            Assert.Equal("REF-001", FieldOf(file));
        }

        [Fact]
        public void RecentFilesListsAndReopens()
        {
            string file = CopyOf();
            PDFSigner form = Start(file);
            Click(form, "mnuFileClose");
            // The recent entry is found by its tooltip, which holds the full path, and its text
            // starts with "&1 " because it is first in the list.
            ToolStripMenuItem entry = Get<ToolStripMenuItem>(form, "mnuFile").DropDownItems.OfType<ToolStripMenuItem>().First(i => i.ToolTipText == file);
            Assert.StartsWith("&1 ", entry.Text);
            entry.PerformClick();
            Pump();
            Assert.True(File.Exists(Get<string>(form, "_pdfFile")));
            Assert.Contains("sample.pdf", form.Text);
            form.Close();
        }

        [Fact]
        public void MissingOrNonPdfFileIsReported()
        {
            // Set up before Start, since the message box opens while Start shows the form and
            // pumps.
            Answered missing = AnswerMessageBox(DialogResult.OK);
            PDFSigner form = Start(Path.Combine(Path.GetTempPath(), "no-such-file.pdf"));
            // The message text is read from the box's own msgbox_text field.
            Assert.Contains("no-such-file.pdf", Get<string>(missing.Form, "msgbox_text"));
            Assert.False(Get<SplitContainer>(form, "_splitter1").Visible);
            // CopyOf is used here only to get a fresh folder.
            string text = Path.Combine(Path.GetDirectoryName(CopyOf()), "not-a-pdf.pdf");
            File.WriteAllText(text, "plain text");
            Answered damaged = AnswerMessageBox(DialogResult.OK);
            AnswerFileDialog(text);
            Click(form, "mnuFileOpen");
            Assert.Contains("damaged", Get<string>(damaged.Form, "msgbox_text"));
            // A failed open leaves no working copy.
            Assert.Null(Get<string>(form, "_pdfFile"));
            form.Close();
        }
    }
}

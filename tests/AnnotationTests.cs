/*
 * Drives the PDFSigner form through the TestApp helpers to add, show, save and delete four kinds
 * of annotation on a copy of the sample. The tests run upright and with page 1 turned and cropped.
 * Each test sends tool clicks and mouse events in page units, and Px scales them to pixels of the
 * rendered page. Ink counts dark pixels to show that an annotation was drawn and later erased.
 * Annots and Shown read the file back with iTextSharp and map each annotation's rectangle into
 * top-left page units. Positions can therefore be compared with the click points under any
 * rotation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace SignTool.Tests
{
    /// <summary>Sticky notes, text comments, pencil ink and stamps on tests/data/sample.pdf, upright or with page 1 turned and cropped.</summary>
    public class AnnotationTests
    {
        /// <summary>The /Rotate of page 1 and whether it gets a crop box with a different margin on each side.</summary>
        public static TheoryData<int, bool> Pages => new TheoryData<int, bool> { { 0, false }, { 0, true }, { 90, false }, { 90, true }, { 180, true }, { 270, true } };

        /// <summary>A copy of the sample whose page 1 is turned and, if asked, cropped.</summary>
        static string CopyOf(int rotation, bool cropped)
        {
            // The sample is read into memory first so the PdfStamper can overwrite the same path
            // without the file still being open.
            string file = TestApp.CopyOf();
            PdfReader reader = new PdfReader(File.ReadAllBytes(file));
            // The rotation is written straight into page 1's dictionary, and the stamper below
            // writes the changed page back.
            reader.GetPageN(1).Put(PdfName.Rotate, new PdfNumber(rotation));
            // The crop box runs from (72, 50) to (540, 760), so the shown page loses a different
            // amount on each edge.
            if (cropped) reader.GetPageN(1).Put(PdfName.Cropbox, new PdfArray(new float[] { 72, 50, 540, 760 }));
            using (FileStream output = new FileStream(file, FileMode.Create)) new PdfStamper(reader, output).Close();
            reader.Close();
            return file;
        }

        /// <summary>A mouse event on the page at (x, y) page units from its top-left corner.</summary>
        internal static void Mouse(PDFSigner f, string handler, MouseButtons button, float x, float y)
        {
            // Page units are scaled to pixels of the picture box. Pump then processes queued
            // messages so the form's reaction has finished before the test goes on.
            TestApp.Call(f, handler, TestApp.Get<PictureBox>(f, "_innerpic"), new MouseEventArgs(button, 1, Px(f, x), Px(f, y), 0));
            TestApp.Pump();
        }

        /// <summary>
        /// Scales by the ratio of the shown page width to the PDF page width. For example, with 918
        /// pixels shown for 612 units, 100 units become 150 pixels.
        /// </summary>
        static int Px(PDFSigner f, float units) => (int)Math.Round(units * TestApp.Get<double>(f, "curPageWidth") / TestApp.Get<double>(f, "_pdfPageWidth"));

        /// <summary>Annotations of the subtype on page 1 of a file (opened with its open password, if any).</summary>
        internal static List<PdfDictionary> Annots(string file, PdfName subtype, string password = null)
        {
            // The open password is passed as UTF-8 bytes. A null password opens an unencrypted
            // file.
            PdfReader reader = new PdfReader(file, password == null ? null : System.Text.Encoding.UTF8.GetBytes(password));
            try
            {
                PdfArray annots = reader.GetPageN(1).GetAsArray(PdfName.Annots);
                var list = new List<PdfDictionary>();
                // The null check in the loop condition turns a page without /Annots into an empty
                // list.
                for (int i = 0; annots != null && i < annots.Size; i++)
                    if (subtype.Equals(annots.GetAsDict(i).Get(PdfName.Subtype))) list.Add(annots.GetAsDict(i));
                return list;
            }
            finally { reader.Close(); }
        }

        /// <summary>Non-white pixels of the shown page in a box given in page units.</summary>
        static int Ink(PDFSigner f, float x0, float y0, float x1, float y1)
        {
            // Reads the image the form has rendered. The upper bounds are exclusive, and a pixel
            // with brightness below 0.9 counts as ink.
            Bitmap page = (Bitmap)TestApp.Get<PictureBox>(f, "_innerpic").Image;
            int count = 0;
            for (int x = Px(f, x0); x < Px(f, x1); x++)
                for (int y = Px(f, y0); y < Px(f, y1); y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.9f) count++;
            return count;
        }

        /// <summary>The box of an annotation of page 1 on the shown (turned, cropped) page, in page units from its top-left corner.</summary>
        static RectangleF Shown(string file, PdfDictionary annot)
        {
            PdfReader reader = new PdfReader(file);
            try
            {
                // r is normalised so Left is less than Right and Bottom is less than Top,
                // whichever corner order the /Rect uses.
                iTextSharp.text.Rectangle c = reader.GetCropBox(1), r = PdfReader.GetNormalizedRectangle(annot.GetAsArray(PdfName.Rect));
                // PDF y grows upward, while shown y grows downward from the crop box's top-left
                // corner after turning. Upright, a rect with left 172 and top 690 in the crop box
                // (72, 50, 540, 760) shows at (100, 70). At 90 degrees the shown x comes from PDF
                // y, so the same crop box puts a rect with bottom 150 and left 172 at (100, 100).
                switch (reader.GetPageRotation(1))
                {
                    case 90: return RectangleF.FromLTRB(r.Bottom - c.Bottom, r.Left - c.Left, r.Top - c.Bottom, r.Right - c.Left);
                    case 180: return RectangleF.FromLTRB(c.Right - r.Right, r.Bottom - c.Bottom, c.Right - r.Left, r.Top - c.Bottom);
                    case 270: return RectangleF.FromLTRB(c.Top - r.Top, c.Right - r.Right, c.Top - r.Bottom, c.Right - r.Left);
                    default: return RectangleF.FromLTRB(r.Left - c.Left, c.Top - r.Top, r.Right - c.Left, c.Top - r.Bottom);
                }
            }
            finally { reader.Close(); }
        }

        /// <summary>Right-click on the item, then Delete in the properties menu, answering Yes.</summary>
        static void RightClickDelete(PDFSigner f, object control, string handler, float x, float y)
        {
            // The right-click goes to the handler of the control that owns the item. The menu it
            // opens is closed at once, and its Delete item is driven directly instead.
            TestApp.Call(f, handler, control, new MouseEventArgs(MouseButtons.Right, 1, Px(f, x), Px(f, y), 0));
            TestApp.Get<ContextMenuStrip>(f, "_contextProperties").Close();
            ToolStripItem delete = TestApp.Get<ToolStripItem>(f, "_deleteMnu");
            Assert.True(delete.Available && delete.Tag != null, "Delete offered");
            // The answer is registered before the click because the confirmation box is modal and
            // would otherwise block the test.
            var yes = TestApp.AnswerMessageBox(DialogResult.Yes);
            TestApp.Call(f, "contextMnuProperties_clicked", TestApp.Get<ContextMenuStrip>(f, "_contextProperties"), new ToolStripItemClickedEventArgs(delete));
            TestApp.Pump();
            Assert.True(yes.Done, "Delete confirmed");
        }

        static void Save(PDFSigner f)
        {
            TestApp.Click(f, "hToolSave");
            // Save must clear _dirty, which shows the write went through.
            Assert.False(TestApp.Get<bool>(f, "_dirty"));
        }

        static void Close(PDFSigner f)
        {
            // _dirty is cleared before closing so every test ends the same way, whatever it left
            // unsaved.
            TestApp.Set(f, "_dirty", false);
            f.Close();
            TestApp.Pump();
        }

        [Theory, MemberData(nameof(Pages))]
        public void StickyNote_IsAdded_ShowsItsTextWhenPointedAt_SavedAndDeleted(int rotation, bool cropped)
        {
            string file = CopyOf(rotation, cropped);
            PDFSigner f = TestApp.Start(file);
            try
            {
                // The blank count is taken before anything is added. It is compared again after
                // deletion to show the page was repainted without the note.
                int blank = Ink(f, 100, 120, 120, 140);
                TestApp.Click(f, "hToolComments");
                // Answer is set up before the click that opens the modal CommentsForm, and its
                // callback fills the text and confirms.
                var dlg = TestApp.Answer("CommentsForm", d =>
                {
                    TestApp.Get<TextBox>(d, "txtComments").Text = "Please check";
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 100, 120);
                Assert.True(dlg.Done, "text asked");
                Assert.True(Ink(f, 100, 120, 120, 140) > blank, "note shown on the page");

                // Moves to a point 5 units inside the note, which should show its text in the
                // hover popup.
                Mouse(f, "_innerpic_MouseMove", MouseButtons.None, 105, 125);
                ShowCommentsForm popup = TestApp.Get<ShowCommentsForm>(f, "_showCommentsFrm");
                Assert.True(popup.Visible, "note shown");
                Assert.Equal("Please check", popup.Comments);

                Save(f);
                PdfDictionary note = Annots(file, PdfName.Text).Single();
                Assert.Equal("Please check", note.GetAsString(PdfName.Contents).ToUnicodeString());
                // A tolerance of ±2 units covers rounding between pixels and page units.
                Assert.InRange(Shown(file, note).Left, 100 - 2, 100 + 2);
                Assert.InRange(Shown(file, note).Top, 120 - 2, 120 + 2);

                RightClickDelete(f, TestApp.Get<PictureBox>(f, "_innerpic"), "_innerpic_MouseDown", 105, 125);
                // Reads the form's working file rather than the saved copy, because the deletion
                // has not been saved.
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Text));
                Assert.Equal(blank, Ink(f, 100, 120, 120, 140));
            }
            finally { Close(f); }
        }

        [Fact]
        public void EmptyStickyNote_IsRefused()
        {
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                TestApp.Click(f, "hToolComments");
                TestApp.Answered refusal = null;
                bool stayedOpen = false;
                var dlg = TestApp.Answer("CommentsForm", d =>
                {
                    refusal = TestApp.AnswerMessageBox(DialogResult.OK);
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                    // stayedOpen is sampled between the two clicks. Cancel then closes the dialog
                    // so the mouse-down call can return.
                    stayedOpen = d.Visible && d.DialogResult != DialogResult.OK;
                    TestApp.Get<Button>(d, "btnCancel").PerformClick();
                });
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 100, 120);
                Assert.True(dlg.Done && refusal.Done && stayedOpen);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Text));
            }
            finally { Close(f); }
        }

        [Theory, MemberData(nameof(Pages))]
        public void TextComment_IsAdded_EditedInPlace_SavedAndDeleted(int rotation, bool cropped)
        {
            string file = CopyOf(rotation, cropped);
            PDFSigner f = TestApp.Start(file);
            try
            {
                int blank = Ink(f, 60, 300, 260, 360);
                TestApp.Click(f, "hToolTextAnnotation");
                var dlg = TestApp.Answer("TextAnnotationForm", d =>
                {
                    TestApp.Get<TextBox>(d, "txtComments").Text = "First text";
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 60, 300);
                // Dragging from (60, 300) to (260, 360) spans a box 200 units wide and 60 high,
                // which the width check below relies on.
                Mouse(f, "_innerpic_MouseMove", MouseButtons.Left, 260, 360);
                Mouse(f, "_innerpic_MouseUp", MouseButtons.Left, 260, 360);
                Assert.True(dlg.Done, "text asked");
                PdfDictionary comment = Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Freetext).Single();
                Assert.Equal("First text", comment.GetAsString(PdfName.Contents).ToUnicodeString());
                Assert.InRange(Shown(file, comment).Left, 60 - 2, 60 + 2);
                Assert.True(Ink(f, 60, 300, 260, 360) > blank, "comment shown on the page");

                TextBox box = TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(b => b.Text == "First text");
                Assert.InRange(box.Left, Px(f, 60) - 2, Px(f, 60) + 2);
                Assert.InRange(box.Width, Px(f, 200) - 2, Px(f, 200) + 3);
                box.Text = "Edited text";
                // The key press is what moves the edited text back into the annotation before
                // saving.
                TestApp.Call(f, "textAnnot_KeyDown", box, new KeyEventArgs(Keys.T));
                Save(f);
                comment = Annots(file, PdfName.Freetext).Single();
                Assert.Equal("Edited text", comment.GetAsString(PdfName.Contents).ToUnicodeString());
                Assert.InRange(Shown(file, comment).Left, 60 - 2, 60 + 2);

                box = TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(b => b.Text == "Edited text");
                // Coordinates here are relative to the text box, so Px(5) lands just inside its
                // top-left corner.
                RightClickDelete(f, box, "txtBoxShowTextAnnotation_MouseDown", 5, 5);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Freetext));
                Assert.Equal(blank, Ink(f, 60, 300, 260, 360));
            }
            finally { Close(f); }
        }

        [Theory, MemberData(nameof(Pages))]
        public void PencilLine_IsDrawn_SavedAndDeleted(int rotation, bool cropped)
        {
            string file = CopyOf(rotation, cropped);
            PDFSigner f = TestApp.Start(file);
            try
            {
                int blank = Ink(f, 100, 400, 250, 460);
                TestApp.Click(f, "hToolPencil");
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 100, 400);
                // Fifteen steps of (10, 4) units go from (100, 400) to (250, 460), drawing one
                // continuous stroke.
                for (int i = 1; i <= 15; i++)
                    Mouse(f, "_innerpic_MouseMove", MouseButtons.Left, 100 + i * 10, 400 + i * 4);
                Mouse(f, "_innerpic_MouseUp", MouseButtons.Left, 250, 460);
                Assert.True(Ink(f, 100, 400, 250, 460) > blank, "line shown on the page");
                Save(f);
                PdfDictionary ink = Annots(file, PdfName.Ink).Single();
                PdfArray points = ink.GetAsArray(PdfName.Inklist).GetAsArray(0);
                // The Inklist stroke is a flat run of x, y numbers, so 20 numbers mean at least 10
                // points.
                Assert.True(points.Size >= 20);
                Assert.InRange(Shown(file, ink).Left, 100 - 2, 100 + 2);

                // (180, 432) is the stroke's eighth step, a point that lies on the drawn line.
                RightClickDelete(f, TestApp.Get<PictureBox>(f, "_innerpic"), "_innerpic_MouseDown", 180, 432);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Ink));
                Assert.Equal(blank, Ink(f, 100, 400, 250, 460));

                // Delete once more where nothing is left: the saved document stays unchanged.
                Save(f);
                // The menu is not reopened, so Delete fires with whatever state is left. It must
                // still ask, and it must leave the saved document clean.
                var yes = TestApp.AnswerMessageBox(DialogResult.Yes);
                TestApp.Call(f, "contextMnuProperties_clicked", TestApp.Get<ContextMenuStrip>(f, "_contextProperties"), new ToolStripItemClickedEventArgs(TestApp.Get<ToolStripItem>(f, "_deleteMnu")));
                Assert.True(yes.Done && !TestApp.Get<bool>(f, "_dirty"), "asked, nothing deleted, nothing changed");
            }
            finally { Close(f); }
        }

        [Theory, MemberData(nameof(Pages))]
        public void DynamicStamp_IsPlacedAtTheClick_SavedAndDeleted(int rotation, bool cropped)
        {
            // The current registry values are kept so the finally block can restore them after the
            // stamp settings used by hToolStamp are replaced.
            var registry = new UpdateRegistry();
            Dictionary<string, object> saved = registry.GetRegistryValues();
            var settings = new Dictionary<string, object>(saved) { ["StampType"] = "2", ["FieldName1"] = "APPROVED", ["FieldName2"] = "QA", ["FieldName3"] = "", ["BackgroundImagePath"] = "" };
            registry.SetRegistryValues(settings);
            string file = CopyOf(rotation, cropped);
            PDFSigner f = TestApp.Start(file);
            try
            {
                int blank = Ink(f, 150, 300, 450, 450);
                TestApp.Click(f, "hToolStamp");
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 150, 300);
                Assert.True(Ink(f, 150, 300, 450, 450) > blank, "stamp shown on the page");
                Save(f);
                PdfDictionary stamp = Annots(file, PdfName.Stamp).Single();
                RectangleF shown = Shown(file, stamp);
                Assert.InRange(shown.Left, 150 - 2, 150 + 2);
                Assert.InRange(shown.Top, 300 - 2, 300 + 2);
                // Width greater than height in shown units holds under every rotation only if the
                // stamp is placed upright on the turned page.
                Assert.True(shown.Width > shown.Height, "upright as the stamp image");
                // The saved stamp must carry an appearance dictionary.
                Assert.NotNull(stamp.GetAsDict(PdfName.Ap));

                RightClickDelete(f, TestApp.Get<PictureBox>(f, "_innerpic"), "_innerpic_MouseDown", 170, 320);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Stamp));
                Assert.Equal(blank, Ink(f, 150, 300, 450, 450));
            }
            finally
            {
                Close(f);
                registry.SetRegistryValues(saved);
            }
        }
    }
}

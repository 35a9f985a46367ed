using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace SignTool.Tests
{
    /// <summary>Sticky notes, text comments, pencil ink and stamps on tests/data/sample.pdf.</summary>
    public class AnnotationTests
    {
        /// <summary>A mouse event on the page at (x, y) page units from its top-left corner.</summary>
        static void Mouse(PDFSigner f, string handler, MouseButtons button, float x, float y)
        {
            // Page units go through Px, so the tests read the same at any zoom. Pump lets the work
            // the handler queues run before anything is checked.
            TestApp.Call(f, handler, TestApp.Get<PictureBox>(f, "_innerpic"), new MouseEventArgs(button, 1, Px(f, x), Px(f, y), 0));
            TestApp.Pump();
        }

        /// <summary>
        /// Page units times the shown width over the PDF width, rounded: a 612-wide page shown 918
        /// pixels wide gives 1.5, so 100 units is 150 pixels.
        /// </summary>
        static int Px(PDFSigner f, float units) => (int)Math.Round(units * TestApp.Get<double>(f, "curPageWidth") / TestApp.Get<double>(f, "_pdfPageWidth"));

        /// <summary>Annotations of the subtype on page 1 of a file.</summary>
        static List<PdfDictionary> Annots(string file, PdfName subtype)
        {
            PdfReader reader = new PdfReader(file);
            try
            {
                PdfArray annots = reader.GetPageN(1).GetAsArray(PdfName.Annots);
                var list = new List<PdfDictionary>();
                // A page without /Annots gives a null array and so an empty list.
                for (int i = 0; annots != null && i < annots.Size; i++)
                    if (subtype.Equals(annots.GetAsDict(i).Get(PdfName.Subtype))) list.Add(annots.GetAsDict(i));
                return list;
            }
            finally { reader.Close(); }
        }

        /// <summary>Non-white pixels of the shown page in a box given in page units.</summary>
        static int Ink(PDFSigner f, float x0, float y0, float x1, float y1)
        {
            // The box is counted on the rendered image, from its top-left corner, like Mouse.
            // Callers compare against a count taken before the change, so whatever the sample
            // already draws there cancels out.
            Bitmap page = (Bitmap)TestApp.Get<PictureBox>(f, "_innerpic").Image;
            int count = 0;
            for (int x = Px(f, x0); x < Px(f, x1); x++)
                for (int y = Px(f, y0); y < Px(f, y1); y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.9f) count++;
            return count;
        }

        /// <summary>
        /// Rect corners may come in either order, so the smaller x is the left edge.
        /// </summary>
        static float Left(PdfDictionary annot) => Math.Min(annot.GetAsArray(PdfName.Rect).GetAsNumber(0).FloatValue, annot.GetAsArray(PdfName.Rect).GetAsNumber(2).FloatValue);

        /// <summary>Right-click on the item, then Delete in the properties menu, answering Yes.</summary>
        static void RightClickDelete(PDFSigner f, object control, string handler, float x, float y)
        {
            // The right-click only decides which menu items are available. The menu is closed at
            // once and Delete is sent straight to the click handler.
            TestApp.Call(f, handler, control, new MouseEventArgs(MouseButtons.Right, 1, Px(f, x), Px(f, y), 0));
            TestApp.Get<ContextMenuStrip>(f, "_contextProperties").Close();
            ToolStripItem delete = TestApp.Get<ToolStripItem>(f, "_deleteMnu");
            Assert.True(delete.Available, "Delete offered");
            // Set up before the click, so the confirmation gets Yes as soon as it is shown.
            var yes = TestApp.AnswerMessageBox(DialogResult.Yes);
            TestApp.Call(f, "contextMnuProperties_clicked", TestApp.Get<ContextMenuStrip>(f, "_contextProperties"), new ToolStripItemClickedEventArgs(delete));
            TestApp.Pump();
            Assert.True(yes.Done, "Delete confirmed");
        }

        static void Save(PDFSigner f)
        {
            TestApp.Click(f, "hToolSave");
            // A save must leave nothing marked as changed.
            Assert.False(TestApp.Get<bool>(f, "_dirty"));
        }

        static void Close(PDFSigner f)
        {
            // Cleared first so Close does not treat the document as changed.
            TestApp.Set(f, "_dirty", false);
            f.Close();
            TestApp.Pump();
        }

        [Fact]
        public void StickyNote_IsAdded_ShowsItsTextWhenPointedAt_SavedAndDeleted()
        {
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                // Ink counted before the note exists, to compare with after adding and after
                // deleting.
                int blank = Ink(f, 100, 120, 120, 140);
                TestApp.Click(f, "hToolComments");
                // Registered before the click that opens the dialog, which answers it when shown.
                var dlg = TestApp.Answer("CommentsForm", d =>
                {
                    TestApp.Get<TextBox>(d, "txtComments").Text = "Please check";
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 100, 120);
                Assert.True(dlg.Done, "text asked");
                Assert.True(Ink(f, 100, 120, 120, 140) > blank, "note shown on the page");

                // 105,125 lies inside the 100,120-120,140 area the note was drawn in.
                Mouse(f, "_innerpic_MouseMove", MouseButtons.None, 105, 125);
                ShowCommentsForm popup = TestApp.Get<ShowCommentsForm>(f, "_showCommentsFrm");
                Assert.True(popup.Visible, "note shown");
                Assert.Equal("Please check", popup.Comments);

                Save(f);
                // The saved file is read here. Later checks read _pdfFile, the file the form works
                // on, because nothing is saved after the delete.
                PdfDictionary note = Annots(file, PdfName.Text).Single();
                Assert.Equal("Please check", note.GetAsString(PdfName.Contents).ToUnicodeString());
                // Two units of slack cover rounding through pixels.
                Assert.InRange(Left(note), 100 - 2, 100 + 2);

                RightClickDelete(f, TestApp.Get<PictureBox>(f, "_innerpic"), "_innerpic_MouseDown", 105, 125);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Text));
                // After the delete, the page must render exactly as it did before the note.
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
                    // Clicking OK with no text must raise a message, answered OK. The dialog must
                    // stay open and not report OK; Cancel then closes it.
                    refusal = TestApp.AnswerMessageBox(DialogResult.OK);
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                    stayedOpen = d.Visible && d.DialogResult != DialogResult.OK;
                    TestApp.Get<Button>(d, "btnCancel").PerformClick();
                });
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 100, 120);
                Assert.True(dlg.Done && refusal.Done && stayedOpen);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Text));
            }
            finally { Close(f); }
        }

        [Fact]
        public void TextComment_IsAdded_EditedInPlace_SavedAndDeleted()
        {
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                int blank = Ink(f, 60, 500, 260, 560);
                TestApp.Click(f, "hToolTextAnnotation");
                var dlg = TestApp.Answer("TextAnnotationForm", d =>
                {
                    TestApp.Get<TextBox>(d, "txtComments").Text = "First text";
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 60, 500);
                Mouse(f, "_innerpic_MouseMove", MouseButtons.Left, 260, 560);
                Mouse(f, "_innerpic_MouseUp", MouseButtons.Left, 260, 560);
                Assert.True(dlg.Done, "text asked");
                // The comment is in the working file right after the mouse-up, before any save.
                PdfDictionary comment = Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Freetext).Single();
                Assert.Equal("First text", comment.GetAsString(PdfName.Contents).ToUnicodeString());
                Assert.InRange(Left(comment), 60 - 2, 60 + 2);
                Assert.True(Ink(f, 60, 500, 260, 560) > blank, "comment shown on the page");

                TextBox box = TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(b => b.Text == "First text");
                box.Text = "Edited text";
                // Setting Text raises no key event, so the handler is called to take up the edit
                // before saving.
                TestApp.Call(f, "textAnnot_KeyDown", box, new KeyEventArgs(Keys.T));
                Save(f);
                Assert.Equal("Edited text", Annots(file, PdfName.Freetext).Single().GetAsString(PdfName.Contents).ToUnicodeString());

                box = TestApp.Get<PictureBox>(f, "_innerpic").Controls.OfType<TextBox>().Single(b => b.Text == "Edited text");
                // 5,5 is in the text box's own coordinates, not the page's.
                RightClickDelete(f, box, "txtBoxShowTextAnnotation_MouseDown", 5, 5);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Freetext));
                Assert.Equal(blank, Ink(f, 60, 500, 260, 560));
            }
            finally { Close(f); }
        }

        [Fact]
        public void PencilLine_IsDrawn_SavedAndDeleted()
        {
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                int blank = Ink(f, 100, 700, 250, 760);
                TestApp.Click(f, "hToolPencil");
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 100, 700);
                // Fifteen moves of 10 right and 4 down end at 250,760. Drawn in full, the line
                // lies inside the box counted.
                for (int i = 1; i <= 15; i++)
                    Mouse(f, "_innerpic_MouseMove", MouseButtons.Left, 100 + i * 10, 700 + i * 4);
                Mouse(f, "_innerpic_MouseUp", MouseButtons.Left, 250, 760);
                Assert.True(Ink(f, 100, 700, 250, 760) > blank, "line shown on the page");
                Save(f);
                PdfDictionary ink = Annots(file, PdfName.Ink).Single();
                PdfArray points = ink.GetAsArray(PdfName.Inklist).GetAsArray(0);
                // Inklist holds flattened x,y numbers, so 20 numbers are 10 of the 17 points sent.
                Assert.True(points.Size >= 20);
                // Only x is compared, since PDF y counts from the bottom of the page.
                Assert.InRange(points.GetAsNumber(0).FloatValue, 100 - 2, 100 + 2);

                // 180,732 is on the line: the eighth move, 100 + 8 * 10, 700 + 8 * 4.
                RightClickDelete(f, TestApp.Get<PictureBox>(f, "_innerpic"), "_innerpic_MouseDown", 180, 732);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Ink));
                Assert.Equal(blank, Ink(f, 100, 700, 250, 760));
            }
            finally { Close(f); }
        }

        [Fact]
        public void DynamicStamp_IsPlacedAtTheClick_SavedAndDeleted()
        {
            // Stamp settings come from the registry. The values read here are put back in finally
            // so other tests see them unchanged.
            var registry = new UpdateRegistry();
            Dictionary<string, object> saved = registry.GetRegistryValues();
            var settings = new Dictionary<string, object>(saved) { ["StampType"] = "2", ["FieldName1"] = "APPROVED", ["FieldName2"] = "QA", ["FieldName3"] = "", ["BackgroundImagePath"] = "" };
            registry.SetRegistryValues(settings);
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                int blank = Ink(f, 150, 600, 450, 750);
                TestApp.Click(f, "hToolStamp");
                Mouse(f, "_innerpic_MouseDown", MouseButtons.Left, 150, 600);
                Assert.True(Ink(f, 150, 600, 450, 750) > blank, "stamp shown on the page");
                Save(f);
                PdfDictionary stamp = Annots(file, PdfName.Stamp).Single();
                Assert.InRange(Left(stamp), 150 - 2, 150 + 2);
                // A stamp must carry its own appearance dictionary.
                Assert.NotNull(stamp.GetAsDict(PdfName.Ap));

                // 170,620 lies inside the stamp, which was placed with its corner at 150,600.
                RightClickDelete(f, TestApp.Get<PictureBox>(f, "_innerpic"), "_innerpic_MouseDown", 170, 620);
                Assert.Empty(Annots(TestApp.Get<string>(f, "_pdfFile"), PdfName.Stamp));
                Assert.Equal(blank, Ink(f, 150, 600, 450, 750));
            }
            finally
            {
                Close(f);
                registry.SetRegistryValues(saved);
            }
        }
    }
}

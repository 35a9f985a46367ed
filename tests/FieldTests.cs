/*
 * Drives the PDFSigner window over the sample PDF through the TestApp helpers and checks its form
 * fields end to end. Each field must appear as a control in the page picture box, values typed or
 * picked there must reach the saved file, and right-click Properties must open each field's dialog
 * with its settings. Controls are matched by their Tag, which ends with ';' and the field name; a
 * radio button's Tag also starts with '/' and its state name. Two builders stamp altered copies of
 * the sample with iTextSharp for the theory cases, and every test closes the window in finally.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace SignTool.Tests
{
    /// <summary>Form fields of tests/data/sample.pdf shown as controls, filled in, saved, and their properties.</summary>
    public class FieldTests
    {
        /// <summary>
        /// Picks the children of the private _innerpic picture box whose Tag ends with ';' plus the
        /// field name, so ";Name" does not match a tag such as ";FullName". A radio group yields
        /// one control per button, and a field without a control yields an empty array.
        /// </summary>
        static Control[] Controls(PDFSigner f, string field) =>
            TestApp.Get<PictureBox>(f, "_innerpic").Controls.Cast<Control>().Where(c => c.Tag != null && c.Tag.ToString().EndsWith(";" + field)).ToArray();

        /// <summary>
        /// Screen pixels per PDF point at the current zoom: the shown page width over the page
        /// width in points. For example, 893 pixels over 595 points gives about 1.5, so a field
        /// edge at x = 150 points should sit near 225 pixels.
        /// </summary>
        static double Scale(PDFSigner f) => TestApp.Get<double>(f, "curPageWidth") / TestApp.Get<double>(f, "_pdfPageWidth");

        /// <summary>A click as the user makes it: the control toggles and raises Click.</summary>
        static void UserClick(CheckBox box) => typeof(CheckBox).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });

        /// <summary>
        /// Clears _dirty first, so closing does not stop on an unsaved-changes question. The No
        /// answerer is stopped only after the close has been pumped, so it covers any box raised
        /// while the form shuts.
        /// </summary>
        static void Close(PDFSigner f)
        {
            TestApp.Set(f, "_dirty", false);
            // Edits still held in a box are asked about on closing: they are dropped.
            var ask = TestApp.AnswerMessageBox(DialogResult.No);
            f.Close();
            TestApp.Pump();
            ask.Stop();
        }

        /// <summary>
        /// Zoom indices 3 and 7 give two different scales, so the position checks must follow Scale
        /// rather than a fixed size.
        /// </summary>
        [Fact]
        public void EachField_ShowsAsItsControl_OverTheField_OnItsPage_AtEachZoom_ReadOnlyNot()
        {
            PDFSigner f = TestApp.Start(TestApp.CopyOf());
            try
            {
                // Any message box raised during the test is answered OK and recorded. The check
                // after the loop uses the box's text as its failure message, so an error dialog
                // fails the test instead of blocking it.
                var error = TestApp.AnswerMessageBox(DialogResult.OK);
                foreach (int zoom in new[] { 3, 7 })
                {
                    // The page is redrawn at the new zoom, and the pump lets that finish before
                    // Scale and the control positions are read.
                    TestApp.Get<ToolStripComboBox>(f, "hToolcmbZoom").SelectedIndex = zoom;
                    TestApp.Pump();
                    double s = Scale(f);
                    Assert.IsType<TextBox>(Controls(f, "Name").Single());
                    Assert.IsType<CheckBox>(Controls(f, "Agree").Single());
                    // Colour is a radio group shown as three separate CheckBox controls, one per
                    // button.
                    Assert.Equal(3, Controls(f, "Colour").OfType<CheckBox>().Count());
                    Assert.IsType<ListBox>(Controls(f, "Size").Single());
                    ComboBox country = Assert.IsType<ComboBox>(Controls(f, "Country").Single());
                    Assert.Equal("Spain", country.Text);
                    // Read-only field: no control, so its value can't be changed.
                    Assert.Empty(Controls(f, "Reference"));
                    // Agree lies at 150,670-166,686 on an 842 point high page.
                    Control agree = Controls(f, "Agree")[0];
                    // PDF y grows upward from the page bottom and screen y grows downward from the
                    // top. The control's top is therefore the page height minus the rectangle's
                    // upper y: (842 - 686) = 156 points, times s. Two pixels either way allow for
                    // rounding.
                    Assert.InRange(agree.Left, 150 * s - 2, 150 * s + 2);
                    Assert.InRange(agree.Top, (842 - 686) * s - 2, (842 - 686) * s + 2);
                    Assert.InRange(agree.Width, 16 * s - 2, 16 * s + 2);
                    Control name = Controls(f, "Name")[0];
                    // The Name box may start up to 4 pixels left of or above its field corner
                    // (150, 842 - 760 = 82 points), but only 2 pixels past it.
                    Assert.InRange(name.Left, 150 * s - 4, 150 * s + 2);
                    Assert.InRange(name.Top, (842 - 760) * s - 4, (842 - 760) * s + 2);
                    // The next zoom or page replaces the box that has the focus.
                    f.ActiveControl = name;
                }
                // Moving to page 2 must remove page 1's controls, including the Name box that was
                // given the focus above.
                TestApp.Click(f, "hToolNextPage");
                // The answerer is stopped before its state is read. Done set to true means some
                // error box appeared, and its Text becomes the assertion message.
                error.Stop();
                Assert.False(error.Done, error.Text);
                Assert.Empty(Controls(f, "Name"));
                Assert.Empty(Controls(f, "Country"));
            }
            finally { Close(f); }
        }

        /// <summary>
        /// Runs once on the plain sample and once on a copy whose on-states contain spaces, so
        /// export names with spaces must survive a save and a reload.
        /// </summary>
        [Theory]
        [InlineData("Yes", "Green")]
        [InlineData("Yes please", "Light green")]
        public void TypedTickedChosenValues_AreSaved_AndShownOnReopen(string agree, string green)
        {
            // A value of "Yes" selects the plain copy; any other value selects the copy with
            // spaced state names.
            string file = agree == "Yes" ? TestApp.CopyOf() : WithSpacedExports();
            PDFSigner f = TestApp.Start(file);
            try
            {
                TextBox name = (TextBox)Controls(f, "Name").Single();
                name.Text = "Alice Smith Jr Esq 2nd";
                // After the text is set, txtBox_KeyDown is called as a key press in the box would
                // call it, so the form takes the value as typed.
                TestApp.Call(f, "txtBox_KeyDown", name, new KeyEventArgs(Keys.E));
                UserClick((CheckBox)Controls(f, "Agree").Single());
                CheckBox[] colours = Controls(f, "Colour").Cast<CheckBox>().ToArray();
                // The button for the chosen colour is the one whose Tag starts with '/' plus its
                // state name and ';'.
                UserClick(colours.Single(c => c.Tag.ToString().StartsWith("/" + green + ";")));
                // Clicking one button of the group must leave exactly one of the three ticked.
                Assert.Single(colours, c => c.Checked);
                ((ListBox)Controls(f, "Size").Single()).SelectedIndex = 2;
                ((ComboBox)Controls(f, "Country").Single()).SelectedIndex = 1;
                TestApp.Click(f, "hToolSave");
                // A successful save clears _dirty.
                Assert.False(TestApp.Get<bool>(f, "_dirty"));

                // The saved file is read directly. Ticked boxes hold their state name, and the
                // list and combo hold their chosen items. Read-only Reference keeps its original
                // value.
                PdfReader reader = new PdfReader(file);
                AcroFields af = reader.AcroFields;
                Assert.Equal(new[] { "Alice Smith Jr Esq 2nd", agree, green, "Large", "France", "REF-001" },
                    new[] { "Name", "Agree", "Colour", "Size", "Country", "Reference" }.Select(n => af.GetField(n)));
                reader.Close();

                // Reopened in the window that shows it: the value stands on one line, as typed.
                PagesTests.AnswerFileDialog(file);
                // Reopens through the file dialog answer armed just above, which supplies the same
                // path.
                TestApp.Click(f, "hToolOpenFile");
                name = (TextBox)Controls(f, "Name").Single();
                Assert.Equal("Alice Smith Jr Esq 2nd", name.Text);
                // GetPositionFromCharIndex gives each character's pixel position. An equal Y for
                // the first and last characters means the long value did not wrap.
                Assert.Equal(name.GetPositionFromCharIndex(0).Y, name.GetPositionFromCharIndex(name.Text.Length - 1).Y);
                Assert.True(((CheckBox)Controls(f, "Agree").Single()).Checked);
                Assert.StartsWith("/" + green + ";", Controls(f, "Colour").Cast<CheckBox>().Single(c => c.Checked).Tag.ToString());
                Assert.Equal("Large", ((ListBox)Controls(f, "Size").Single()).SelectedItem);
                Assert.Equal("France", Controls(f, "Country").Single().Text);
                // Loading saved values into the controls must not count as an edit.
                Assert.False(TestApp.Get<bool>(f, "_dirty"));
            }
            finally { Close(f); }
        }

        /// <summary>A copy of the sample in which Name and Country have a second widget, on page 2, and Size has no default.</summary>
        static string WithSecondWidgets()
        {
            // The result goes to a new file beside the copy. The stamper owns the FileStream, and
            // stamper.Close writes the result and releases it.
            string file = TestApp.CopyOf(), copy = file + ".widgets.pdf";
            PdfReader reader = new PdfReader(file);
            PdfStamper stamper = new PdfStamper(reader, new System.IO.FileStream(copy, System.IO.FileMode.Create));
            // Adds a 150 by 20 point box, from (100,100) to (250,120), named Name, on page 2.
            stamper.AddAnnotation(new TextField(stamper.Writer, new iTextSharp.text.Rectangle(100, 100, 250, 120), "Name").GetTextField(), 2);
            // This combo widget gets its own one-item choice list and font size 14. The Properties
            // test still expects 10, the font size of the field's first widget.
            stamper.AddAnnotation(new TextField(stamper.Writer, new iTextSharp.text.Rectangle(100, 50, 250, 70), "Country") { Choices = new[] { "Other" }, FontSize = 14 }.GetComboField(), 2);
            // Removing /DV from Size's merged dictionary leaves the list with no default item. The
            // Properties test then expects a selected index of -1.
            stamper.AcroFields.GetFieldItem("Size").GetValue(0).Remove(PdfName.Dv);
            stamper.Close();
            return copy;
        }

        /// <summary>A copy of the sample whose Agree and Green states are names with spaces: "Yes please", "Light green".</summary>
        static string WithSpacedExports()
        {
            string file = TestApp.CopyOf(), copy = file + ".spaced.pdf";
            PdfReader reader = new PdfReader(file);
            PdfStamper stamper = new PdfStamper(reader, new System.IO.FileStream(copy, System.IO.FileMode.Create));
            // Each tuple holds a field, its existing on-state and the spaced name that replaces
            // it.
            foreach (var (field, state, spaced) in new[] { ("Agree", "Yes", "Yes please"), ("Colour", "Green", "Light green") })
            {
                AcroFields.Item item = stamper.AcroFields.GetFieldItem(field);
                // Every widget of the field is visited, covering all three Colour buttons. Only
                // the widget that carries the state has it renamed.
                for (int i = 0; i < item.Size; i++)
                    foreach (PdfName appearance in new[] { PdfName.N, PdfName.D })
                    {
                        // The normal (N) and down (D) appearance dictionaries are both keyed by
                        // state name. A widget whose dictionary or state is missing is skipped by
                        // the null checks.
                        PdfDictionary states = item.GetWidget(i).GetAsDict(PdfName.AP).GetAsDict(appearance);
                        PdfObject stream = states?.Get(new PdfName(state));
                        if (stream == null) continue;
                        // The same appearance stream is moved under the new key, so the on-state
                        // is renamed while its drawing stays unchanged.
                        states.Remove(new PdfName(state));
                        states.Put(new PdfName(spaced), stream);
                    }
            }
            stamper.Close();
            return copy;
        }

        /// <summary>
        /// With false the test uses the plain copy. With true it uses the copy that has extra
        /// widgets on page 2 and no /DV on Size, so each dialog must read the field's first widget.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RightClickProperties_OpensEachDialog_WithNameTooltipPositionFont(bool secondWidgets)
        {
            PDFSigner f = TestApp.Start(secondWidgets ? WithSecondWidgets() : TestApp.CopyOf());
            try
            {
                // Each row holds the field, its dialog form name, the expected tooltip and Y, and
                // the font box name and text (null where the dialog has none). Y is the distance
                // from the page top to the field's upper edge, for example 842 - 760 = 82 for Name
                // and 842 - 686 = 156 for Agree.
                var expected = new[]
                {
                    ("Name", "frmTextFieldProp", "Your full name", "82", "txtFontSize", "12"),
                    ("Agree", "frmCheckBoxProp", "", "156", null, null),
                    ("Colour", "frmRadioButtonProp", "", "196", null, null),
                    ("Size", "frmListBoxProp", "", "232", "txtFontSize", "10"),
                    ("Country", "frmComboBoxProp", "", "322", "cmbFontSize", "10"),
                };
                // -2 means the Size dialog has not been read yet, which keeps it apart from -1 (no
                // item) and 0 (first item).
                int defaultItem = -2;
                foreach (var (field, dialog, toolTip, y, fontBox, fontSize) in expected)
                {
                    Control control = Controls(f, field)[0];
                    // The right click is made as a right-button press at (2,2) inside the control,
                    // sent through its protected OnMouseDown.
                    TestApp.Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                    // Neither Mono's own edit menu of a text box nor a combo box's list covers Properties.
                    Assert.Null(TestApp.Get<ContextMenu>(control, "context_menu"));
                    // A right click must not drop a combo box's list open.
                    Assert.False(control is ComboBox && ((ComboBox)control).DroppedDown, field);
                    ContextMenuStrip menu = TestApp.Get<ContextMenuStrip>(f, "_contextProperties");
                    // The menu is closed straight away. Only its items' availability is checked,
                    // and the Properties handler is then called directly.
                    menu.Close();
                    ToolStripItem properties = TestApp.Get<ToolStripItem>(f, "_rClickProperties");
                    // On a field control, Properties must be shown and Delete hidden.
                    Assert.True(properties.Available && !TestApp.Get<ToolStripItem>(f, "_deleteMnu").Available);
                    string[] shown = null;
                    var dlg = TestApp.Answer(dialog, d =>
                    {
                        // For dialogs without a font box, txtName is read again in that slot. The
                        // array keeps five entries, and the expected row then repeats the field
                        // name in that place.
                        shown = new[] { "txtName", "txtTooltip", "txtXPosition", "txtYPosition", fontBox ?? "txtName" }.Select(n => TestApp.Get<Control>(d, n).Text).ToArray();
                        if (field == "Size") defaultItem = TestApp.Get<ListBox>(d, "lstItems").SelectedIndex;
                        d.Close();
                    });
                    // Calling the item-clicked handler with the Properties item opens the dialog.
                    // The answerer reads the dialog's boxes and closes it.
                    TestApp.Call(f, "contextMnuProperties_clicked", menu, new ToolStripItemClickedEventArgs(properties));
                    TestApp.Pump();
                    Assert.True(dlg.Done, dialog);
                    Assert.Equal(new[] { field, toolTip, "150", y, fontSize ?? field }, shown);
                }
                // The list's default (/DV Small) is marked; without a /DV no item is.
                Assert.Equal(secondWidgets ? -1 : 0, defaultItem);
            }
            finally { Close(f); }
        }
    }
}

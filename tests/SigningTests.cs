/*
 * These tests drive the PDFSigner form through TestApp helpers. Each stores a certificate in the
 * registry and starts the form on a copy of the sample PDF. Dialog answers are queued before the
 * action that opens the dialog, and private mouse handlers are called at PDF coordinates. The
 * resulting file is then reopened with iTextSharp to check signatures, signer names, ink images,
 * validity status and encryption. Every test closes its form with the dirty flag cleared and
 * resets the certificate to empty in its finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace SignTool.Tests
{
    /// <summary>Certificate, Insert &amp; Sign, signing a blank field, validity, Validate, Signed version, Signatures panel.</summary>
    public class SigningTests
    {
        /// <summary>
        /// Password of test-signer.pfx in the data folder, used both by SetCertificate and when
        /// typed into the certificate dialog.
        /// </summary>
        const string PfxPassword = "test1234";

        /// <summary>
        /// Reads a static non-public property of SignTool.ResourceSigner by reflection, so
        /// assertions compare against the same localized text the app shows instead of a copied
        /// literal.
        /// </summary>
        static string Text(string key) => (string)typeof(PDFSigner).Assembly.GetType("SignTool.ResourceSigner").GetProperty(key, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);

        /// <summary>The message of an answered Mono message box.</summary>
        static string Message(TestApp.Answered box) => box.Text + " " + TestApp.Get<string>(box.Form, "msgbox_text");

        /// <summary>
        /// Converts PDF points to picture-box pixels with scale = curPageWidth / _pdfPageWidth; for
        /// example, x 300 on a page drawn at twice its PDF width becomes 600, truncated by the int
        /// cast. It then calls the private handler with the picture box as sender and pumps
        /// messages so dialogs and repaints run.
        /// </summary>
        static void Mouse(PDFSigner f, string handler, float x, float y, MouseButtons button = MouseButtons.Left)
        {
            double scale = TestApp.Get<double>(f, "curPageWidth") / TestApp.Get<double>(f, "_pdfPageWidth");
            TestApp.Call(f, handler, TestApp.Get<PictureBox>(f, "_innerpic"), new MouseEventArgs(button, 1, (int)(x * scale), (int)(y * scale), 0));
            TestApp.Pump();
        }

        /// <summary>Answers the capture dialog: a wave of <paramref name="points"/> mouse points, then OK.</summary>
        static TestApp.Answered Ink(int points, string firstName = "Ann", string lastName = "Lee")
        {
            // One mouse-down at (10, 50) plus points - 1 moves that step 4 px right along y = 50 +
            // 30 sin(i/3). Ink(60) thus gives 60 points over 236 px, while Ink(3) gives 3, which
            // the second test expects to be refused. The names typed here are later checked as the
            // signer's name.
            return TestApp.Answer("frmSignatureCapture", d =>
            {
                Control pad = TestApp.Get<Control>(d, "capture1");
                TestApp.Get<TextBox>(d, "txtFirstName").Text = firstName;
                TestApp.Get<TextBox>(d, "txtLastName").Text = lastName;
                TestApp.Call(pad, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 50, 0));
                for (int i = 1; i < points; i++)
                    TestApp.Call(pad, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10 + i * 4, 50 + (int)(30 * Math.Sin(i / 3.0)), 0));
                TestApp.Get<Button>(d, "btnOK").PerformClick();
            });
        }

        static void SetCertificate(string path, string password)
        {
            UpdateRegistry reg = new UpdateRegistry();
            // The password is stored only in its EncryptData form, and an empty path with an empty
            // password leaves the app with no usable certificate.
            reg.SetRegistryValues(new Dictionary<string, object> { { "CertPath", path }, { "CertPassword", reg.EncryptData(password) }, { "SignatureFieldNameOption", "0" } });
        }

        static T Read<T>(string file, Func<PdfReader, T> read)
        {
            // The finally block closes the reader even when an assertion inside the callback
            // throws, so the file is not left open for the app or File.Delete.
            PdfReader reader = new PdfReader(file);
            try { return read(reader); } finally { reader.Close(); }
        }

        static bool ImageInAppearance(PdfDictionary dict, int depth = 0)
        {
            // Depth-first search for an image XObject (/Subtype /Image) in the appearance tree.
            // The /Parent and /P keys are skipped so the walk cannot climb back into the field or
            // page, and depth 12 is a further stop.
            if (dict == null || depth > 12) return false;
            if (PdfName.Image.Equals(dict.Get(PdfName.Subtype))) return true;
            foreach (PdfName key in dict.Keys)
            {
                // GetPdfObject resolves indirect references, so nested streams, which are
                // PdfDictionary objects, can be searched too.
                PdfObject o = PdfReader.GetPdfObject(dict.Get(key));
                if (o is PdfDictionary d && !PdfName.Parent.Equals(key) && !PdfName.P.Equals(key) && ImageInAppearance(d, depth + 1)) return true;
            }
            return false;
        }

        static void Close(PDFSigner f)
        {
            // _dirty is cleared before Close so the form closes without asking about unsaved
            // changes.
            TestApp.Set(f, "_dirty", false);
            f.Close();
            TestApp.Pump();
        }

        [Fact]
        public void SelectCertificate_InsertAndSign_ValidityMarks_Panel_NoCertificateRefused()
        {
            // Starting with no certificate makes the first sign attempt fail.
            SetCertificate(string.Empty, string.Empty);
            string file = TestApp.CopyOf();
            string pfx = Path.Combine(TestApp.DataDir, "test-signer.pfx");
            PDFSigner f = TestApp.Start(file);
            try
            {
                // Harmless mistake: signing before a certificate is chosen.
                var refused = TestApp.AnswerMessageBox(DialogResult.OK);
                TestApp.Click(f, "hToolSign");
                // Drags a rectangle from (300, 300) to (500, 380) in PDF points with the sign
                // tool.
                Mouse(f, "_innerpic_MouseDown", 300, 300);
                Mouse(f, "_innerpic_MouseMove", 500, 380);
                Mouse(f, "_innerpic_MouseUp", 500, 380);
                Assert.Contains(Text("Main_MSG_CERT_ConfigurationError"), Message(refused));

                // File > Select Certificate for Signing stores the path and the encrypted password.
                var certDlg = TestApp.Answer("CertificateForm", d =>
                {
                    TestApp.Get<TextBox>(d, "txtCertificatePath").Text = pfx;
                    TestApp.Get<TextBox>(d, "txtPassword").Text = PfxPassword;
                    TestApp.Get<Button>(d, "btnOK").PerformClick();
                });
                TestApp.Click(f, "mnuFileCertPfxPath");
                Assert.True(certDlg.Done);
                Dictionary<string, object> reg = new UpdateRegistry().GetRegistryValues();
                Assert.Equal(pfx, reg["CertPath"]);
                // The stored password must differ from the plain text yet decrypt back to it.
                Assert.NotEqual(PfxPassword, reg["CertPassword"]);
                Assert.Equal(PfxPassword, new UpdateRegistry().DecryptData((string)reg["CertPassword"], true));

                // Insert & Sign: a drag, ink in the capture dialog, OK.
                var ink = Ink(60);
                TestApp.Click(f, "hToolSign");
                Mouse(f, "_innerpic_MouseDown", 300, 300);
                Mouse(f, "_innerpic_MouseMove", 500, 380);
                Mouse(f, "_innerpic_MouseUp", 500, 380);
                Assert.True(ink.Done);
                TestApp.Click(f, "hToolSave");
                Read(file, r =>
                {
                    // The new field is "Signature 1" with a space, distinct from the sample's
                    // blank "Signature1".
                    Assert.Contains("Signature 1", r.AcroFields.GetSignatureNames());
                    Assert.True(r.AcroFields.VerifySignature("Signature 1").Verify());
                    Assert.Equal("Ann Lee", r.AcroFields.GetSignatureDictionary("Signature 1").GetAsString(PdfName.Name).ToUnicodeString());
                    Assert.True(ImageInAppearance(r.AcroFields.GetFieldItem("Signature 1").GetWidget(0).GetAsDict(PdfName.Ap)));
                    // Status 2 pairs with Main_SignValidUnchange here, and status 3 below pairs
                    // with Main_SignatureValidChange.
                    Assert.Equal(2, TestApp.Call(f, "VerifySignatureStatus", r, "Signature 1"));
                    Assert.Equal(Text("Main_SignValidUnchange"), TestApp.Call(f, "DisplaySignatureStatus", r));
                    // Read needs a return value; the checks live in the asserts.
                    return 0;
                });

                // Signatures lists the signed and the unsigned fields.
                TestApp.Click(f, "vToolSignatureFields");
                TreeView tree = TestApp.Get<TreeView>(f, "_tvSignatureTreeView");
                // Flattens the second-level node tags across all groups; the blank field comes
                // before the signed one.
                string[] nodes = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => (string)n.Tag).ToArray();
                Assert.Equal(new[] { "Signature1", "Signature 1" }, nodes);
                tree.SelectedNode = tree.Nodes[1].Nodes[0];
                TestApp.Pump();

                // A later sticky note: the signature is still valid, with changes.
                TestApp.Click(f, "hToolComments");
                var note = TestApp.Answer("CommentsForm", d => { TestApp.Get<TextBox>(d, "txtComments").Text = "later"; TestApp.Get<Button>(d, "btnOK").PerformClick(); });
                Mouse(f, "_innerpic_MouseDown", 80, 80);
                Assert.True(note.Done);
                // Reads the working file, since the note was added but not saved.
                Read(TestApp.Get<string>(f, "_pdfFile"), r =>
                {
                    Assert.Equal(3, TestApp.Call(f, "VerifySignatureStatus", r, "Signature 1"));
                    Assert.Equal(Text("Main_SignatureValidChange"), TestApp.Call(f, "DisplaySignatureStatus", r));
                    return 0;
                });
            }
            finally { Close(f); SetCertificate(string.Empty, string.Empty); }
        }

        [Fact]
        public void BlankFieldClick_Signs_TooFewPointsRefused_Validate_Properties_SignedVersion()
        {
            SetCertificate(Path.Combine(TestApp.DataDir, "test-signer.pfx"), PfxPassword);
            string file = TestApp.CopyOf();
            PDFSigner f = TestApp.Start(file);
            try
            {
                // Moves to the second page, where the sample's blank field lies.
                TestApp.Get<ToolStripComboBox>(f, "hToolcmbNavigation").SelectedIndex = 1;
                TestApp.Pump();
                // The sample's blank field Signature1 is at (100, 600)-(300, 680) on page 2 (842 high).
                // Pointed at before any click, it shows the hand.
                Mouse(f, "_innerpic_MouseMove", 200, 842 - 640, MouseButtons.None);
                Assert.Equal(Cursors.Hand, TestApp.Get<PictureBox>(f, "_innerpic").Cursor);
                var tooFew = TestApp.AnswerMessageBox(DialogResult.OK);
                var fewInk = Ink(3);
                Mouse(f, "_innerpic_MouseDown", 200, 842 - 640);
                Assert.True(fewInk.Done);
                Assert.Contains(Text("SignatureCapture_MSG_Points_Error"), Message(tooFew));
                string work = TestApp.Get<string>(f, "_pdfFile");
                // A refused signature leaves the working file without any signature.
                Assert.Empty(Read(work, r => r.AcroFields.GetSignatureNames()));

                // A signer list with a signer that lacks a last name is reported as damaged; the pad still starts.
                File.WriteAllText(PagesTests.DataFolder + "ixsaLiaSigner.cfg", "<Signers><Signer><FirstName>Bob</FirstName></Signer></Signers>");
                TestApp.Answered ink = null, padRefused = null;
                // The inner answers are queued only once the damaged-list box appears. The ink
                // dialog must be answered and a second message box must not appear, and setting
                // DialogResult dismisses the box.
                var damaged = TestApp.Answer("MessageBoxForm", d => { ink = Ink(60, "Bob", "Ray"); padRefused = TestApp.AnswerMessageBox(DialogResult.OK); d.DialogResult = DialogResult.OK; });
                Mouse(f, "_innerpic_MouseDown", 200, 842 - 640);
                // Stopped before the check, and its Text becomes the failure message if a box was
                // answered after all.
                padRefused.Stop();
                Assert.Contains(Text("Common_MSG_InfCorrupted"), Message(damaged));
                Assert.False(padRefused.Done, padRefused.Text);
                Assert.True(ink.Done);
                Assert.True(Read(work, r => r.AcroFields.VerifySignature("Signature1").Verify()));

                // Validate shows the signer and the certificate.
                TestApp.Get<ToolStripItem>(f, "_rClickSigProperties").Tag = "Signature1";
                string[] shown = null;
                var details = TestApp.Answer("VerificationDetailsForm", d =>
                {
                    shown = new[] { "txtFirstName", "txtLastName", "txtIssuedTo", "txtValidityInfo" }.Select(n => TestApp.Get<TextBox>(d, n).Text).ToArray();
                    d.Close();
                });
                TestApp.Call(f, "contextMnuStrip_clicked", f, new ToolStripItemClickedEventArgs(TestApp.Get<ToolStripItem>(f, "_validateMnu")));
                Assert.True(details.Done);
                // The names come from the ink dialog, the Issued To value from the test
                // certificate.
                Assert.Equal(new[] { "Bob", "Ray", "SignTool Test Signer", Text("Main_SignatureValid_SignNotAltered") }, shown);

                // Properties, and a click on the validity mark (top left of the field) opens the details too.
                var props = TestApp.Answer("frmElecSignatureProp", d => d.Close());
                TestApp.Call(f, "contextMnuStrip_clicked", f, new ToolStripItemClickedEventArgs(TestApp.Get<ToolStripItem>(f, "_rClickSigProperties")));
                Assert.True(props.Done);
                var iconDetails = TestApp.Answer("VerificationDetailsForm", d => d.Close());
                // PDF point (105, 675) lies just inside the field's top-left corner at (100, 680).
                Mouse(f, "_innerpic_MouseDown", 105, 842 - 675);
                Assert.True(iconDetails.Done);

                // Signed version: the revision in a signed-version window, its temp file gone on close.
                TestApp.Call(f, "contextMnuStrip_clicked", f, new ToolStripItemClickedEventArgs(TestApp.Get<ToolStripItem>(f, "_signedVersionMnu")));
                TestApp.Pump();
                // The new window is the one open PDFSigner with _signedVersion set, and its
                // _orgPDFFile holds the revision.
                PDFSigner version = Application.OpenForms.OfType<PDFSigner>().Single(p => p._signedVersion);
                Assert.True(Read(version._orgPDFFile, r => r.AcroFields.SignatureCoversWholeDocument("Signature1") && r.AcroFields.VerifySignature("Signature1").Verify()));
                string temp = version._orgPDFFile;
                Close(version);
                // Closing the signed-version window removes its temporary file.
                Assert.False(File.Exists(temp));
            }
            finally { Close(f); SetCertificate(string.Empty, string.Empty); File.Delete(PagesTests.DataFolder + "ixsaLiaSigner.cfg"); }
        }

        [Fact]
        public void BlankFieldClick_SignsDocumentSecuredForFieldSigningOnly_WhichStaysEncrypted()
        {
            SetCertificate(Path.Combine(TestApp.DataDir, "test-signer.pfx"), PfxPassword);
            string file = TestApp.CopyOf();
            // As Secure Document writes it with a permissions password only and "Existing field signing and form fields filling".
            byte[] plain = File.ReadAllBytes(file);
            using (FileStream output = new FileStream(file, FileMode.Create))
                PdfEncryptor.Encrypt(new PdfReader(plain), output, null, System.Text.Encoding.UTF8.GetBytes("perm1"), PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_SCREENREADERS, true);
            // Captured now so the saved file can be checked for the same permissions.
            int permissions = Read(file, r => r.Permissions);
            PDFSigner f = TestApp.Start(file);
            try
            {
                TestApp.Get<ToolStripComboBox>(f, "hToolcmbNavigation").SelectedIndex = 1;
                TestApp.Pump();
                // Queued to catch an error box, which the test then expects never to appear.
                var error = TestApp.AnswerMessageBox(DialogResult.OK);
                var ink = Ink(60);
                Mouse(f, "_innerpic_MouseDown", 200, 842 - 640);
                Assert.True(ink.Done);
                TestApp.Click(f, "hToolSave");
                error.Stop();
                Assert.False(error.Done, error.Text);
                // After saving, the signature verifies, the file is still encrypted and the
                // permission bits are unchanged.
                Assert.Equal(new object[] { true, true, permissions }, Read(file, r => new object[] { r.AcroFields.VerifySignature("Signature1").Verify(), r.IsEncrypted(), r.Permissions }));
            }
            finally { Close(f); SetCertificate(string.Empty, string.Empty); }
        }
    }
}

// Stands in for the Topaz signing SDK (Topaz.MultiPlatformSDK.Embed): adds and signs PDF signature fields with iTextSharp.LGPLv2.Core.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using RectangleF = System.Drawing.RectangleF;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;

namespace Topaz.MultiPlatformSDK.Embed.PDFDocuments
{
    public interface ICertificateDetails { }

    public enum StoreTypes { PFXFile }

    /// <summary>The bytes of the document that PDFSignField and PDFSign work on.</summary>
    public class PDFDocument
    {
        internal byte[] Data;
        internal string OpenPassword;
        public PDFDocument(byte[] file) : this(file, null) { }
        public PDFDocument(byte[] file, string openPwd) { Data = file; OpenPassword = openPwd; }
        public void Close() { }
        internal PdfReader OpenReader() => string.IsNullOrEmpty(OpenPassword) ? new PdfReader(Data) : new PdfReader(Data, System.Text.Encoding.UTF8.GetBytes(OpenPassword));
    }

    public class SignatureAppearance
    {
        public enum SignatureImageOptions { SignatureOnly, SignatureWithSignerName, SignatureWithText, FullDetails, FullDetailsLeft }
        public bool ShowSignerName { get; set; }
        public SignatureImageOptions SignatureImageOption { get; set; }
        public System.Drawing.Image SignatureImage { get; set; }
        public bool EnablepDocAppearance { get; set; }
    }

    public class SignatureDetails
    {
        public string SignerName { get; set; } = string.Empty;
        public string ContactInfo { get; set; } = string.Empty;
        public string Reason { get; set; } = string.Empty;
        public string SignDateTimeFormatted { get; set; } = string.Empty;
    }

    public class CertificateStore
    {
        public StoreTypes StoreType { get; set; }
        public byte[] PFXData { get; set; }
        public string Password { get; set; }
    }

    /// <summary>A custom dictionary written into the signature dictionary under Name.</summary>
    public class PDFSignDictionary
    {
        public string Name { get; set; }
        internal readonly Dictionary<string, string> Items = new Dictionary<string, string>();
        public void AddItem(string key, string value) { Items[key] = value; }
    }

    public class SignFieldMetadata
    {
        /// <summary>Points; StartingY is measured from the top of the page.</summary>
        public float StartingX { get; set; }
        public float StartingY { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public string FieldName { get; set; }
        public int PageNumber { get; set; }
    }

    /// <summary>Adds an empty signature field to the document (incremental update).</summary>
    public class PDFSignField
    {
        private readonly PDFDocument _doc;
        public SignFieldMetadata Metadata { get; } = new SignFieldMetadata();
        public string ErrorMessage { get; private set; } = string.Empty;
        public PDFSignField(PDFDocument doc) { _doc = doc; }

        public bool Add()
        {
            try
            {
                PdfReader reader = _doc.OpenReader();
                using (MemoryStream ms = new MemoryStream())
                {
                    PdfStamper stamper = new PdfStamper(reader, ms, '\0', true);
                    int page = Metadata.PageNumber;
                    Rectangle size = reader.GetPageSizeWithRotation(page);
                    float top = size.Top - Metadata.StartingY;
                    PdfFormField field = PdfFormField.CreateSignature(stamper.Writer);
                    field.SetWidget(new Rectangle(size.Left + Metadata.StartingX, top - Metadata.Height, size.Left + Metadata.StartingX + Metadata.Width, top), PdfAnnotation.HIGHLIGHT_INVERT);
                    field.Flags = PdfAnnotation.FLAGS_PRINT;
                    field.FieldName = Metadata.FieldName;
                    field.MKRotation = reader.GetPageRotation(page);
                    field.Page = page;
                    stamper.AddAnnotation(field, page);
                    stamper.Close();
                    reader.Close();
                    _doc.Data = ms.ToArray();
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.ToString();
                return false;
            }
        }
    }

    /// <summary>Signs an empty signature field in append mode with a detached PKCS#7 from the PFX in Store.</summary>
    public class PDFSign
    {
        private readonly PDFDocument _doc;
        private readonly List<PDFSignDictionary> _dictionaries = new List<PDFSignDictionary>();
        public int FontSize { get; set; } = 8;
        public SignatureAppearance Appearance { get; } = new SignatureAppearance();
        public SignatureDetails Signature { get; } = new SignatureDetails();
        public CertificateStore Store { get; } = new CertificateStore();
        public string ErrorMessage { get; private set; } = string.Empty;
        public PDFSign(PDFDocument doc) { _doc = doc; }
        public void AddCustomDictionary(PDFSignDictionary dictionary) { _dictionaries.Add(dictionary); }

        public byte[] Sign(string fieldName)
        {
            try
            {
                X509Certificate2Collection pfx = new X509Certificate2Collection();
                pfx.Import(Store.PFXData, Store.Password ?? string.Empty, X509KeyStorageFlags.Exportable);
                X509Certificate2 cert = pfx.Cast<X509Certificate2>().First(c => c.HasPrivateKey);
                Org.BouncyCastle.X509.X509CertificateParser parser = new Org.BouncyCastle.X509.X509CertificateParser();
                List<Org.BouncyCastle.X509.X509Certificate> chain = new[] { cert }.Concat(pfx.Cast<X509Certificate2>().Where(c => c != cert)).Select(c => parser.ReadCertificate(c.RawData)).ToList();

                PdfReader reader = _doc.OpenReader();
                using (MemoryStream ms = new MemoryStream())
                {
                    PdfStamper stamper = PdfStamper.CreateSignature(reader, ms, '\0', null, true);
                    PdfSignatureAppearance sap = stamper.SignatureAppearance;
                    sap.SetVisibleSignature(fieldName);
                    sap.Reason = Signature.Reason;
                    sap.Contact = Signature.ContactInfo;
                    sap.SignDate = DateTime.Now;
                    sap.Acro6Layers = true;
                    string signerName = string.IsNullOrEmpty(Signature.SignerName) || Signature.SignerName.Trim() == string.Empty
                        ? PdfPkcs7.GetSubjectFields(chain[0]).GetField("CN") : Signature.SignerName.Trim();
                    DrawAppearance(sap.GetLayer(2), sap.Rect);
                    sap.SignatureEvent = new SignatureDictionaryEvent(signerName, _dictionaries);
                    MakeSignature.SignDetached(sap, new X509Certificate2Signature(cert, "SHA-256"), chain, null, null, null, 0, CryptoStandard.Cms);
                    reader.Close();
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.ToString();
                return null;
            }
        }

        /// <summary>The ink image plus the text lines the option asks for, beside or below the image.</summary>
        private void DrawAppearance(PdfTemplate layer, Rectangle rect)
        {
            SignatureAppearance.SignatureImageOptions option = Appearance.SignatureImageOption;
            List<string> lines = new List<string>();
            if (option == SignatureAppearance.SignatureImageOptions.FullDetails || option == SignatureAppearance.SignatureImageOptions.FullDetailsLeft)
            {
                lines.AddRange(new[] { Signature.SignerName, Signature.ContactInfo, Signature.SignDateTimeFormatted });
            }
            else if (option == SignatureAppearance.SignatureImageOptions.SignatureWithText)
            {
                lines.Add(Signature.Reason);
            }
            else if (option == SignatureAppearance.SignatureImageOptions.SignatureWithSignerName || Appearance.ShowSignerName)
            {
                lines.Add(Signature.SignerName);
            }
            lines = lines.Where(l => !string.IsNullOrEmpty(l) && l.Trim() != string.Empty).Select(l => l.Trim()).ToList();

            float w = rect.Width, h = rect.Height;
            float fontSize = Math.Max(4, Math.Min(FontSize, h / 6));
            float textHeight = lines.Count * fontSize * 1.2f;
            bool sideBySide = option == SignatureAppearance.SignatureImageOptions.FullDetailsLeft
                || (option == SignatureAppearance.SignatureImageOptions.SignatureWithText && w > h * 3);
            RectangleF image, text;
            if (lines.Count == 0)
            {
                image = new RectangleF(0, 0, w, h); text = RectangleF.Empty;
            }
            else if (sideBySide && w >= h)
            {
                text = new RectangleF(0, 0, w / 2, h); image = new RectangleF(w / 2, 0, w / 2, h);
            }
            else if (sideBySide)
            {
                text = new RectangleF(0, h / 2, w, h / 2); image = new RectangleF(0, 0, w, h / 2);
            }
            else
            {
                textHeight = Math.Min(textHeight, h / 2);
                text = new RectangleF(0, 0, w, textHeight); image = new RectangleF(0, textHeight, w, h - textHeight);
            }

            if (Appearance.SignatureImage != null)
            {
                using (MemoryStream png = new MemoryStream())
                {
                    Appearance.SignatureImage.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    Image img = Image.GetInstance(png.ToArray());
                    float scale = Math.Min(image.Width / img.Width, image.Height / img.Height);
                    float iw = img.Width * scale, ih = img.Height * scale;
                    layer.AddImage(img, iw, 0, 0, ih, image.X + (image.Width - iw) / 2, image.Y + (image.Height - ih) / 2);
                }
            }
            if (lines.Count > 0)
            {
                Font font = new Font(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, false), fontSize);
                ColumnText ct = new ColumnText(layer);
                ct.SetSimpleColumn(new Phrase(string.Join("\n", lines), font), text.X + 2, text.Y, text.X + text.Width - 2, text.Y + text.Height, fontSize * 1.2f, Element.ALIGN_LEFT);
                ct.Go();
            }
        }

        /// <summary>Adds /Name and the custom dictionaries to the signature dictionary before it is written.</summary>
        private class SignatureDictionaryEvent : PdfSignatureAppearance.ISignatureEvent
        {
            private readonly string _name;
            private readonly List<PDFSignDictionary> _dictionaries;
            public SignatureDictionaryEvent(string name, List<PDFSignDictionary> dictionaries) { _name = name; _dictionaries = dictionaries; }

            public void GetSignatureDictionary(PdfDictionary sig)
            {
                if (!string.IsNullOrEmpty(_name))
                {
                    sig.Put(PdfName.Name, new PdfString(_name, PdfObject.TEXT_UNICODE));
                }
                foreach (PDFSignDictionary d in _dictionaries)
                {
                    PdfDictionary custom = new PdfDictionary();
                    foreach (KeyValuePair<string, string> item in d.Items)
                    {
                        custom.Put(new PdfName(item.Key), new PdfString(item.Value ?? string.Empty, PdfObject.TEXT_UNICODE));
                    }
                    sig.Put(new PdfName(d.Name), custom);
                }
            }
        }
    }
}

/*
 * Shows one sticky-note comment in a small fixed-size popup with a read-only text box. Callers set
 * CommentsDate, Comments and FontAttributes; each setter writes into the controls at once, so the
 * constructor must have run InitializeComponent first. FontAttributes reads a "key:value;" style
 * string and picks a family name through UpdateRegistry or iTextSharp's FontFactory. It applies
 * that font only if it is both installed and in PDFSigner._SupportedFontList; otherwise it uses
 * Arial. The Load handler sets the localized texts, opacity and text box size, and the close
 * button hides the form so the same instance can be shown again.
 */
using System;
using System.Linq;
using System.Drawing.Text;
using System.Windows.Forms;
using log4net;
using iTextSharp.text;
namespace SignTool
{
    #region ShowCommentsForm Class
    /// <summary>
    /// Summary description for ShowCommentsForm.
    /// </summary>
    public class ShowCommentsForm : System.Windows.Forms.Form
    {
        #region "Variable Declaration"

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region "Controls"

        private System.Windows.Forms.Label lblAuthor;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox txtShowComments;
        /// <summary>
        /// Backing values for the three properties; they start empty and change only through the
        /// setters.
        /// </summary>
        private string _date = string.Empty;
        private string _comments = string.Empty;
        private string _fontAttributes = string.Empty;

        #endregion

        #region "Constructor"

        /// <summary>
        /// ShowCommentsForm contructor
        /// </summary>
        public ShowCommentsForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Setting comment date
        /// </summary>
        public string CommentsDate
        {
            get { return _date; }
            set
            {
                _date = value;
                // The label is updated here as well as the field, so the date shows without any
                // refresh call.
                lblDate.Text = value;
            }
        }

        /// <summary>
        /// Setting sticky note comments
        /// </summary>
        public string Comments
        {
            get { return _comments; }
            set
            {
                _comments = value;
                // A lone carriage return does not break a line in a multiline TextBox, so each
                // "\r" becomes Environment.NewLine; for example "a\rb" becomes "a\r\nb" and shows
                // as two lines.
                _comments = _comments.Replace("\r", Environment.NewLine);
                txtShowComments.Text = _comments;
            }
        }

        /// <summary>
        /// Setting sticky note comment font attributes
        /// </summary>
        public string FontAttributes
        {
            get { return _fontAttributes; }
            set
            {
                _fontAttributes = value;
                if (_fontAttributes != null && _fontAttributes != null)
                {
                    string fontName;
                    string fontSize = string.Empty;
                    string fontStyle = string.Empty;
                    string fontColor = string.Empty;
                    string fontItalic = string.Empty;
                    // Splitting on both separators flattens the pairs, so each key is followed by
                    // its value: "font-name:Helvetica;font-size:10pt;color:#FF0000" gives
                    // font-name, Helvetica, font-size, 10pt, color, #FF0000. The value is then
                    // always at key index + 1. Keys must match exactly, with the same case and no
                    // spaces, for Array.IndexOf to find them.
                    string[] atrributes = _fontAttributes.Split(new char[] { ';', ':' }, StringSplitOptions.RemoveEmptyEntries);

                    // Getting font name
                    var fontIndex = Array.IndexOf(atrributes, "font-name");
                    if (fontIndex > -1)
                    {
                        fontName = atrributes[fontIndex + 1];
                    }
                    else
                    {
                        // Used when the string has no font-name key.
                        fontName = "Arial";
                    }

                    // Getting font weight
                    fontIndex = Array.IndexOf(atrributes, "font-weight");
                    if (fontIndex > -1)
                    {
                        // The font-weight value is kept in fontItalic and later compared with
                        // "normal" or "bold" to choose the weight.
                        fontItalic = atrributes[fontIndex + 1];
                    }

                    // Getting font size
                    fontIndex = Array.IndexOf(atrributes, "font-size");
                    if (fontIndex > -1)
                    {
                        fontSize = atrributes[fontIndex + 1];
                    }

                    // Getting font color
                    fontIndex = Array.IndexOf(atrributes, "color");
                    if (fontIndex > -1)
                    {
                        fontColor = atrributes[fontIndex + 1];
                    }

                    if (fontSize != null && fontSize.Length >= 2)
                    {
                        // Drops a two-character unit, so "10pt" becomes "10". A missing size
                        // (empty string) or a one-character value such as "9" falls to the else
                        // branch and becomes "12".
                        fontSize = fontSize.Substring(0, fontSize.Length - 2);
                    }
                    else
                    {
                        fontSize = "12";
                    }

                    // Getting font style
                    fontIndex = Array.IndexOf(atrributes, "font-style");
                    if (fontIndex > -1)
                    {
                        fontStyle = atrributes[fontIndex + 1];
                    }
                    else
                    {
                        fontStyle = "Regular";
                    }

                    // Maps the CSS word "normal" to "Regular" so it can match the resource style
                    // names compared below.
                    if (!string.IsNullOrEmpty(fontStyle) && fontStyle == "normal")
                    {
                        fontStyle = "Regular";
                    }

                    // For unsupported font creating alternative font names
                    string actualFont = string.Empty;

                    bool createHtmlFont = false;
                    var iFontCreated = string.Empty;
                    // The registry lookup comes first; when it returns a list, its first entry is
                    // used as the family.
                    string[] fontFamily = UpdateRegistry.GetWindowsEquivalentFont(fontName);
                    if (fontFamily != null)
                    {
                        iFontCreated = fontFamily[0].ToString();
                        actualFont = iFontCreated;
                    }
                    else if (fontName.Contains(",") || fontName.Contains("-Bold") || fontName.Contains("-Italic") || fontName.ToString().Contains("-BoldItalic"))
                    {
                        string tempFontFamily = fontName.ToString();
                        // For names like "Helvetica-Bold" or "Arial,Bold" only the text before the
                        // first comma or hyphen is kept, here "Helvetica", as the family to look
                        // up.
                        string tempSelectedFontName = tempFontFamily.ToString().Split(new char[] { ',', '-' }, StringSplitOptions.RemoveEmptyEntries)[0].ToString();
                        string tempSelectedFontStyle = tempFontFamily.Substring(1).Split(new char[] { ',', '-' }, StringSplitOptions.RemoveEmptyEntries)[1];

                        // The family name that FontFactory reports becomes actualFont. It is later
                        // compared case-sensitively with installed family names.
                        iFontCreated = FontFactory.GetFont(tempSelectedFontName).Familyname;
                        actualFont = iFontCreated;
                    }
                    else
                    {
                        var tempFontFamily = fontName.ToString();
                        // The short name "SYMB", in any case, is treated as the Symbol font.
                        if (tempFontFamily.ToUpper() == "SYMB")
                        {
                            tempFontFamily = "Symbol";
                        }

                        iFontCreated = FontFactory.GetFont(tempFontFamily).Familyname;
                        actualFont = iFontCreated;
                    }

                    // A size of "0" (for example from "0pt") is reset to 12, because
                    // System.Drawing.Font rejects sizes that are not greater than zero.
                    if (string.IsNullOrEmpty(fontSize) || fontSize.ToString() == "0")
                    {
                        fontSize = "12";
                    }

                    InstalledFontCollection fonts = new InstalledFontCollection();

                    if (!string.IsNullOrEmpty(actualFont))
                    {
                        // Only fonts in the supported list are considered. Each one is checked
                        // case-insensitively against the installed families, and actualFont must
                        // then equal that installed name exactly. The first match sets the font
                        // and ends the loop.
                        foreach (var Supportfontname in PDFSigner._SupportedFontList)
                        {
                            var fontFamilyList = fonts.Families.ToList();
                            var foundFonts = fontFamilyList.Where(x => x.Name.ToLower() == Supportfontname.ToLower()).ToList();
                            if (foundFonts != null && foundFonts.Count > 0)
                            {
                                if (actualFont.ToString() == foundFonts[0].Name)
                                {
                                    // fontStyle comes from font-style and fontItalic from
                                    // font-weight. Regular+normal gives Regular, Italic+normal
                                    // gives Italic, Regular+bold gives Bold, and BoldItalic+bold
                                    // gives Bold|Italic. Any other pair, including a missing
                                    // font-weight, falls to Regular; for example font-style
                                    // "Italic" with no weight shows as Regular.
                                    if (fontStyle.ToUpper() == ResourceSigner.Preferences_FontStyle_Regular.ToUpper() && fontItalic == "normal")
                                    {
                                        txtShowComments.Font = new System.Drawing.Font(foundFonts[0].Name, float.Parse(fontSize), System.Drawing.FontStyle.Regular);
                                    }
                                    else if (fontStyle.ToUpper() == ResourceSigner.Preferences_FontStyle_Italic.ToUpper() && fontItalic == "normal")
                                    {
                                        txtShowComments.Font = new System.Drawing.Font(foundFonts[0].Name, float.Parse(fontSize), System.Drawing.FontStyle.Italic);
                                    }
                                    else if (fontStyle.ToUpper() == ResourceSigner.Preferences_FontStyle_Regular.ToUpper() && fontItalic == "bold")
                                    {
                                        txtShowComments.Font = new System.Drawing.Font(foundFonts[0].Name, float.Parse(fontSize), System.Drawing.FontStyle.Bold);
                                    }
                                    else if (fontStyle.ToUpper() == ResourceSigner.Preferences_FontStyle_BoldItalic.ToUpper() && fontItalic == "bold")
                                    {
                                        txtShowComments.Font = new System.Drawing.Font(foundFonts[0].Name, float.Parse(fontSize), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
                                    }
                                    else
                                    {
                                        txtShowComments.Font = new System.Drawing.Font(foundFonts[0].Name, float.Parse(fontSize), System.Drawing.FontStyle.Regular);
                                    }
                                    // Tells the step below that a supported font was applied, so
                                    // the Arial fallback is skipped.
                                    createHtmlFont = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!createHtmlFont)
                    {
                        // Used when no supported installed font matched; only the parsed size is
                        // kept and the style is always Regular.
                        txtShowComments.Font = new System.Drawing.Font("arial", float.Parse(fontSize), System.Drawing.FontStyle.Regular);
                    }

                    // With no color key, fontColor is empty, and ColorTranslator.FromHtml returns
                    // Color.Empty for an empty string.
                    txtShowComments.ForeColor = System.Drawing.ColorTranslator.FromHtml(fontColor);
                    txtShowComments.BackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                }
            }
        }

        #endregion

        /// <summary>
        /// Getting content from sticky note comment object
        /// </summary>
        /// <param name="begin">Start of the string</param>
        /// <param name="end">End of the string</param>
        /// <param name="source">Content in the string</param>
        /// <returns></returns>
        private string GetStringInBetween(string begin, string end, string source)
        {
            string stringContent = string.Empty;
            // Returns the text between the first occurrence of begin and the next occurrence of
            // end after it. For example, begin "<b>", end "</b>" and source "x<b>hi</b>" give
            // "hi". If either marker is missing, the result is an empty string.
            int start = source.IndexOf(begin);
            if (start != -1)
            {
                // The search for end starts after begin, so an end marker that appears before
                // begin is ignored.
                source = source.Substring(start + begin.Length);
                int stop = source.IndexOf(end);
                if (stop != -1)
                {
                    stringContent = source.Substring(0, stop);
                }
            }
            return stringContent;
        }

        #region "Events"

        /// <summary>
        /// ShowCommentsForm control loading and initializing values
        /// </summary>
        /// <param name="sender">object control</param>
        /// <param name="e">event denotes state object</param>
        private void ShowCommentsForm_Load(object sender, EventArgs e)
        {
            // Localized texts are set before the form is first shown.
            SetCultureInfoControls();
            this.Text = null;
            Opacity = 0.8;
            btnClose.BackColor = System.Drawing.Color.FromArgb(255, 255, 170);
            // The designer gives the text box a size of 0,0, so this line is what makes it
            // visible; it fills the form minus fixed margins for the header area and borders.
            txtShowComments.Size = new System.Drawing.Size(this.Width - 18, this.Height - 63);
            txtShowComments.ImeMode = ImeMode.On;
        }

        private void SetCultureInfoControls()
        {
            lblAuthor.Text = ResourceSigner.ShowComment_StickyNote;
            btnClose.Text = ResourceSigner.Common_CloseX;
            this.Text = ResourceSigner.ShowComment_Title;
        }

        /// <summary>
        /// Handling comment form close event
        /// </summary>
        /// <param name="sender">object control</param>
        /// <param name="e">event denotes state object</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Hiding keeps the instance and its property values, so the caller can show it again
            // without setting them anew.
            this.Hide();
        }

        #endregion

        #region "Clean up any resource used"

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not during finalization; the
            // base class then releases the form itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region "Windows Form Designer generated code"

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowCommentsForm));
            this.lblAuthor = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.txtShowComments = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuthor.Location = new System.Drawing.Point(4, 6);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(129, 13);
            this.lblAuthor.TabIndex = 1;
            this.lblAuthor.Text = "Sticky Note Comment";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.Location = new System.Drawing.Point(4, 28);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(35, 13);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "label1";
            // 
            // btnClose
            // 
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(264, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(18, 22);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "X";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtShowComments
            // 
            this.txtShowComments.Location = new System.Drawing.Point(5, 50);
            this.txtShowComments.Multiline = true;
            this.txtShowComments.Name = "txtShowComments";
            this.txtShowComments.ReadOnly = true;
            this.txtShowComments.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtShowComments.Size = new System.Drawing.Size(0, 0);
            this.txtShowComments.TabIndex = 4;
            // 
            // ShowCommentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(287, 147);
            this.Controls.Add(this.txtShowComments);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblAuthor);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowCommentsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ShowCommentsForm";
            this.Load += new System.EventHandler(this.ShowCommentsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
    #endregion
}

/*
 * Shows a settings dialog that reads preferences through UpdateRegistry.GetRegistryValues,
 * displays them on four tabs (zoom, on-screen keyboard, signature field, date format), tracks
 * edits and writes them back. Load fills the combo lists, attaches the date handlers, selects
 * defaults and then overwrites the controls with the stored values. Every change handler sets
 * _dirty and enables Apply. Apply and Ok both save through ApplyChanges, which rewrites the whole
 * dictionary and copies the keyboard flag into PDFSigner._oskData. Ok closes only when nothing is
 * pending or the save succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SignTool
{
    public class frmSettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabSettings;
        private System.Windows.Forms.TabPage tabZoom;
        private System.Windows.Forms.TabPage tabOSK;
        private System.Windows.Forms.GroupBox grpZoomOptions;
        private System.Windows.Forms.Label lblDefaultZoom;
        private System.Windows.Forms.ComboBox cmbZoomOptions;
        private System.Windows.Forms.GroupBox grpOSK;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkOSK;
        private System.Windows.Forms.TabPage tabSignatureField;
        private System.Windows.Forms.GroupBox groupBoxSignature;
        private System.Windows.Forms.CheckBox chkSignatureValidate;
        private System.Windows.Forms.CheckBox chkTransparency;
        private System.Windows.Forms.RadioButton radioAutoSignFldName;
        private System.Windows.Forms.RadioButton radioSignFldName;
        private System.Windows.Forms.TextBox txtSignFldNamePrefix;
        private System.Windows.Forms.Label lblSignFldName;
        private System.Windows.Forms.TabPage tabDateFormat;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtPreview;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbDateTimeFormat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbDatePrefix;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnApply;

        /// <summary>
        /// True when a control has changed since the last load or successful save. btnOk_Click uses
        /// it to decide whether to save, and btnApply.Enabled is kept in step with it.
        /// </summary>
        private bool _dirty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Change handlers for the two date combos are not wired here;
        /// frmSettings_Load attaches them after the lists are filled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tabZoom = new System.Windows.Forms.TabPage();
            this.grpZoomOptions = new System.Windows.Forms.GroupBox();
            this.cmbZoomOptions = new System.Windows.Forms.ComboBox();
            this.lblDefaultZoom = new System.Windows.Forms.Label();
            this.tabOSK = new System.Windows.Forms.TabPage();
            this.grpOSK = new System.Windows.Forms.GroupBox();
            this.chkOSK = new System.Windows.Forms.CheckBox();
            this.tabSignatureField = new System.Windows.Forms.TabPage();
            this.groupBoxSignature = new System.Windows.Forms.GroupBox();
            this.chkSignatureValidate = new System.Windows.Forms.CheckBox();
            this.chkTransparency = new System.Windows.Forms.CheckBox();
            this.radioAutoSignFldName = new System.Windows.Forms.RadioButton();
            this.radioSignFldName = new System.Windows.Forms.RadioButton();
            this.txtSignFldNamePrefix = new System.Windows.Forms.TextBox();
            this.lblSignFldName = new System.Windows.Forms.Label();
            this.tabDateFormat = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtPreview = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbDateTimeFormat = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbDatePrefix = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.tabSettings.SuspendLayout();
            this.tabZoom.SuspendLayout();
            this.grpZoomOptions.SuspendLayout();
            this.tabOSK.SuspendLayout();
            this.grpOSK.SuspendLayout();
            this.tabSignatureField.SuspendLayout();
            this.groupBoxSignature.SuspendLayout();
            this.tabDateFormat.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.tabZoom);
            this.tabSettings.Controls.Add(this.tabOSK);
            this.tabSettings.Controls.Add(this.tabSignatureField);
            this.tabSettings.Controls.Add(this.tabDateFormat);
            this.tabSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabSettings.Location = new System.Drawing.Point(12, 12);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedIndex = 0;
            this.tabSettings.Size = new System.Drawing.Size(455, 254);
            this.tabSettings.TabIndex = 0;
            // 
            // tabZoom
            // 
            this.tabZoom.Controls.Add(this.grpZoomOptions);
            this.tabZoom.Location = new System.Drawing.Point(4, 22);
            this.tabZoom.Name = "tabZoom";
            this.tabZoom.Padding = new System.Windows.Forms.Padding(3);
            this.tabZoom.Size = new System.Drawing.Size(447, 228);
            this.tabZoom.TabIndex = 0;
            this.tabZoom.Text = "Zoom";
            this.tabZoom.UseVisualStyleBackColor = true;
            // 
            // grpZoomOptions
            // 
            this.grpZoomOptions.Controls.Add(this.cmbZoomOptions);
            this.grpZoomOptions.Controls.Add(this.lblDefaultZoom);
            this.grpZoomOptions.Location = new System.Drawing.Point(18, 33);
            this.grpZoomOptions.Name = "grpZoomOptions";
            this.grpZoomOptions.Size = new System.Drawing.Size(376, 109);
            this.grpZoomOptions.TabIndex = 0;
            this.grpZoomOptions.TabStop = false;
            this.grpZoomOptions.Text = "Zoom Options";
            // 
            // cmbZoomOptions
            // 
            this.cmbZoomOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZoomOptions.FormattingEnabled = true;
            this.cmbZoomOptions.Location = new System.Drawing.Point(128, 46);
            this.cmbZoomOptions.Name = "cmbZoomOptions";
            this.cmbZoomOptions.Size = new System.Drawing.Size(90, 21);
            this.cmbZoomOptions.TabIndex = 1;
            this.cmbZoomOptions.SelectedIndexChanged += new System.EventHandler(this.cmbZoomOptions_SelectedIndexChanged);
            // 
            // lblDefaultZoom
            // 
            this.lblDefaultZoom.AutoSize = true;
            this.lblDefaultZoom.Location = new System.Drawing.Point(16, 49);
            this.lblDefaultZoom.Name = "lblDefaultZoom";
            this.lblDefaultZoom.Size = new System.Drawing.Size(106, 13);
            this.lblDefaultZoom.TabIndex = 0;
            this.lblDefaultZoom.Text = "Default Zoom Level :";
            // 
            // tabOSK
            // 
            this.tabOSK.Controls.Add(this.grpOSK);
            this.tabOSK.Location = new System.Drawing.Point(4, 22);
            this.tabOSK.Name = "tabOSK";
            this.tabOSK.Padding = new System.Windows.Forms.Padding(3);
            this.tabOSK.Size = new System.Drawing.Size(447, 228);
            this.tabOSK.TabIndex = 1;
            this.tabOSK.Text = "OSK";
            this.tabOSK.UseVisualStyleBackColor = true;
            // 
            // grpOSK
            // 
            this.grpOSK.Controls.Add(this.chkOSK);
            this.grpOSK.Location = new System.Drawing.Point(21, 30);
            this.grpOSK.Name = "grpOSK";
            this.grpOSK.Size = new System.Drawing.Size(375, 93);
            this.grpOSK.TabIndex = 0;
            this.grpOSK.TabStop = false;
            this.grpOSK.Text = "OSK";
            // 
            // chkOSK
            // 
            this.chkOSK.AutoSize = true;
            this.chkOSK.Location = new System.Drawing.Point(32, 37);
            this.chkOSK.Name = "chkOSK";
            this.chkOSK.Size = new System.Drawing.Size(138, 17);
            this.chkOSK.TabIndex = 4;
            this.chkOSK.Text = "Available for form filling";
            this.chkOSK.UseVisualStyleBackColor = true;
            this.chkOSK.CheckedChanged += new System.EventHandler(this.chkOSK_CheckedChanged);
            // 
            // tabSignatureField
            // 
            this.tabSignatureField.Controls.Add(this.groupBoxSignature);
            this.tabSignatureField.Location = new System.Drawing.Point(4, 22);
            this.tabSignatureField.Name = "tabSignatureField";
            this.tabSignatureField.Size = new System.Drawing.Size(447, 228);
            this.tabSignatureField.TabIndex = 2;
            this.tabSignatureField.Text = "Signature Field";
            this.tabSignatureField.UseVisualStyleBackColor = true;
            // 
            // groupBoxSignature
            // 
            this.groupBoxSignature.Controls.Add(this.chkSignatureValidate);
            this.groupBoxSignature.Controls.Add(this.chkTransparency);
            this.groupBoxSignature.Controls.Add(this.radioAutoSignFldName);
            this.groupBoxSignature.Controls.Add(this.radioSignFldName);
            this.groupBoxSignature.Controls.Add(this.txtSignFldNamePrefix);
            this.groupBoxSignature.Controls.Add(this.lblSignFldName);
            this.groupBoxSignature.Location = new System.Drawing.Point(19, 15);
            this.groupBoxSignature.Name = "groupBoxSignature";
            this.groupBoxSignature.Size = new System.Drawing.Size(412, 170);
            this.groupBoxSignature.TabIndex = 4;
            this.groupBoxSignature.TabStop = false;
            // 
            // chkSignatureValidate
            // 
            this.chkSignatureValidate.AutoSize = true;
            this.chkSignatureValidate.Location = new System.Drawing.Point(17, 138);
            this.chkSignatureValidate.Name = "chkSignatureValidate";
            this.chkSignatureValidate.Size = new System.Drawing.Size(236, 17);
            this.chkSignatureValidate.TabIndex = 7;
            this.chkSignatureValidate.Text = "Show Signature Validation Status Tick Marks";
            this.chkSignatureValidate.UseVisualStyleBackColor = true;
            this.chkSignatureValidate.CheckedChanged += new System.EventHandler(this.chkSignatureValidate_CheckedChanged);
            // 
            // chkTransparency
            // 
            this.chkTransparency.AutoSize = true;
            this.chkTransparency.Location = new System.Drawing.Point(18, 115);
            this.chkTransparency.Name = "chkTransparency";
            this.chkTransparency.Size = new System.Drawing.Size(166, 17);
            this.chkTransparency.TabIndex = 5;
            this.chkTransparency.Text = "Signature Field Transparency";
            this.chkTransparency.UseVisualStyleBackColor = true;
            this.chkTransparency.CheckedChanged += new System.EventHandler(this.chkTransparency_CheckedChanged);
            // 
            // radioAutoSignFldName
            // 
            this.radioAutoSignFldName.AutoSize = true;
            this.radioAutoSignFldName.Location = new System.Drawing.Point(17, 50);
            this.radioAutoSignFldName.Name = "radioAutoSignFldName";
            this.radioAutoSignFldName.Size = new System.Drawing.Size(220, 17);
            this.radioAutoSignFldName.TabIndex = 2;
            this.radioAutoSignFldName.TabStop = true;
            this.radioAutoSignFldName.Text = "Automatically insert Signature field name";
            this.radioAutoSignFldName.UseVisualStyleBackColor = true;
            // 
            // radioSignFldName
            // 
            this.radioSignFldName.AutoSize = true;
            this.radioSignFldName.Location = new System.Drawing.Point(17, 17);
            this.radioSignFldName.Name = "radioSignFldName";
            this.radioSignFldName.Size = new System.Drawing.Size(277, 17);
            this.radioSignFldName.TabIndex = 1;
            this.radioSignFldName.TabStop = true;
            this.radioSignFldName.Text = "Prompt for Signature field name during field insertion";
            this.radioSignFldName.UseVisualStyleBackColor = true;
            this.radioSignFldName.CheckedChanged += new System.EventHandler(this.radioSignFldName_CheckedChanged);
            // 
            // txtSignFldNamePrefix
            // 
            this.txtSignFldNamePrefix.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSignFldNamePrefix.Location = new System.Drawing.Point(181, 74);
            this.txtSignFldNamePrefix.Name = "txtSignFldNamePrefix";
            this.txtSignFldNamePrefix.Size = new System.Drawing.Size(99, 21);
            this.txtSignFldNamePrefix.TabIndex = 4;
            this.txtSignFldNamePrefix.TextChanged += new System.EventHandler(this.txtSignFldNamePrefix_TextChanged);
            // 
            // lblSignFldName
            // 
            this.lblSignFldName.AutoSize = true;
            this.lblSignFldName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSignFldName.Location = new System.Drawing.Point(34, 77);
            this.lblSignFldName.Name = "lblSignFldName";
            this.lblSignFldName.Size = new System.Drawing.Size(140, 13);
            this.lblSignFldName.TabIndex = 3;
            this.lblSignFldName.Text = "Signature field name prefix:";
            // 
            // tabDateFormat
            // 
            this.tabDateFormat.Controls.Add(this.groupBox2);
            this.tabDateFormat.Location = new System.Drawing.Point(4, 22);
            this.tabDateFormat.Name = "tabDateFormat";
            this.tabDateFormat.Padding = new System.Windows.Forms.Padding(3);
            this.tabDateFormat.Size = new System.Drawing.Size(447, 228);
            this.tabDateFormat.TabIndex = 3;
            this.tabDateFormat.Text = "Date Format";
            this.tabDateFormat.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtPreview);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cmbDateTimeFormat);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cmbDatePrefix);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(18, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(411, 200);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Date Presentation Options in Signature Details";
            // 
            // txtPreview
            // 
            this.txtPreview.Location = new System.Drawing.Point(14, 159);
            this.txtPreview.Name = "txtPreview";
            this.txtPreview.ReadOnly = true;
            this.txtPreview.Size = new System.Drawing.Size(339, 21);
            this.txtPreview.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 135);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Preview:";
            // 
            // cmbDateTimeFormat
            // 
            this.cmbDateTimeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDateTimeFormat.FormattingEnabled = true;
            this.cmbDateTimeFormat.Location = new System.Drawing.Point(12, 100);
            this.cmbDateTimeFormat.Name = "cmbDateTimeFormat";
            this.cmbDateTimeFormat.Size = new System.Drawing.Size(294, 21);
            this.cmbDateTimeFormat.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Date/Time:";
            // 
            // cmbDatePrefix
            // 
            this.cmbDatePrefix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatePrefix.FormattingEnabled = true;
            this.cmbDatePrefix.Location = new System.Drawing.Point(12, 43);
            this.cmbDatePrefix.Name = "cmbDatePrefix";
            this.cmbDatePrefix.Size = new System.Drawing.Size(103, 21);
            this.cmbDatePrefix.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Prefix:";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(51, 283);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(98, 27);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(188, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(325, 284);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(98, 26);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "&Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(475, 320);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "pDoc Signer Settings";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.tabSettings.ResumeLayout(false);
            this.tabZoom.ResumeLayout(false);
            this.grpZoomOptions.ResumeLayout(false);
            this.grpZoomOptions.PerformLayout();
            this.tabOSK.ResumeLayout(false);
            this.grpOSK.ResumeLayout(false);
            this.grpOSK.PerformLayout();
            this.tabSignatureField.ResumeLayout(false);
            this.groupBoxSignature.ResumeLayout(false);
            this.groupBoxSignature.PerformLayout();
            this.tabDateFormat.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        public frmSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: localize the texts, fill the lists, attach the date handlers, select
        /// the defaults, apply the stored values, and clear the dirty state last.
        /// </summary>
        private void frmSettings_Load(object sender, EventArgs e)
        {
            SetCultureInfoControls();
            // Index 0 must stay the "no prefix" entry, because both preview handlers treat
            // SelectedIndex 0 as having no prefix and omit it.
            cmbDatePrefix.Items.Insert(0, ResourceSigner.Preferences_DatePrefix_No);
            cmbDatePrefix.Items.Insert(1, ResourceSigner.Preferences_DatePrefix_Date);
            cmbDatePrefix.Items.Insert(2, "Dato:");
            cmbDatePrefix.Items.Insert(3, "Datum:");

            // Each entry pairs display text (Key) with a .NET custom format string (Value). The
            // Value is what gets saved and later matched on load. K writes the local UTC offset,
            // such as "+02:00".
            var list = new List<KeyValuePair<string, string>>();
            list.Add(new KeyValuePair<string, string>("YYYY-MM-DD Thh:mm:ss±hh:mm (" + ResourceSigner.Preferences_DateTimeFmt_International + ")", "yyyy-MM-dd THH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("DD-MM-YYYY hh:mm:ss±hh:mm (" + ResourceSigner.Preferences_DateTimeFmt_EuropeanA + ")", "dd-MM-yyyy HH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("DD.MM.YYYY hh:mm:ss±hh:mm (" + ResourceSigner.Preferences_DateTimeFmt_EuropeanB + ")", "dd.MM.yyyy HH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("DD/MM/YYYY hh:mm:ss±hh:mm (" + ResourceSigner.Preferences_DateTimeFmt_EuropeanC + ")", "dd/MM/yyyy HH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("MM-DD-YYYY hh:mm:ss±hh:mm (" + ResourceSigner.Preferences_DateTimeFmt_USAA + ")", "MM-dd-yyyy HH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("MM.DD.YYYY hh:mm:ss±hh:mm (" + ResourceSigner.Preferences_DateTimeFmt_USAB + ")", "MM.dd.yyyy HH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("MM/DD/YYYY hh:mm:ss±hh:mm (" + ResourceSigner.Preferences_DateTimeFmt_USAC + ")", "MM/dd/yyyy HH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("YYYY.MM.DD hh:mm:ss±hh:mm", "yyyy.MM.dd HH:mm:ssK"));
            list.Add(new KeyValuePair<string, string>("YYYY/MM/DD hh:mm:ss UTC±hh:mm", "yyyy/MM/dd HH:mm:ss UTCK"));

            foreach (var item in list)
            {
                cmbDateTimeFormat.Items.Add(item);
            }
            // Items are whole KeyValuePair values, and the handlers and ApplyChanges cast
            // SelectedItem back to that type.
            cmbDateTimeFormat.DisplayMember = "key";
            cmbDateTimeFormat.ValueMember = "value";
            // Attached before the default selections below, so selecting index 0 fires them and
            // fills txtPreview at once.
            cmbDatePrefix.SelectedIndexChanged += new EventHandler(cmbDatePrefix_SelectedIndexChanged);
            cmbDateTimeFormat.SelectedIndexChanged += new EventHandler(cmbDateTimeFormat_SelectedIndexChanged);

            if (cmbDatePrefix.Items.Count > 0)
            {
                cmbDatePrefix.SelectedIndex = 0;
            }
            if (cmbDateTimeFormat.Items.Count > 0)
            {
                cmbDateTimeFormat.SelectedIndex = 0;
            }
            // Builds 12 entries. For i 0–7 the step adds 25 each time, giving 25% to 200%. For i 8
            // and 9 it adds 100, giving 300% and 400%. Indices 10 and 11 hold the fit-page and
            // fit-width texts.
            int zoomStep = 0;
            for (int i = 0; i < 12; i++)
            {
                if (i < 8)
                {
                    zoomStep += 25;
                    cmbZoomOptions.Items.Insert(i, zoomStep.ToString() + "%");
                }

                else if (i == 10)
                    cmbZoomOptions.Items.Insert(i, ResourceSigner.frmSettings_ZoomFitPage);
                else if (i == 11)
                    cmbZoomOptions.Items.Insert(i, ResourceSigner.frmSettings_ZoomFitWidth);
                else
                {
                    zoomStep += 100;
                    cmbZoomOptions.Items.Insert(i, zoomStep.ToString() + "%");
                }

            }

            // Keys read here are the same names ApplyChanges writes.
            UpdateRegistry update = new UpdateRegistry();
            var registry = update.GetRegistryValues();

            // Flags are stored as 0/1. Convert.ToInt32 then ToBoolean maps any nonzero value to
            // checked.
            chkTransparency.Checked = Convert.ToBoolean(Convert.ToInt32(registry["SignatureTransparency"]));
            chkSignatureValidate.Checked = Convert.ToBoolean(Convert.ToInt32(registry["SignatureValidation"]));
            // A nonzero value selects prompt mode. Checking radioSignFldName fires its handler,
            // which disables the prefix box.
            if (Convert.ToBoolean(Convert.ToInt32(registry["SignatureFieldNameOption"])))
            {
                radioSignFldName.Checked = true;
            }
            else
                radioAutoSignFldName.Checked = true;
            txtSignFldNamePrefix.Text = (string)registry["SignatureFieldNamePrefix"];

            // FindStringExact returns -1 when the stored prefix is not in the list, which leaves
            // no prefix selected.
            cmbDatePrefix.SelectedIndex = cmbDatePrefix.FindStringExact((string)registry["DatePrefix"]);
            // Selects the entry whose format string equals the stored one. If none matches, the
            // index 0 default chosen above stays.
            if (cmbDateTimeFormat.Items.Count > 0 && !string.IsNullOrEmpty((string)registry["DateTimeFormat"]))
            {
                for (int i = 0; i < cmbDateTimeFormat.Items.Count; i++)
                {
                    var item = (KeyValuePair<string, string>)cmbDateTimeFormat.Items[i];
                    if ((string)registry["DateTimeFormat"] == item.Value)
                    {
                        cmbDateTimeFormat.SelectedIndex = i;
                    }
                }
            }
            cmbDatePrefix.SelectedIndex = cmbDatePrefix.FindStringExact((string)registry["DatePrefix"]);
            // ZoomValue holds item text such as "150%". A value with no exact match gives -1 and
            // no zoom selected.
            cmbZoomOptions.SelectedIndex = cmbZoomOptions.FindStringExact((string)registry["ZoomValue"]);


            // The keyboard flag is stored as the string "1" or "0". Anything else, including
            // empty, unchecks the box.
            if (!string.IsNullOrEmpty(Convert.ToString(registry["OnScreenKeyboard"])) && registry["OnScreenKeyboard"].ToString() == "1")
            {
                chkOSK.Checked = true;
            }
            else
                chkOSK.Checked = false;

            // Setting the controls above fired change handlers that marked the form dirty, so it
            // is reset here to open clean.
            btnApply.Enabled = false;
            _dirty = false;
        }

        /// <summary>
        /// Replaces the designer texts with localized resources. Labels are AutoSize, so for es-ES,
        /// where the texts are longer, the prefix box and zoom combo are moved to start 3 pixels
        /// right of their labels.
        /// </summary>
        void SetCultureInfoControls()
        {
            this.Text = ResourceSigner.frmSettings_FormText;
            tabZoom.Text = ResourceSigner.frmSettings_ZoomTabText;
            grpZoomOptions.Text = ResourceSigner.frmSettings_GrpZoomText;
            lblDefaultZoom.Text = ResourceSigner.frmSettings_ZoomText + ":";
            tabOSK.Text = ResourceSigner.frmSettings_OSKTabText;
            grpOSK.Text = ResourceSigner.frmSettings_OSKGrpText;
            chkOSK.Text = ResourceSigner.frmSettings_ChkAvailableText;
            tabSignatureField.Text = ResourceSigner.Common_SignField;
            radioSignFldName.Text = ResourceSigner.Preferences_PromptSignprefield;
            lblSignFldName.Text = ResourceSigner.Preferences_SignFieldNamePrefix + ":";
            radioAutoSignFldName.Text = ResourceSigner.Preferences_InsertSign;
            chkTransparency.Text = ResourceSigner.Preferences_SignFieldTransparency;
            chkSignatureValidate.Text = ResourceSigner.Preferences_SignFieldValidate;
            tabDateFormat.Text = ResourceSigner.Preferences_DateFormat;
            groupBox2.Text = ResourceSigner.Preferences_DatePresentation;
            label4.Text = ResourceSigner.Preferences_Preview + ":";
            label3.Text = ResourceSigner.Preferences_DateTime + ":";
            label2.Text = ResourceSigner.Preferences_Prefix + ":";
            btnOk.Text = ResourceSigner.Common_AltOk;
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            btnApply.Text = ResourceSigner.Common_AltApply;
            if (CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                txtSignFldNamePrefix.Left = lblSignFldName.Right + 3;
                cmbZoomOptions.Left = lblDefaultZoom.Right + 3;
            }
        }

        /// <summary>
        /// Rebuilds the preview from the current time and the selected format. The invariant
        /// culture makes a "/" in the format print as "/" whatever the user's culture. With a
        /// prefix other than index 0, the result is the prefix text, a space, then the date.
        /// </summary>
        private void cmbDatePrefix_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbDateTimeFormat.SelectedItem != null)
            {
                var selectedItem = (KeyValuePair<string, string>)cmbDateTimeFormat.SelectedItem;
                if (selectedItem.Value != null)
                {
                    var selectedValue = selectedItem.Value;
                    if (cmbDatePrefix.SelectedIndex == 0)
                        txtPreview.Text = DateTime.Now.ToString(selectedValue, CultureInfo.InvariantCulture);
                    else
                        txtPreview.Text = cmbDatePrefix.Text + " " + DateTime.Now.ToString(selectedValue, CultureInfo.InvariantCulture);
                }
            }
            btnApply.Enabled = true;
            _dirty = true;
        }

        /// <summary>
        /// Same preview logic as the prefix handler, run when the format changes.
        /// </summary>
        private void cmbDateTimeFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbDateTimeFormat.SelectedItem != null)
            {
                var selectedItem = (KeyValuePair<string, string>)cmbDateTimeFormat.SelectedItem;
                if (selectedItem.Value != null)
                {
                    var selectedValue = selectedItem.Value;
                    if (cmbDatePrefix.SelectedIndex == 0)
                        txtPreview.Text = DateTime.Now.ToString(selectedValue, CultureInfo.InvariantCulture);
                    else
                        txtPreview.Text = cmbDatePrefix.Text + " " + DateTime.Now.ToString(selectedValue, CultureInfo.InvariantCulture);
                }
            }
            btnApply.Enabled = true;
            _dirty = true;
        }

        private void cmbZoomOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
            _dirty = true;
        }

        /// <summary>
        /// Saves only when there are pending edits. If saving fails, DialogResult is reset to None
        /// and the form stays open with the edits kept.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if(_dirty && !ApplyChanges())
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            this.Close();
        }
        /// <summary>
        /// Closes without saving. Anything already saved with Apply stays saved.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void chkOSK_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
            _dirty = true;
        }

        /// <summary>
        /// In prompt mode the prefix is not used, so the box is disabled. In auto mode it is
        /// enabled and focused for typing.
        /// </summary>
        private void radioSignFldName_CheckedChanged(object sender, EventArgs e)
        {
            if (radioSignFldName.Checked)
                txtSignFldNamePrefix.Enabled = false;
            else if (!radioSignFldName.Checked)
            {
                txtSignFldNamePrefix.Enabled = true;
                txtSignFldNamePrefix.Focus();
            }
            btnApply.Enabled = true;
            _dirty = true;
        }

        /// <summary>
        /// Saves without closing. The dirty state is cleared only on success, so a later Ok tries
        /// again after a failure.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (ApplyChanges())
            {
                _dirty = false;
                btnApply.Enabled = false;
            }
        }

        /// <summary>
        /// Starts from the current stored dictionary, so keys this form does not edit are passed
        /// back as read. Any exception, including one from the save, is shown in a message box and
        /// reported as false.
        /// </summary>
        private bool ApplyChanges()
        {
            try
            {
                UpdateRegistry update = new UpdateRegistry();
                Dictionary<string, object> registry = update.GetRegistryValues();
                if (chkOSK.Checked)
                {
                    registry["OnScreenKeyboard"] = "1";
                }
                else
                    registry["OnScreenKeyboard"] = "0";
                // Stores the selected item itself, the same text that Load later finds with
                // FindStringExact.
                registry["ZoomValue"] = cmbZoomOptions.SelectedItem;
                // Booleans are saved as 0/1, matching the Convert.ToInt32/ToBoolean reading in
                // Load.
                registry["SignatureFieldNameOption"] = Convert.ToInt32(radioSignFldName.Checked);
                registry["SignatureFieldNamePrefix"] = txtSignFldNamePrefix.Text;
                registry["SignatureTransparency"] = Convert.ToInt32(chkTransparency.Checked);
                registry["SignatureValidation"] = Convert.ToInt32(chkSignatureValidate.Checked);
                registry["DatePrefix"] = cmbDatePrefix.Text;
                var selectedItem = (KeyValuePair<string, string>)cmbDateTimeFormat.SelectedItem;
                if (selectedItem.Value != null)
                {
                    var selectedValue = selectedItem.Value;
                    registry["DateTimeFormat"] = selectedValue;
                }
                else
                    registry["DateTimeFormat"] = "yyyy-MM-ddThh:mm:ssK"; // default value

                // PDFSigner._oskData is updated only after the save returns, so a failed save
                // leaves it unchanged.
                update.SetRegistryValues(registry);

                PDFSigner._oskData = registry["OnScreenKeyboard"].ToString();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Like the other simple handlers, this only marks the form dirty; values are read from the
        /// controls when saving.
        /// </summary>
        private void chkTransparency_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
            _dirty = true;
        }

        private void chkSignatureValidate_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
            _dirty = true;
        }

        /// <summary>
        /// Fires on every keystroke, and also when Load sets the stored prefix, which is why Load
        /// resets _dirty at the end.
        /// </summary>
        private void txtSignFldNamePrefix_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
            _dirty = true;
        }
    }
}

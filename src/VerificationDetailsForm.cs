/*
 * Shows signature verification results on three read-only tabs. Callers fill the form through
 * write-only setters in the designer half: most write straight into a text box, but public key
 * data, raw certificate data and thumbprint are kept in fields and copied into their boxes only
 * when the form loads. On Load, labels, tab titles, the button and the caption take their text
 * from ResourceSigner. The labels are realigned for Spanish, and the right-hand column of the
 * certificate tab is restacked.
 */
using System;
using System.Windows.Forms;

namespace SignTool
{
    public partial class VerificationDetailsForm : System.Windows.Forms.Form
    {
        public VerificationDetailsForm()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Language Support Feature in the Signature process

        /// <summary>
        /// Load fires once, before the form is first shown, so the three buffered values must be
        /// set before then to appear.
        /// </summary>
        private void VerificationDetailsForm_Load(object sender, EventArgs e)
        {
            SetCultureInfoControls();
        }

        /// <summary>
        /// Every label gets its resource string plus a colon. Tab pages are reached by index in the
        /// order InitializeComponent added them: 0 verification, 1 signer, 2 certificate.
        /// </summary>
        private void SetCultureInfoControls()
        {
            //Raw Certificate Detail
            this.lblRawCertificateData.Text = ResourceSigner.Verification_RawCertificate + ":";
            this.lblSignatureAlgorithm.Text = ResourceSigner.Verification_SignAlg + ":";
            this.lblPublicKeyData.Text = ResourceSigner.Verification_KeyData + ":";
            this.lblPublicKeyAlgorithm.Text = ResourceSigner.Verification_KeyAlg + ":";
            this.lblVersionNo.Text = ResourceSigner.Verification_VersionNo + ":";
            this.lblThumbprint.Text = ResourceSigner.Verification_Thumbprint + ":";
            this.lblSerialNo.Text = ResourceSigner.Verification_SerialNo + ":";
            this.lblValidTo.Text = ResourceSigner.Verification_ValidTo + ":";
            this.lblValidFrom.Text = ResourceSigner.Verification_ValidFrom + ":";
            this.lblIssuer.Text = ResourceSigner.Verification_Issuer + ":";
            this.lblIssuedTo.Text = ResourceSigner.Verification_IssuedTo + ":";
            this.tabSigProps.TabPages[2].Text = ResourceSigner.Verification_certificatedetails;


            //Signer Details

            this.lbleMail.Text = ResourceSigner.Common_Email + ":";
            this.lblLastName.Text = ResourceSigner.Common_LastName + ":";
            this.lblFirstName.Text = ResourceSigner.Common_FirstName + ":";
            this.tabSigProps.TabPages[1].Text = ResourceSigner.Verification_SignerDetails;



            //Verification Details
            this.lblValidity.Text = ResourceSigner.Verification_Validity + ":";
            this.lblVerified.Text = ResourceSigner.Verification_Verified + ":";
            this.lblSigned.Text = ResourceSigner.Verification_Signed + ":";
            this.btnOK.Text = ResourceSigner.Common_AltOk;
            this.tabSigProps.TabPages[0].Text = ResourceSigner.Verification_VerificationDetails;

            // The buffered values are copied only here; setting those properties after Load
            // changes the fields but not what is displayed.
            txtPublicKeyData.Text = _strPublicKeyData;
            txtRawCertificateData.Text = _strRawCertificateData;
            txtThumbprint.Text = _strThumbPrint;
            this.Text = ResourceSigner.Verification_SignatureProperties;

            // Only the exact culture name "es-ES" matches; other Spanish cultures such as "es-MX"
            // keep the designer layout.
            if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                // AutoSize is turned off so SetBounds can give these labels the position and size
                // of a reference label, lblVerified here. That gives the labels on this tab one
                // shared right edge.
                lblSigned.AutoSize = false;
                lblValidity.AutoSize = false;
                lblSigned.SetBounds(lblVerified.Location.X, lblSigned.Location.Y, lblVerified.Width, lblVerified.Height);
                lblValidity.SetBounds(lblVerified.Location.X, lblValidity.Location.Y, lblVerified.Width, lblVerified.Height);
                // Each box starts 3 pixels past its label's right edge; for example, a label
                // ending at x 85 puts the box at x 88.
                txtSignedDate.Left = lblSigned.Right + 3;
                // lblVerified is the reference label and keeps AutoSize, so its box follows its
                // own current width.
                txtVerifiedDate.Left = lblVerified.Right + 3;
                txtValidityInfo.Left = lblValidity.Right + 3;

                lblFirstName.AutoSize = false;
                lblLastName.AutoSize = false;
                lblFirstName.SetBounds(lbleMail.Location.X, lblFirstName.Location.Y, lbleMail.Width, lbleMail.Height);
                lblLastName.SetBounds(lbleMail.Location.X, lblLastName.Location.Y, lbleMail.Width, lbleMail.Height);
                txtFirstName.Left = lblFirstName.Right + 3;
                // This uses lblFirstName.Right, but both name labels were given lbleMail's X and
                // width, so it equals lblLastName.Right.
                txtLastName.Left = lblFirstName.Right + 3;
                txtemail.Left = lbleMail.Right + 3;


                // lblPublicKeyAlgorithm is the reference label for the certificate tab's left
                // column and is itself left unchanged.
                lblIssuedTo.AutoSize = false;
                lblIssuer.AutoSize = false;
                lblValidFrom.AutoSize = false;
                lblValidTo.AutoSize = false;
                lblSerialNo.AutoSize = false;
                lblVersionNo.AutoSize = false;
                lblSignatureAlgorithm.AutoSize = false;
                lblIssuedTo.SetBounds(lblPublicKeyAlgorithm.Location.X, lblIssuedTo.Location.Y, lblPublicKeyAlgorithm.Width, lblPublicKeyAlgorithm.Height);
                lblIssuer.SetBounds(lblPublicKeyAlgorithm.Location.X, lblIssuer.Location.Y, lblPublicKeyAlgorithm.Width, lblPublicKeyAlgorithm.Height);
                lblValidFrom.SetBounds(lblPublicKeyAlgorithm.Location.X, lblValidFrom.Location.Y, lblPublicKeyAlgorithm.Width, lblPublicKeyAlgorithm.Height);
                lblValidTo.SetBounds(lblPublicKeyAlgorithm.Location.X, lblValidTo.Location.Y, lblPublicKeyAlgorithm.Width, lblPublicKeyAlgorithm.Height);
                lblSerialNo.SetBounds(lblPublicKeyAlgorithm.Location.X, lblSerialNo.Location.Y, lblPublicKeyAlgorithm.Width, lblPublicKeyAlgorithm.Height);
                lblVersionNo.SetBounds(lblPublicKeyAlgorithm.Location.X, lblVersionNo.Location.Y, lblPublicKeyAlgorithm.Width, lblPublicKeyAlgorithm.Height);
                lblSignatureAlgorithm.SetBounds(lblPublicKeyAlgorithm.Location.X, lblSignatureAlgorithm.Location.Y, lblPublicKeyAlgorithm.Width, lblPublicKeyAlgorithm.Height);
                txtIssuedTo.Left = lblIssuedTo.Right + 3;
                txtIssuer.Left = lblIssuer.Right + 3;
                txtValidFrom.Left = lblValidFrom.Right + 3;
                txtValidTo.Left = lblValidTo.Right + 3;
                txtSerialNo.Left = lblSerialNo.Right + 3;
                txtVersionNo.Left = lblVersionNo.Right + 3;
                txtPublicKeyAlgorithm.Left = lblPublicKeyAlgorithm.Right + 3;
                txtSignatureAlgorithm.Left = lblSignatureAlgorithm.Right + 3;
            }
            // This runs for every culture and stacks the right column downward with 10 pixel gaps.
            // Each line reads the Bottom set by the line before, so the order matters. At designer
            // sizes, the public key box ends at 34+37=71, so the label moves to 81.
            lblRawCertificateData.Top = txtPublicKeyData.Bottom + 10;
            txtRawCertificateData.Top = lblRawCertificateData.Bottom + 10;
            lblThumbprint.Top = txtRawCertificateData.Bottom + 10;
            txtThumbprint.Top = lblThumbprint.Bottom + 10;
        }
        #endregion


    }
}

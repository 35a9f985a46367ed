using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Globalization;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System.Text;
using System.Security.Cryptography.Pkcs;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Asn1;
using System.Security.Principal;

namespace SignTool
{
	public partial class PDFSigner : Form
	{
		/// <summary>
		/// Method where the ink annotation rectangle under the pointer is located
		/// </summary>
		private void DrawPencilRectangle()
		{
            _reader = null;

			try
            {

                if (_secureWithOpenPwd == true)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }


                //get all the signature fields.
                List<string> sigfields = new List<String>(_reader.AcroFields.GetSignatureNames());

                //if there are signature fields, then a pencil rectangle is not looked up. Return.
                if (sigfields.Count > 0)
                {
                    return;
                }
                PdfDictionary pg = _reader.GetPageN(hToolcmbNavigation.SelectedIndex + 1);

                //get all the annotations in the current PDF page.
                PdfArray annots = pg.GetAsArray(PdfName.ANNOTS);

                // A page without an Annots array, or with an empty one, leaves _pencilRect and the
                // _g values untouched.
                if (annots == null || annots.Length == 0)
				{
					return;
				}
                // The first ink annotation under the pointer, found as checkStickyNoteExists finds a
                // note: its /Rect, corners in any order, is mapped onto the shown (turned, cropped)
                // page. _gY0/_gY1 count up from the bottom of the shown page for PaintPencilRectangle.
                RectangleF box;
                int index;
                if (FindAnnotation(_reader, PdfName.INK, _X1, _Y1, null, out box, out index) != null)
                {
                    _gX0 = box.Left;
                    _gX1 = box.Right;
                    _gY0 = (float)_pdfPageHeight - box.Bottom;
                    _gY1 = (float)_pdfPageHeight - box.Top;
                    _pencilRect = true;
                }
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (_reader != null)
				{
					_reader.Close();
                }
			}
		}
        /// <summary>
        /// Method where the pointer will be changed as hand if the mouse pointer is in signature field.
        /// </summary>
		private void EndPencilRectangle()
		{
			SetCursorPosition();
		}

        /// <summary>
        /// Method where mouse pointer is converted into a hand symbol when there is unsigned signature field in the current pdf page.
        /// </summary>
		private void ConvertMousePointer(int x, int y)
		{
            try
			{
                //reset the mouse pointer to default cursor.
                _innerpic.Cursor = Cursors.Default;
				//convert the xy points of mouse to the selected image page in ratio between 0 !and actual dimension.
				float xPos = (x * (float)_pdfPageWidth) / (float)curPageWidth;
				float yPos = (y * (float)_pdfPageHeight) / (float)curPageHeight;
                _reader = null;
                if (_secureWithOpenPwd == true)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }
                //convert the mouse pointer to hand symbol if the mouse pointer is over the signature field.
                if (_signedVersion == false)
					{
                        //get all the unsigned field names.
                        List<string> unsignedFields = new List<String>(_reader.AcroFields.GetBlankSignatureNames());
                        for (int i = 0; i < unsignedFields.Count; i++)
                        {
                            //get field position values.
                            IList<FieldPosition> fieldPositons = _reader.AcroFields.GetFieldPositions5(unsignedFields[i].ToString());

                            if (fieldPositons.Count > 0 && (hToolcmbNavigation.SelectedIndex + 1) == fieldPositons[0].page)
						    {
							    // Only the first widget position of each field is tested. The Y
							    // test uses _picBoxHeight, not the page height, to flip the axis.
							    if (xPos <= fieldPositons[0].position.Right && xPos >= fieldPositons[0].position.Left &&
								    (_picBoxHeight - yPos) <= fieldPositons[0].position.Top && (_picBoxHeight - yPos) >= fieldPositons[0].position.Bottom)
							    {
                                    // Blank fields flagged read-only keep the default cursor.
                                    if (SignFieldReadOnly(_reader, unsignedFields[i].ToString()) == false)
                                    {
                                        _innerpic.Cursor = Cursors.Hand;
                                    }
                                }
						    }
                        }
					}
				//get all the signed fields.
                List<string> signaturenames = new List<String>(_reader.AcroFields.GetSignatureNames());
                // Signed fields show the hand whatever their read-only flag, and whatever
                // _signedVersion is.
                for (int i = 0; i < signaturenames.Count; i++)
                {
                    //get field position values.
                   IList<FieldPosition> signaturefieldposition = _reader.AcroFields.GetFieldPositions5(signaturenames[i].ToString());
                    if (signaturefieldposition.Count > 0 && (hToolcmbNavigation.SelectedIndex + 1) == signaturefieldposition[0].page)
					{
						if (xPos <= signaturefieldposition[0].position.Right && xPos >= signaturefieldposition[0].position.Left &&
							 (_picBoxHeight - yPos) <= signaturefieldposition[0].position.Top && (_picBoxHeight - yPos) >= signaturefieldposition[0].position.Bottom)
						{
							_innerpic.Cursor = Cursors.Hand;
						}
					}
				}
				// The reader is closed here and closed again in finally.
				if (_reader != null)
				{
					_reader.Close();
                }
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (_reader != null)
				{
					_reader.Close();
                }
			}

		}
        /// <summary>
        /// Method to draw rectangle in pdf selected signature field region.
        /// </summary>
		private void SelectField()
		{
			_sigX0 = 0;
			_sigX1 = 0;
			_sigY0 = 0;
			_sigY1 = 0;
            //Convert the signature field positions with respect to the current pdf page image dimension.
            _sigX0 = (int)Math.Ceiling(curPageWidth * (_gX0 - _cropLeft)) / (int)_pdfPageWidth;
            _sigY0 = (int)Math.Ceiling(curPageHeight * (_gY0 - _cropBottom)) / (int)_pdfPageHeight;
            _sigX1 = (int)Math.Ceiling(curPageWidth * (_gX1 - _cropLeft)) / (int)_pdfPageWidth;
            _sigY1 = (int)Math.Ceiling(curPageHeight * (_gY1 - _cropBottom)) / (int)_pdfPageHeight;

            //Specify the rectangle size.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(_sigX0, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0, _sigX1 - _sigX0, _sigY1 - _sigY0);

            //Draw a rectangle in picture box graphics.
            using (Graphics g = Graphics.FromImage(_Bmp))
            {
                Pen dashPen = new Pen(Color.Black, 2);
                float[] f = { 2, 2 };
                dashPen.DashPattern = f;
                g.DrawRectangle(dashPen, rect);
                dashPen.Dispose();
            }
            //Check for the rectangle bottom and top boundaries.
            if (_sigY1 > _innerpic.Height || _sigY1 < 0)
            {
                _listClick = false;
                return;
            }
            //Within top and bottom boundaries autoscroll the page.
            if (_splitter1.Panel2.VerticalScroll.Visible == true)
            {
                // Scrolls so that the field's top edge sits at the top of the panel.
                _splitter1.Panel2.VerticalScroll.Value = _innerpic.Height - _sigY1;
            }
            _splitter1.Panel2.AutoScroll = true;
            _listClick = false;
        }
		/// <summary>
		/// Method where rectangle will be painted with blue color
		/// </summary>
		private void PaintPencilRectangle()
		{
			//Convert the signature field positions with respect to the current pdf page image dimension.
			int gx0 = (int)Math.Ceiling(curPageWidth * (_gX0)) / (int)_pdfPageWidth;
			int gy0 = (int)Math.Ceiling(curPageHeight * (_gY0)) / (int)_pdfPageHeight;
			int gx1 = (int)Math.Ceiling(curPageWidth * (_gX1)) / (int)_pdfPageWidth;
			int gy1 = (int)Math.Ceiling(curPageHeight * (_gY1)) / (int)_pdfPageHeight;

            //Specify the rectangle size.
            _borderRect = new System.Drawing.Rectangle(gx0, _innerpic.Height - (gy1 - gy0) - gy0, gx1 - gx0, gy1 - gy0);

            //Draw a rectangle in picture box graphics.
            using (Graphics g = Graphics.FromImage(_Bmp))
            {
                Pen borderPen = new Pen(Color.Blue, 1);
				g.DrawRectangle(borderPen, _borderRect);
				borderPen.Dispose();
			}
		}

		/// <summary>
		/// Method to display validity icons on signature form field.
		/// </summary>
		private void SetValidityIcons()
		{
            _reader = null;
			try
			{
                if (_secureWithOpenPwd == true)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }
				// cropTopGap is the distance in points from the crop top to the page top. Dividing
				// by 72 converts points to pixels at _imageDPI. For example, cropTopGap 72 at 96 DPI
				// gives 96 px.
				float cropTopGap = _pageRect.Height - _CropTop;
				float cropTop = (_imageDPI * cropTopGap) / 72;
				float cropBottom = (_imageDPI * (float)_cropBottom) / 72;
				if (_signedVersion == false)
				{

					List<string> fields = new List<String>(_reader.AcroFields.GetBlankSignatureNames());
					if (fields.Count > 0)
					{
						for (int i = 0; i < fields.Count; i++)
						{
							IList<FieldPosition> fieldPositons = _reader.AcroFields.GetFieldPositions5(fields[i].ToString());
							if (fieldPositons.Count > 0 && (hToolcmbNavigation.SelectedIndex + 1) == fieldPositons[0].page)
							{
                                // This assigns the page that was just matched, so the selected
                                // index keeps the same value.
                                hToolcmbNavigation.SelectedIndex = fieldPositons[0].page - 1;
								_sigX0 = 0; _sigX1 = 0;
								_sigY0 = 0; _sigY1 = 0;
                                _sigX0 = (int)Math.Ceiling(curPageWidth * ((fieldPositons[0].position.Left - _cropLeft))) / (int)_pdfPageWidth;
                                _sigY0 = (int)Math.Ceiling(curPageHeight * (fieldPositons[0].position.Bottom + cropTopGap)) / (int)_pdfPageHeight;
                                _sigX1 = (int)Math.Ceiling(curPageWidth * ((fieldPositons[0].position.Right - _cropLeft))) / (int)_pdfPageWidth;
                                _sigY1 = (int)Math.Ceiling(curPageHeight * (fieldPositons[0].position.Top + cropTopGap)) / (int)_pdfPageHeight;
                                if (SignFieldReadOnly(_reader, fields[i].ToString()) == false)
                                {
                                    // The 1 px inset, the width less 2 and the height less 1 keep
                                    // the shading inside the field border. The crop pixel offsets
                                    // shift it to the displayed area.
                                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(_sigX0 + 1, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0 + 1 + (int)cropTop + (int)cropBottom, (_sigX1 - _sigX0) - 2, (_sigY1 - _sigY0) - 1);

                                    //Draw a rectangle in picture box graphics.
                                    using (Graphics g = Graphics.FromImage(_Bmp))
                                    {
                                        //Draw a annotation background rectangle
                                        System.Drawing.Brush brush = new SolidBrush(System.Drawing.Color.FromArgb(128, 154, 204, 245));
                                        g.FillRectangle(brush, rect);
                                    }
                                }
                                Bitmap _innerImage = null;
								// If culture is Spanish then use Spanish images by checking culture.
								if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "es-ES")
								{
									_innerImage = Resource1.unsigned_Spanish;
								}
								else
								{
									_innerImage = Resource1.unsigned;
								}
								// Convert image to stream.
								MemoryStream ms = new MemoryStream();
								_innerImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
								//Convert stream into image.
								System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
								ms.Dispose();
								// Specify the region to draw.
                                System.Drawing.Rectangle iconRect = new System.Drawing.Rectangle(_sigX0 + 1, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0 + 1 + (int)cropTop + (int)cropBottom, img.Width, img.Height);

								//Draw a rectangle in picture box graphics.
								using (Graphics g = Graphics.FromImage(_Bmp))
								{
									// draw notch image.
									g.DrawImage(img, iconRect);
								}
							}
						}
					}
				}
				List<string> signames = new List<String>(_reader.AcroFields.GetSignatureNames());
				UpdateRegistry reg = new UpdateRegistry();
				Dictionary<string, object> regValues = reg.GetRegistryValues();
				// Any registry value other than "1" shows a text summary in the status panel
				// instead of per-field icons. A missing key throws and is reported through the
				// message box.
				if (regValues["SignatureValidation"].ToString() != "1")
				{
					statusPanel.Text = " " + DisplaySignatureStatus(_reader);
				}
				else
				{
					statusPanel.Text = "";
					if (signames.Count > 0)
					{
						for (int i = 0; i < signames.Count; i++)
						{
							IList<FieldPosition> signaturefieldpositons = _reader.AcroFields.GetFieldPositions5(signames[i].ToString());
							if (signaturefieldpositons.Count > 0 && (hToolcmbNavigation.SelectedIndex + 1) == signaturefieldpositons[0].page)
							{
                                hToolcmbNavigation.SelectedIndex = signaturefieldpositons[0].page - 1;
                                _sigX0 = (int)Math.Ceiling(curPageWidth * (signaturefieldpositons[0].position.Left - _cropLeft)) / (int)_pdfPageWidth;
                                _sigY0 = (int)Math.Ceiling(curPageHeight * (signaturefieldpositons[0].position.Bottom + cropTopGap)) / (int)_pdfPageHeight;
                                _sigX1 = (int)Math.Ceiling(curPageWidth * (signaturefieldpositons[0].position.Right - _cropLeft)) / (int)_pdfPageWidth;
                                _sigY1 = (int)Math.Ceiling(curPageHeight * (signaturefieldpositons[0].position.Top + cropTopGap)) / (int)_pdfPageHeight;
                                Bitmap _signicon = GetSignatureValidityIcon(_reader, signames[i].ToString());

                                // Status codes outside 1, 2, 3 and -1 give no icon, so nothing is
                                // drawn for that field.
                                if (_signicon != null)
                                {
                                    MemoryStream ms = new MemoryStream();
                                    _signicon.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                    System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                                    ms.Dispose();

                                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(_sigX0, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0 + (int)cropTop + (int)cropBottom, img.Width, img.Height);

                                    //Draw a sign icon in picture box graphics.
                                    using (Graphics g = Graphics.FromImage(_Bmp))
                                    {
                                        g.DrawImage(img, rect);
                                    }
                                }
                            }

						}
					}
				}

				if (_reader != null)
				{
					_reader.Close();
                }
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (_reader != null)
				{
					_reader.Close();
                }
			}

		}

        /// <summary>
        /// Fields without any widget position are ignored. The codes are 1 invalid, 2 valid, 3
        /// valid with later changes, and -1 unknown.
        /// </summary>
        private string DisplaySignatureStatus(PdfReader _reader)
        {
            List<string> names = new List<String>(_reader.AcroFields.GetSignatureNames());
            bool sigInvalid = false;
            UpdateRegistry reg = new UpdateRegistry();
            Dictionary<string, object> regValues = reg.GetRegistryValues();

            if (names.Count > 0)
            {
                for (int i = 0; i < names.Count; i++)
                {

                    IList<FieldPosition> signaturefieldpositons = _reader.AcroFields.GetFieldPositions5(names[i].ToString());
                    if (signaturefieldpositons.Count > 0)
                    {

                        int sigstatus = VerifySignatureStatus(_reader, names[i].ToString());
                        //When there is only one signature field in PDF and signature still valid
                        if (names.Count == 1 && sigstatus == 2)
                        {
                            _signatureStatus = ResourceSigner.Main_SignValidUnchange;

                        }
                        //When there is only one signature field in PDF and signature is valid with changes
                        else if (names.Count == 1 && sigstatus == 3)
                        {
                            _signatureStatus = ResourceSigner.Main_SignatureValidChange;

                        }
                        else
                        {
                            // When there are multiple signature fields in PDF and the signature is valid.
                            if (names.Count > 1 && (sigstatus == 3 || sigstatus == 2))
                            {
                                _signatureStatus = ResourceSigner.Main_SignaturesValidChange;
                            }
                            else
                            {
                                if (sigstatus == 1)
                                {
                                    sigInvalid = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _signatureStatus = ResourceSigner.Main_SignStatusNotSigned;           
            }

            // One invalid signature overrides every other status, checked after the loop so that
            // order does not matter.
            if (sigInvalid==true)
            {
                _signatureStatus = ResourceSigner.Main_SignInvalid;
            }
			
                               
           	// If signatures exist but none has a position, or none has a recognized status, the
           	// value left from an earlier call is returned.
           	return _signatureStatus;
        }
        /// <summary>
        /// Method to get the validity icon of a signature field.
        /// </summary>
        private Bitmap GetSignatureValidityIcon(PdfReader reader, string signFieldName)
        {
            Bitmap _sigvalidIcon = null;
            try
            {
                // A status that matches no branch returns null, and callers must check for it. On
                // an exception the message is shown and null is returned.
                int sigstatus = VerifySignatureStatus(reader, signFieldName);
                // When signature is not valid.
                if (sigstatus == 1)
                {
                    _sigvalidIcon = Resource1.Corrupt;
                }
                //When signature is valid.
                else if (sigstatus == 2)
                {
                    _sigvalidIcon = Resource1.Valid;
                }
                //When signature is valid with changes.
                else if (sigstatus == 3)
                {
                    _sigvalidIcon = Resource1.Valid_Changes;
                }
                else if(sigstatus == -1)
                {
                    _sigvalidIcon = Resource1.Questionmark;
                }
                return _sigvalidIcon;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);        
                return _sigvalidIcon;
            }
		}
		/// <summary>
		/// Method to get the isSignfldReadonly flag.
		/// </summary>
		private bool SignFieldReadOnly(PdfReader reader, string signFldName)
		{
            try
            {
                 // Only widgets on the currently selected page are checked. The first read-only
                 // one found returns true.
                 IList<FieldPosition> signaturefieldpositons = reader.AcroFields.GetFieldPositions5(signFldName);
                 if (signaturefieldpositons.Count > 0)
                 {
                     for (int i = 0; i < signaturefieldpositons.Count; i++)
                     {
                         if ((hToolcmbNavigation.SelectedIndex + 1) == signaturefieldpositons[i].page)
                         {
                             AcroFields.Item item = reader.AcroFields.GetFieldItem(signFldName);
                             if (item != null)
                             {
                                 PdfDictionary widget = null;
                                 // With several widgets, the merged dictionary at index i is read.
                                 // With one, the widget dictionary is read.
                                 if (signaturefieldpositons.Count > 1)
                                 {
                                     widget = item.GetValue(i);
                                 }
                                 else
                                 {
                                     widget = item.GetWidget(i);
                                 }
                                 if (widget != null)
                                 {
                                     PdfNumber flag = widget.GetAsNumber(PdfName.FF);
                                     if (flag != null)
                                     {
                                         // Bit 1 of Ff is the ReadOnly field flag defined by the
                                         // PDF format.
                                         if ((flag.IntValue & 1) == 1)
                                         {
                                             return true;
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 }
                 return false;
             }
             catch (Exception ex)
             {
                 MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);        
                 // If the check fails, the field is treated as editable.
                 return false;
             }

		}

		/// <summary>
		/// Get string in between the specified two substrings.
		/// </summary>
		/// <param name="begin">String to be truncated after this string</param>
		/// <param name="end">String to be truncated until this string</param>
		/// <param name="source">Source string.</param>
		/// <returns>Required substring</returns>
		private string GetStringInBetween(string begin, string end, string source)
		{

			string result = string.Empty;
			// Uses the first occurrence of begin, then the first end after it. An empty string is
			// returned when either is absent.
			int firstInd = source.IndexOf(begin);
			if (firstInd != -1)
			{
				source = source.Substring(firstInd + begin.Length);
				int lastInd = source.IndexOf(end);
				if (lastInd != -1)
				{
					result = source.Substring(0, lastInd);
				}
			}
			return result;
		}

	}
}

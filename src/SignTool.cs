/*
 * Declares three delegate types in the SignTool namespace, each taking no arguments and returning
 * nothing.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using iTextSharp.text.pdf;
using System.Xml.Serialization;
using System.Management;

namespace SignTool
{
    /// <summary>
    /// Any parameterless void method can be bound to these delegates.
    /// </summary>
    public delegate void InvokeCloseForm();
    public delegate void InvokeDisableButtons();
    public delegate void InvokeEnableButtons();
}

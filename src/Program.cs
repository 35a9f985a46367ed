using System;
using System.Windows.Forms;

namespace SignTool
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            PDFSigner signer = new PDFSigner();
            if (args.Length > 0)
            {
                signer._orgPDFFile = args[0];
            }
            // Without its configuration file the window closes itself in its constructor.
            if (!signer.IsDisposed)
            {
                Application.Run(signer);
            }
        }
    }
}

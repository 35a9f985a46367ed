using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SignTool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SignTool.Tests
{
    /// <summary>Starts the main window the way Program.Main does and drives it as a user would.</summary>
    public static class TestApp
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static string DataDir => Path.Combine(Path.GetDirectoryName(typeof(TestApp).Assembly.Location), "data");

        /// <summary>A fresh copy of a file of tests/data in a folder of its own.</summary>
        public static string CopyOf(string name = "sample.pdf")
        {
            string dir = Path.Combine(Path.GetTempPath(), "signtool-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string copy = Path.Combine(dir, name);
            File.Copy(Path.Combine(DataDir, name), copy);
            return copy;
        }

        /// <summary>Creates PDFSigner as Program.Main does (the file as first argument), shows it and waits until it is idle.</summary>
        public static PDFSigner Start(string pdfFile = null)
        {
            PDFSigner form = new PDFSigner();
            if (pdfFile != null) form._orgPDFFile = pdfFile;
            form.Show();
            Pump();
            return form;
        }

        public static void Pump(int rounds = 5)
        {
            for (int i = 0; i < rounds; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(All).First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>A field of the object's class or of a base class (private fields of a base class included).</summary>
        static FieldInfo Field(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return f;
            }
            return null;
        }

        public static T Get<T>(object target, string name)
        {
            Type t = target.GetType();
            FieldInfo f = Field(t, name);
            if (f != null) return (T)f.GetValue(target);
            return (T)t.GetProperty(name, All).GetValue(target, null);
        }

        public static void Set(object target, string name, object value)
        {
            Type t = target.GetType();
            FieldInfo f = Field(t, name);
            if (f != null) f.SetValue(target, value); else t.GetProperty(name, All).SetValue(target, value, null);
        }

        /// <summary>Clicks a menu item or tool strip button of the form by its field name.</summary>
        public static void Click(object form, string itemName)
        {
            Get<ToolStripItem>(form, itemName).PerformClick();
            Pump();
        }

        /// <summary>
        /// Answers the next modal dialog: when a form whose type name is <paramref name="formType"/> opens
        /// (e.g. "MessageBoxForm" for a MessageBox, "OpenFileDialog", or a dialog class of the program),
        /// <paramref name="answer"/> runs on it. Returns a handle that tells whether it was answered.
        /// </summary>
        public static Answered Answer(string formType, Action<Form> answer)
        {
            var timer = new Timer { Interval = 50 };
            var result = new Answered { Timer = timer };
            timer.Tick += delegate
            {
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == formType && f.Visible);
                if (dlg == null) return;
                timer.Stop();
                result.Form = dlg;
                result.Text = string.Join(" ", dlg.Controls.Cast<Control>().Select(c => c.Text)) + " " + dlg.Text;
                answer(dlg);
                timer.Dispose();
            };
            timer.Start();
            return result;
        }

        /// <summary>Answers the next message box with the given result.</summary>
        public static Answered AnswerMessageBox(DialogResult result) => Answer("MessageBoxForm", f => f.DialogResult = result);

        public class Answered
        {
            public Form Form;
            public string Text;
            internal Timer Timer;
            public bool Done => Form != null;
            /// <summary>Stops waiting: a dialog that has not come by now is not answered later.</summary>
            public void Stop() => Timer.Dispose();
        }
    }
}

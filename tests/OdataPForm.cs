// Shared fixture for tests of the OdataP window: a temporary project root, the CoordSet folder that
// frmDataProc's Load reads beside the running program, and the form built and shown as Program.Main
// builds it. Private members are reached by name. Needs a display (xvfb-run) and MONO_IOMAP=all.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OdataP;
using Xunit;

namespace Tests
{
    [CollectionDefinition("OdataPForm", DisableParallelization = true)]
    public class OdataPFormCollection { }

    public sealed class OdataPForm : IDisposable
    {
        const BindingFlags Member = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        readonly string dir;
        /// <summary>The project root, ending in a backslash as the program keeps it.</summary>
        public readonly string Root;
        public readonly frmDataProc Form;

        public OdataPForm()
        {
            dir = Path.Combine(Path.GetTempPath(), "odatap-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Root = dir + "\\";
            // Load reads Application.StartupPath\CoordSet\Ellipse.csv: under a test runner that is the
            // runner's folder, so the CoordSet built beside the tests is copied there once.
            string from = Path.Combine(Path.GetDirectoryName(new Uri(typeof(OdataPForm).Assembly.CodeBase).LocalPath), "CoordSet");
            string to = Path.Combine(Application.StartupPath, "CoordSet");
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                if (!File.Exists(Path.Combine(to, Path.GetFileName(f))))
                    File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            Form = new frmDataProc(false);
            Form.m_ProjPathRoot = Root;
            Form.Show();
        }

        /// <summary>A file in the project root.</summary>
        public string PathOf(string name) { return Path.Combine(dir, name); }

        public T Get<T>(string field) { return (T)typeof(frmDataProc).GetField(field, Member).GetValue(Form); }

        public void Set(string field, object value) { typeof(frmDataProc).GetField(field, Member).SetValue(Form, value); }

        /// <summary>Calls a method of the form; ref and out arguments come back in args.</summary>
        public object Call(string method, params object[] args)
        {
            foreach (MethodInfo m in typeof(frmDataProc).GetMethods(Member))
                if (m.Name == method && Fits(m.GetParameters(), args))
                    return m.Invoke(Form, args);
            throw new MissingMethodException(method);
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType;
                if (args[i] != null && !t.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        /// <summary>Runs an event handler as a click does.</summary>
        public void Click(string handler) { Call(handler, Form, EventArgs.Empty); }

        public void Dispose()
        {
            // Dispose, not Close: closing runs the .dam sync of FormClosing.
            Form.Dispose();
            Directory.Delete(dir, true);
        }
    }
}

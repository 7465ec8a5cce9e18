using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The viewer started as its own executable in an application domain of its own, beside its configuration (the
    /// viewer is then the entry assembly): a test makes its job in the domain, starts the viewer, which runs until
    /// the job leaves it, checks what the job noted and disposes the domain, which unloads it.
    /// </summary>
    public sealed class ViewerDomain : IDisposable
    {
        private readonly string m_Program = typeof(NovapointViewer).Assembly.Location;

        private readonly AppDomain m_Domain;

        public ViewerDomain()
        {
            m_Domain = AppDomain.CreateDomain("Viewer", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(m_Program), ConfigurationFile = m_Program + ".config" });
        }

        /// <summary>Makes a <typeparamref name="T"/> in the viewer's domain.</summary>
        public T Create<T>() where T : MarshalByRefObject
        {
            return (T)m_Domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        /// <summary>
        /// Runs the viewer in English on the Norwegian configuration, with no report of an abnormal end of an earlier
        /// session, and <paramref name="arguments"/>, until it exits.
        /// </summary>
        public void Run(params string[] arguments)
        {
            var commandLine = new[] { "--language:ENU", "--config:Norway", "--detectabnormalshutdown" };
            m_Domain.ExecuteAssembly(m_Program, commandLine.Concat(arguments).ToArray());
        }

        public void Dispose()
        {
            AppDomain.Unload(m_Domain);
            // A viewer's domain that owned the clipboard (its Copy) answers no request for it once unloaded, and each
            // paste check of a later viewer waits for its answer: the clipboard is let go.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetSelectionOwner(display, XInternAtom(display, "CLIPBOARD", false), IntPtr.Zero, IntPtr.Zero);
            XCloseDisplay(display);
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11")]
        private static extern int XSetSelectionOwner(IntPtr display, IntPtr selection, IntPtr owner, IntPtr time);

        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);
    }
}

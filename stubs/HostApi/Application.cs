// Stand-in for the host CAD program's API (not the real host): the application object and text
// translation that the plug-ins call.
using System;
using System.Windows.Forms;
using CamBam.UI;

namespace CamBam
{
    public static class ThisApplication
    {
        public static Form TopWindow => CamBamUI.MainUI;

        public static void AddLogMessage(string message)
        {
            CamBamUI.MainUI.log.AppendText(message + Environment.NewLine);
        }
    }
}

namespace CamBam.Util
{
    /// <summary>The stand-in has no translations.</summary>
    public static class TextTranslation
    {
        public static string Translate(string text) => text;

        public static void Translate(Form form) { }
    }
}

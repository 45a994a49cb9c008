// Stands in for AxWMPLib.AxWindowsMediaPlayer (COM ActiveX): a plain control that shows the media URL it was given.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Label, ISupportInitialize
    {
        private string url = "";
        public AxHost.State OcxState { get; set; }
        public string URL { get { return url; } set { url = value ?? ""; Text = url; } }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

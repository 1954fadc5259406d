// Stand-in for the Visio drawing control (AxMicrosoft.Office.Interop.VisOcx.AxDrawingControl): a plain
// control holding one drawing window; setting Src loads a saved document. It paints only its background.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;

namespace AxMicrosoft.Office.Interop.VisOcx
{
    public class AxDrawingControl : Control, ISupportInitialize
    {
        private string _src = string.Empty;
        public AxHost.State OcxState { get; set; }
        public Window Window { get; private set; }

        public AxDrawingControl()
        {
            BackColor = Color.White;
            Window = new Window(new Microsoft.Office.Interop.Visio.Application(), new Document(), this);
        }

        /// <summary>
        /// The file of the document shown; setting it loads that file into the window.
        /// </summary>
        public string Src
        {
            get { return _src; }
            set
            {
                _src = value;
                Window.Load(new Document(value));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

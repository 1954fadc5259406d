using System.Windows.Forms;

namespace iValidator.Core
{
    /// <summary>
    /// Declared by frmApp and not yet used.
    /// </summary>
    public class frmOpenInformaticaXML : Form
    {
    }
}

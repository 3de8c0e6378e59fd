using System.Windows.Forms;

namespace project_1
{
    public partial class FrmVersion1 : Form
    {
    }
}

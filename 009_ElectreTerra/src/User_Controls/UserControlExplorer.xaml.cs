using System.Windows.Controls;

namespace Electre_Terra.User_Controls
{
    /// <summary>
    /// The file explorer of the pages: the PC's drives above, the removable (USB) drives below.
    /// </summary>
    public partial class UserControlExplorer : UserControl
    {
        public UserControlExplorer()
        {
            InitializeComponent();
            explorer_extern.DriveType = System.IO.DriveType.Removable;
            explorer_main.Refresh();
            explorer_extern.Refresh();
        }
    }
}

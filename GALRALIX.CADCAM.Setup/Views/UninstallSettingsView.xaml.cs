using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for UninstallSettingsView.xaml
    /// </summary>
    public partial class UninstallSettingsView : UserControl
    {
        /// <summary>
        /// Constructor for UninstallSettingsView
        /// </summary>
        public UninstallSettingsView()
        {
            // Loads the XAML layout; named elements in the view are null until this call.
            this.InitializeComponent();
        }
    }
}

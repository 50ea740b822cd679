using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for LicenseCheckView.xaml
    /// </summary>
    public partial class LicenseCheckView : UserControl
    {
        /// <summary>
        /// Constructor for LicenseCheckView
        /// </summary>
        public LicenseCheckView()
        {
            // Loads the XAML layout; named elements in the view are null until this call.
            this.InitializeComponent();
        }
    }
}

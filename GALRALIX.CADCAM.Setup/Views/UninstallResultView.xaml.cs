using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for UninstallResultView.xaml
    /// </summary>
    public partial class UninstallResultView : UserControl
    {
        /// <summary>
        /// Constructor for UninstallResultView
        /// </summary>
        public UninstallResultView()
        {
            // Loads the XAML layout; named elements in the view are null until this call.
            this.InitializeComponent();
        }
    }
}

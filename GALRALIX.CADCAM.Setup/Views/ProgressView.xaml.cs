using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for ProgressView.xaml
    /// </summary>
    public partial class ProgressView : UserControl
    {
        /// <summary>
        /// Constructor for ProgressView
        /// </summary>
        public ProgressView()
        {
            // Loads the XAML layout; named elements are null until this call.
            this.InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for ApplicationDestinationView.xaml
    /// </summary>
    public partial class ApplicationDestinationView : UserControl
    {
        /// <summary>
        /// Constructor for ApplicationDestinationView
        /// </summary>
        public ApplicationDestinationView()
        {
            // Loads the XAML layout; named elements in the view are null until this call.
            this.InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for WelcomeView.xaml
    /// </summary>
    public partial class WelcomeView : UserControl
    {
        /// <summary>
        /// Constructor for WelcomeView
        /// </summary>
        public WelcomeView()
        {
            // Loads the XAML layout; named elements are null until this call.
            this.InitializeComponent();
        }
    }
}

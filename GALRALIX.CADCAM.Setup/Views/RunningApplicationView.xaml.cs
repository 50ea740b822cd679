using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for RunningApplicationView.xaml
    /// </summary>
    public partial class RunningApplicationView : UserControl
    {
        /// <summary>
        /// Constructor for RunningApplicationView
        /// </summary>
        public RunningApplicationView()
        {
            // Loads the XAML layout; named elements in the view are null until this call.
            this.InitializeComponent();
        }
    }
}

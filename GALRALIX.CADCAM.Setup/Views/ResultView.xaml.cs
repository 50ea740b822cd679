using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for ResultView.xaml
    /// </summary>
    public partial class ResultView : UserControl
    {
        /// <summary>
        /// Constructor for ResultView
        /// </summary>
        public ResultView()
        {
            // Loads the XAML layout; named elements are null until this call.
            this.InitializeComponent();
        }
    }
}

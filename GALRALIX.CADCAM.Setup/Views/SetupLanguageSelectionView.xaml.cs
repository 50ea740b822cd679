using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// Interaction logic for SetupLanguageSelectionView.xaml
    /// </summary>
    public partial class SetupLanguageSelectionView : UserControl
    {
        /// <summary>
        /// Constructor for SetupLanguageSelectionView
        /// </summary>
        public SetupLanguageSelectionView()
        {
            // Loads the XAML layout; named elements in the view are null until this call.
            this.InitializeComponent();
        }
    }
}

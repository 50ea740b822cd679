using System.Windows;

namespace GALRALIX.CADCAM.Setup.Views
{
    /// <summary>
    /// This window is just a container for all other views.
    /// </summary>
    public partial class CERECSetupWindow : Window
    {
        #region Constructors
        /// <summary>
        /// Constructor for CERECSetupWindow
        /// </summary>
        public CERECSetupWindow()
        {
            // InitializeComponent loads the XAML layout, so nothing in this window can be reached
            // before it has run.
            this.InitializeComponent();
        }
        #endregion // Constructors

        /// <summary>
        /// Closing the window raises Closing, which reaches the CloseCommand, so the close button
        /// and the window's own close box take the same path.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

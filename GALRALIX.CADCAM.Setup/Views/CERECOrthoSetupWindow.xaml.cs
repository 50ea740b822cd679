namespace GALRALIX.CADCAM.Setup.Views

{
    using System.Windows;

    /// <summary>
    /// Interaction logic for CERECOrthoSetupWindow.xaml
    /// </summary>
    public partial class CERECOrthoSetupWindow : Window
    {
        /// <summary>
        /// The window chrome and the current page binding are defined in the XAML.
        /// </summary>
        public CERECOrthoSetupWindow()
        {
            this.InitializeComponent();

        }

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

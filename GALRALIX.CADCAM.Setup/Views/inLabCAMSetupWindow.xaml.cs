namespace GALRALIX.CADCAM.Setup.Views
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for inLabCAMSetupWindow.xaml
    /// </summary>
    public partial class inLabCAMSetupWindow : Window
    {
        /// <summary>
        /// The content is bound to CurrentPageViewModel in the XAML.
        /// </summary>
        public inLabCAMSetupWindow()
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

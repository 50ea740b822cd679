namespace GALRALIX.CADCAM.Setup.Views
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for inLabSetupWindow.xaml
    /// </summary>
    public partial class inLabSetupWindow : Window
    {
        /// <summary>
        /// The content is bound to CurrentPageViewModel in the XAML.
        /// </summary>
        public inLabSetupWindow()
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

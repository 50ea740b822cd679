namespace GALRALIX.CADCAM.Setup.Views
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for ConnectSetupWindow.xaml
    /// </summary>
    public partial class ConnectSetupWindow : Window
    {
        /// <summary>
        /// The content is bound to CurrentPageViewModel in the XAML.
        /// </summary>
        public ConnectSetupWindow()
        {
            this.InitializeComponent();

        }
    }
}

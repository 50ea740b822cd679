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
    }
}

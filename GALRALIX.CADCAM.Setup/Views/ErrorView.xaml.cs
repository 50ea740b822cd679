/*
 * Code-behind that only loads this view's XAML layout.
 */
namespace GALRALIX.CADCAM.Setup.Views
{
    using System.Windows.Controls;

    public partial class ErrorView : UserControl
    {
        public ErrorView()
        {
            InitializeComponent();

        }
    }
}

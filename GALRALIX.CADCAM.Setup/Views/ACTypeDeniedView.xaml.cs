/*
 * Code-behind whose only work is loading this view's layout from XAML.
 */
namespace GALRALIX.CADCAM.Setup.Views
{
    using System.Windows.Controls;

    public partial class ACTypeDeniedView : UserControl
    {
        public ACTypeDeniedView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind that only calls InitializeComponent, so every element and binding of this view lives
 * in XAML.
 */
namespace GALRALIX.CADCAM.Setup.Views
{
    using GalaSoft.MvvmLight.Messaging;
    using System.Windows;
    using System.Windows.Controls;

    public partial class GraphicsCheckView : UserControl
    {
        public GraphicsCheckView()
        {
            InitializeComponent();
        }
    }
}

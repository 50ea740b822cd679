/*
 * Code-behind that only loads the control's XAML through InitializeComponent. All of its content
 * and behavior are defined in that markup.
 */
namespace GALRALIX.CADCAM.Setup
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;


    /// <summary>
    /// Interaction logic for SpinningWheelControl.xaml
    /// </summary>
    public partial class SpinningWheelControl : UserControl
    {
        public SpinningWheelControl()
        {
            this.InitializeComponent();
        }
    }
}

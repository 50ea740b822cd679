using System.Windows;

namespace GALRALIX.CADCAM.Setup.Views
{
  /// <summary>
  /// Interaction logic for CERECCAMSetupWindow.xaml
  /// </summary>
  public partial class CERECCAMSetupWindow : Window
  {
    public CERECCAMSetupWindow()
    {
      // Loads the CERECCAM setup window defined in XAML.
      InitializeComponent();
    }
  }
}

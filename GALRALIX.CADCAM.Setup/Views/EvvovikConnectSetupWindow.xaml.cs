using System.Windows;

namespace GALRALIX.CADCAM.Setup.Views
{
  /// <summary>
  /// Interaction logic for EvvovikConnectSetupWindow.xaml
  /// </summary>
  public partial class EvvovikConnectSetupWindow : Window
  {
    public EvvovikConnectSetupWindow()
    {
      // Loads the EvvovikConnect setup window defined in XAML.
      InitializeComponent();
    }
  }
}

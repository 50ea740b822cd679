using System.Windows;

namespace GALRALIX.CADCAM.Setup.Views
{
  /// <summary>
  /// Interaction logic for FONASetupWindow.xaml
  /// </summary>
  public partial class FONASetupWindow : Window
  {
    public FONASetupWindow()
    {
      // Loads the FONASetupWindow defined in XAML, including its step description.
      InitializeComponent();
    }
  }
}

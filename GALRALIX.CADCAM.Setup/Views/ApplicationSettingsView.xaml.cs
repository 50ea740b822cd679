using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
  /// <summary>
  /// Interaction logic for ApplicationSettingsView.xaml
  /// </summary>
  public partial class ApplicationSettingsView : UserControl
  {
    public ApplicationSettingsView()
    {
      // Loads the application settings wizard page defined in XAML.
      InitializeComponent();
    }
  }
}

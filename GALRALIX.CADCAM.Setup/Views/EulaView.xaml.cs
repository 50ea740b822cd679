using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
  /// <summary>
  /// Interaction logic for EulaView.xaml
  /// </summary>
  public partial class EulaView : UserControl
  {
    public EulaView()
    {
      // Loads the license agreement wizard page defined in XAML.
      InitializeComponent();
    }
  }
}

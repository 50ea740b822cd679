using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
  /// <summary>
  /// Interaction logic for QualityImprovementView.xaml
  /// </summary>
  public partial class QualityImprovementView : UserControl
  {
    public QualityImprovementView()
    {
      // Loads the quality improvement wizard page defined in XAML.
      InitializeComponent();
    }
  }
}

using System.Windows.Controls;

namespace GALRALIX.CADCAM.Setup.Views
{
  /// <summary>
  /// Interaction logic for BetaDisclaimerView.xaml
  /// </summary>
  public partial class BetaDisclaimerView : UserControl
  {
    public BetaDisclaimerView()
    {
      // Loads the beta disclaimer page, whose text box is read-only.
      InitializeComponent();
    }
  }
}

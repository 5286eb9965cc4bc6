/*
 * WPF user control whose code-behind only loads the layout defined in its XAML; it holds no state
 * or logic.
 */
namespace AlvoNo.FloorPanelLayout.View.Templates {
    
    
    /// <summary>
    /// ConcreteCantileverUserControlTabs
    /// </summary>
    public partial class ConcreteCantileverUserControlTabs : System.Windows.Controls.UserControl {
        
        public ConcreteCantileverUserControlTabs() {
            // Builds the control from its XAML markup; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}

namespace JalsaDex.Launcher.Views {
    
    
    /// <summary>
    /// NewTab
    /// </summary>
    public partial class NewTab : global::JalsaDex.Launcher.Controls.ViewPage {
        
        public NewTab() {
            InitializeComponent();
        }
    }
}

#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    
    
    /// <summary>
    /// IntelDriverMissing
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class IntelDriverMissing : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector {
        
        private bool _contentLoaded;
        
        public IntelDriverMissing() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }

            _contentLoaded = true;
            global::System.Uri resourceLocater = new global::System.Uri("/IXVEVO.DisplayCenter.UI;component/views/inteldrivermissing.xaml", global::System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591

#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    
    
    /// <summary>
    /// HPPVSmartCam
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class HPPVSmartCam : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector {
        
        
        #pragma warning disable 649
        internal ProgressRing Progress;
        #pragma warning restore 649
        
        private bool _contentLoaded;
        
        public HPPVSmartCam(DisplayCenter.UI.ViewModels.HPPVSmartCamViewModel hPPVSmartCamViewModel) {
            this.InitializeComponent();
            this.DataContext = hPPVSmartCamViewModel;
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
            global::System.Uri resourceLocater = new global::System.Uri("/IXVEVO.DisplayCenter.UI;component/views/hppvsmartcam.xaml", global::System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        internal global::System.Delegate _CreateDelegate(global::System.Type delegateType, string handler) {
            return global::System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Progress = ((ProgressRing)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591

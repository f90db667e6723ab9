#pragma warning disable CS1591

namespace IXVEVO.DisplayCenter.UI.Views {
    public class DisableMessageControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        internal IXVEVO.DisplayCenter.UI.Views.DisableMessageControl disableMessageControl;
        private bool _contentLoaded;

        public string HeaderText {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty HeaderTextProperty =
            System.Windows.DependencyProperty.Register("HeaderText", typeof(string), typeof(DisableMessageControl), new System.Windows.PropertyMetadata(string.Empty));

        public string ContentText {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty ContentTextProperty =
            System.Windows.DependencyProperty.Register("ContentText", typeof(string), typeof(DisableMessageControl), new System.Windows.PropertyMetadata(string.Empty));

        public DisableMessageControl() {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/IXVEVO.DisplayCenter.UI;component/views/disablemessagecontrol.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.7.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.disableMessageControl = ((IXVEVO.DisplayCenter.UI.Views.DisableMessageControl)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

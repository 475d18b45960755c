using System.Windows;
using System.Windows.Controls;
using Melralor.Public.Common;
using Melralor.Public.GraphicProcessing;

namespace PluginHost
{
    /// <summary>
    /// The edit window whose named parts PluginBase fills with a plug-in's setup panel. OK closes it
    /// only when the plug-in that the panel defines is valid; a panel that supports a preview gets
    /// the main window's photo drawn with the defined plug-in beside it.
    /// </summary>
    public partial class EditPluginHostWindow : Window
    {
        public EditPluginHostWindow()
        {
            InitializeComponent();
        }

        private IPluginDefinitionGUI Panel
        {
            get { return (IPluginDefinitionGUI)((ContentControl)MAIN_CNT_CTRL.Template.FindName("SPECIFIC_GUI_PLACEHOLDER", MAIN_CNT_CTRL)).Content; }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var filterPanel = Panel as GraphicsFilterGUIBase;
            if (filterPanel == null || !Panel.SupportsPreview) return;
            filterPanel.ParametersChanged += (panel, args) => DrawPreview();
            preview.Visibility = Visibility.Visible;
            DrawPreview();
        }

        private void DrawPreview()
        {
            preview.Source = ((MainWindow)Owner).Draw(Panel.GetDefinedPlugin() as IImageProcessor);
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            string message;
            if (Panel.GetDefinedPlugin().IsInputValid(out message)) DialogResult = true;
            else MessageBox.Show(this, message);
        }
    }
}

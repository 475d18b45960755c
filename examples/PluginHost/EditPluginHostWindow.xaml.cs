using System.Windows;

namespace PluginHost
{
    /// <summary>
    /// The edit window whose named parts PluginBase fills with a plug-in's setup panel.
    /// </summary>
    public partial class EditPluginHostWindow : Window
    {
        public EditPluginHostWindow()
        {
            InitializeComponent();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}

using System.Windows;

namespace PicasaDataSourceLib
{
    /// <summary>
    /// Shows the text it gets as DataContext, with an OK button.
    /// </summary>
    public partial class SimpleMessageBox : Window
    {
        public SimpleMessageBox()
        {
            this.InitializeComponent();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

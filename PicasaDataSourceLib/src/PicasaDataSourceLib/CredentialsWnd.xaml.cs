/*
 * Collects login details in a dialog. Enter or the OK handler sets DialogResult to true and
 * closes; Escape only closes; the anonymous handler closes after raising a flag that
 * ExplicitAnnonymous exposes. Whenever a data context is assigned, focus goes to the password box
 * if the context is a PicasaDataSource with a non-empty Credential_UserID, and otherwise to the
 * user name box. Callers read the typed password afterwards through GetPassword.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PicasaDataSource;

namespace PicasaDataSourceLib
{
    /// <summary>
    /// Interaction logic for CredentialsWnd.xaml
    /// </summary>
    public partial class CredentialsWnd 
    {
        #region Private fields

        /// <summary>
        /// Only OnAnonymous sets this, so it stays false after closing by OK, Enter or Escape, and
        /// callers can tell an anonymous choice from a cancel.
        /// </summary>
        private bool m_bClosedAsAnonymous;

        #endregion

        #region Public methods

        public CredentialsWnd()
        {
            this.InitializeComponent();

            this.DataContextChanged += (sender, e) =>
            {
                setFocus(e.NewValue);
            };
        }

        public bool ExplicitAnnonymous
        {
            get { return m_bClosedAsAnonymous; }
        }

        private void setFocus(object sEntityAsObj)
        {
            PicasaDataSource loadedEntity = sEntityAsObj as PicasaDataSource;
            if (loadedEntity!= null && !string.IsNullOrEmpty(loadedEntity.Credential_UserID))
                {
                    this.passwordBox.Focus();                    
                }
                else
                {
                    this.userNameBox.Focus();                    
                }
        }

        public string GetPassword()
        {
            return passwordBox.Password;
        }

        #endregion

        #region Nonpublic methods

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        private void onKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Enter) || (e.Key == Key.Return))
            {
                // Passing nulls works because OnOk uses neither argument.
                this.OnOk(null, null);
                return;
            }

            if (e.Key == Key.Escape)
            {
                Close();
                return;
            }
        }

        private void OnAnonymous(object sender, RoutedEventArgs e)
        {
            this.m_bClosedAsAnonymous = true;
            this.Close();
        }
        #endregion
    }
}

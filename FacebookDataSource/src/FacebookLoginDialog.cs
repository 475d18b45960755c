/*
 * Modal form that runs an OAuth token login against Facebook inside an embedded browser. The
 * constructor builds the login URL from the app id and optional permissions. In logout mode it
 * wraps that URL in a logout URL, so any existing session ends before login. Once the form loads,
 * the browser navigates there and every finished navigation is checked for an OAuth result. A
 * parseable result is stored in FacebookOAuthResult and sets DialogResult, which closes a dialog
 * shown with ShowDialog; callers read the result afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Facebook;
using System.Text;
using Melralor.Public.FileDomain;
using FacebookDataSource.Properties;

namespace FacebookDataSource
{
    public class FacebookLoginDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Uri _loginUrl;
        private FacebookOAuthResult _facebookOAuthResult;
        private WebBrowser _webBrowser;
        /// <summary>
        /// Overload that goes straight to login without logging out first.
        /// </summary>
        public FacebookLoginDialog(string appId, string[] extendedPermissions)
            : this(appId, extendedPermissions, false)
        {
        }
        public FacebookLoginDialog(string appId, string[] extendedPermissions, bool logout)
        {
            var oauth = new FacebookOAuthClient { AppId = appId };

            // "token" asks for the access token in the redirect itself; "popup" requests the
            // compact login page suited to a small window.
            var loginParameters = new Dictionary<string, object>
                                      {
                                          {"response_type", @"token"},
                                          {"display", @"popup"}
                                      };
            // Null or empty permissions omit scope entirely, so only default access is requested;
            // {"email","user_photos"} becomes scope "email,user_photos".
            if (extendedPermissions != null && extendedPermissions.Length > 0)
            {
                var scope = new StringBuilder();
                scope.Append(string.Join(",", extendedPermissions));
                loginParameters["scope"] = scope.ToString();
            }

            var loginUri = oauth.GetLoginUrl(loginParameters);

            if (logout)
            {
                // After logging out, the "next" parameter redirects the browser to the login URL,
                // so the user sees a fresh login.
                var logoutParameters = new Dictionary<string, object> { { "next", loginUri } };
                _loginUrl = oauth.GetLogoutUrl(logoutParameters);
            }
            else
            {
                _loginUrl = loginUri;
            }

            InitializeComponents();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponents()
        {
            this._webBrowser = new WebBrowser();
            this.SuspendLayout();
            // 
            // _facebookLoginWebBrowser
            // 
            this._webBrowser.Dock = DockStyle.Fill;
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_facebookLoginWebBrowser";
            this._webBrowser.Size = new System.Drawing.Size(522, 352);
            this._webBrowser.TabIndex = 0;
            this._webBrowser.Navigated += new WebBrowserNavigatedEventHandler(_loginWebBrowser_Navigated);
            // 
            // FacebookLoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 352);
            this.Controls.Add(this._webBrowser);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FacebookLoginForm";
            this.ShowInTaskbar = false;
            this.Text = Resources.FacebookFriends;
            // Navigation waits for Load so it starts when the form is shown, not during
            // construction.
            this.Load += delegate
            {
                _webBrowser.Navigate(_loginUrl.AbsoluteUri);
            };
            this.ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// Runs after every page load, including intermediate login and logout pages. Those URLs do
        /// not parse, so the result is reset to null. Only the final redirect carrying a token or
        /// an error parses.
        /// </summary>
        private void _loginWebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            FacebookOAuthResult oauthResult;
            if (FacebookOAuthResult.TryParse(e.Url, out oauthResult))
            {
                FacebookOAuthResult = oauthResult;
                // Assigning DialogResult closes a modal dialog. A failed result, such as a denied
                // login, gives No, which callers can tell apart from Cancel, the result of closing
                // the window.
                DialogResult = oauthResult.IsSuccess ? DialogResult.OK : DialogResult.No;
            }
            else
            {
                FacebookOAuthResult = null;
            }
        }
        /// <summary>
        /// Null until a parseable redirect arrives, and null again after any later page that does
        /// not parse.
        /// </summary>
        public FacebookOAuthResult FacebookOAuthResult
        {
            get
            {
                return this._facebookOAuthResult;
            }
            private set
            {
                this._facebookOAuthResult = value;
            }
        }
    }
}

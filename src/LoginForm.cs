/*
 * Signs the user in or creates an account, passing both paths through SignIn, which calls
 * DataSyncManager. Both button handlers trim the two fields and reject bad input through
 * ShowMessage, which shows the text in red and selects the field. Account creation first runs
 * CreateAccountForm for the name, then calls CreateAccount, then signs in with the same
 * credentials. The caller must set changingAccounts before the form loads, because OnLoad and
 * SignIn both read it. When it is set, SignIn compares onlineDbId before and after the call to
 * decide whether to restart.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using ZalbeRel.DataSync;

namespace ZalbeRel
{
    /// <summary>
    /// Signs in with an email and password, or creates an account for them (CreateAccountForm then asks for the
    /// name and confirms both). Closes with OK once signed in. With changingAccounts the form switches the program
    /// to the account signed in; when that account's data is another than the one on this computer, the program
    /// restarts to load it.
    /// </summary>
    public class LoginForm : Form
    {
        /// <summary>
        /// When true, SignIn calls ChangeAccount instead of SignIn, and OnLoad swaps the title and
        /// prompt text.
        /// </summary>
        public bool changingAccounts;

        protected Label infoLabel;
        private GroupBox accountGroupBox;
        private Label emailLabel;
        private TextBox emailTextBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Label messageLabel;
        private Button createAccountButton;
        private Button signInButton;
        protected Button cancelButton;

        private System.ComponentModel.IContainer components = null;

        public LoginForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (changingAccounts)
            {
                this.Text = "Change ZalbeRel Account";
                infoLabel.Text = "Sign in with the ZalbeRel account to change to, or create a new account.";
            }
            base.OnLoad(e);
        }

        private void signInButton_Click(object sender, EventArgs e)
        {
            string emailAddress = emailTextBox.Text.Trim();
            // The password is trimmed too, so leading or trailing spaces are never sent.
            string password = passwordTextBox.Text.Trim();
            // Sign-in only rejects an empty email. The format check applies only when creating an
            // account.
            if (emailAddress == "")
            {
                ShowMessage("Please enter in your email address.", emailTextBox);
            }
            else if (password == "")
            {
                ShowMessage("Please enter in your password.", passwordTextBox);
            }
            else
            {
                SignIn(emailAddress, password);
            }
        }

        /// <summary>
        /// The email and password entered here are the ones CreateAccountForm asks to confirm.
        /// </summary>
        private void createAccountButton_Click(object sender, EventArgs e)
        {
            string emailAddress = emailTextBox.Text.Trim();
            string password = passwordTextBox.Text.Trim();
            if (emailAddress == "" || !new EmailAddressAttribute().IsValid(emailAddress))
            {
                ShowMessage("Please enter in a valid email address for the new account.", emailTextBox);
            }
            else if (password == "")
            {
                ShowMessage("Please enter in a password for the new account.", passwordTextBox);
            }
            else
            {
                CreateAccountForm form = new CreateAccountForm();
                form.email = emailAddress;
                form.password = password;
                // If the user cancels CreateAccountForm, nothing happens and no message is shown.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // On success the new account is signed in at once, so with changingAccounts it
                    // becomes the active account.
                    if (DataSyncManager.Instance.CreateAccount(form.name, emailAddress, password))
                    {
                        SignIn(emailAddress, password);
                    }
                    else
                    {
                        // CreateAccount reports its failure through the same signInError text that
                        // sign-in uses.
                        ShowMessage(DataSyncManager.Instance.signInError, emailTextBox);
                    }
                }
            }
        }

        private void SignIn(string emailAddress, string password)
        {
            // This is captured before the call, because only a change in this id triggers the
            // restart below.
            string previousDbId = DataSyncManager.Instance.onlineDbId;
            Cursor = Cursors.WaitCursor;
            bool signedIn = changingAccounts ? DataSyncManager.Instance.ChangeAccount(emailAddress, password) : DataSyncManager.Instance.SignIn(emailAddress, password);
            Cursor = Cursors.Default;
            if (!signedIn)
            {
                ShowMessage(DataSyncManager.Instance.signInError, passwordTextBox);
                return;
            }
            // Setting DialogResult on a modal form closes it. If the database id is unchanged, the
            // dialog just returns OK.
            this.DialogResult = DialogResult.OK;
            if (changingAccounts && DataSyncManager.Instance.onlineDbId != previousDbId)
            {
                MessageBox.Show("You are now signed in as " + emailAddress + ". ZalbeRel will restart to load this account.", "Account Changed", MessageBoxButtons.OK);
                // The program shuts down and starts again so that it loads the other account's
                // data.
                Application.Restart();
            }
        }

        private void ShowMessage(string message, TextBox field)
        {
            messageLabel.Text = message;
            field.Focus();
            // SelectAll lets the user's next typing replace the rejected value.
            field.SelectAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter sign in; Cancel closes with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.infoLabel = new Label();
            this.accountGroupBox = new GroupBox();
            this.emailLabel = new Label();
            this.emailTextBox = new TextBox();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.messageLabel = new Label();
            this.createAccountButton = new Button();
            this.signInButton = new Button();
            this.cancelButton = new Button();
            this.accountGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.infoLabel.Location = new System.Drawing.Point(13, 12);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(383, 32);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "Sign in with your ZalbeRel account, or enter an email and password and choose Create Account.";
            // 
            // accountGroupBox
            // 
            this.accountGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.accountGroupBox.Controls.Add(this.emailLabel);
            this.accountGroupBox.Controls.Add(this.emailTextBox);
            this.accountGroupBox.Controls.Add(this.passwordLabel);
            this.accountGroupBox.Controls.Add(this.passwordTextBox);
            this.accountGroupBox.Controls.Add(this.messageLabel);
            this.accountGroupBox.Location = new System.Drawing.Point(14, 48);
            this.accountGroupBox.Name = "accountGroupBox";
            this.accountGroupBox.Size = new System.Drawing.Size(379, 150);
            this.accountGroupBox.TabIndex = 1;
            this.accountGroupBox.TabStop = false;
            this.accountGroupBox.Text = "ZalbeRel Account";
            // 
            // emailLabel
            // 
            this.emailLabel.AutoSize = true;
            this.emailLabel.Location = new System.Drawing.Point(12, 20);
            this.emailLabel.Name = "emailLabel";
            this.emailLabel.Size = new System.Drawing.Size(32, 13);
            this.emailLabel.TabIndex = 0;
            this.emailLabel.Text = "Email";
            // 
            // emailTextBox
            // 
            this.emailTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.emailTextBox.Location = new System.Drawing.Point(14, 37);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(352, 20);
            this.emailTextBox.TabIndex = 1;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(12, 67);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(53, 13);
            this.passwordLabel.TabIndex = 2;
            this.passwordLabel.Text = "Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.passwordTextBox.Location = new System.Drawing.Point(14, 84);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(352, 20);
            this.passwordTextBox.TabIndex = 3;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.messageLabel.ForeColor = System.Drawing.Color.Firebrick;
            this.messageLabel.Location = new System.Drawing.Point(12, 112);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(354, 30);
            this.messageLabel.TabIndex = 4;
            // 
            // createAccountButton
            // 
            this.createAccountButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.createAccountButton.BackColor = System.Drawing.Color.White;
            this.createAccountButton.ForeColor = System.Drawing.Color.Black;
            this.createAccountButton.Location = new System.Drawing.Point(14, 206);
            this.createAccountButton.Name = "createAccountButton";
            this.createAccountButton.Size = new System.Drawing.Size(110, 23);
            this.createAccountButton.TabIndex = 4;
            this.createAccountButton.Text = "Create Account";
            this.createAccountButton.UseVisualStyleBackColor = false;
            this.createAccountButton.Click += new EventHandler(this.createAccountButton_Click);
            // 
            // signInButton
            // 
            this.signInButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.signInButton.BackColor = System.Drawing.Color.White;
            this.signInButton.ForeColor = System.Drawing.Color.Black;
            this.signInButton.Location = new System.Drawing.Point(237, 206);
            this.signInButton.Name = "signInButton";
            this.signInButton.Size = new System.Drawing.Size(75, 23);
            this.signInButton.TabIndex = 2;
            this.signInButton.Text = "Sign In";
            this.signInButton.UseVisualStyleBackColor = false;
            this.signInButton.Click += new EventHandler(this.signInButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.BackColor = System.Drawing.Color.White;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.Location = new System.Drawing.Point(320, 206);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.signInButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 240);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.accountGroupBox);
            this.Controls.Add(this.createAccountButton);
            this.Controls.Add(this.signInButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sign In to ZalbeRel";
            this.accountGroupBox.ResumeLayout(false);
            this.accountGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

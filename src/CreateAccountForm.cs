/*
 * Shows a modal dialog that asks for a name and checks that the typed email and password match the
 * values the caller stored in the public email and password fields before showing it. The OK
 * handler trims the three inputs and runs the checks in a fixed order. At the first failure it
 * shows a message and focuses that box. Only when every check passes does it set DialogResult.OK
 * and close, leaving the trimmed name in name. OnLoad places a show/hide toggle inside the
 * password box, and Cancel returns DialogResult.Cancel through the button's DialogResult property.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;
using ZalbeRel.Properties;

namespace ZalbeRel
{
    public class CreateAccountForm : Form
    {
        private Button showPasswordButton;

        private GroupBox groupBox2;
        private LinkLabel privacyLinkLabel;
        private Label label5;
        private LinkLabel termsLinkLabel;
        private Label label4;
        private LinkLabel linkLabel1;
        private TextBox passwordTextBox;
        private TextBox emailTextBox;
        private Label passwordLabel;
        private Label label2;
        private Button cancelButton;
        private Button OKButton;
        private Label infoLabel;
        private TextBox nameTextBox;
        private Label label1;

        /// <summary>
        /// The caller reads name after an OK result; email and password must be filled in
        /// beforehand, because the typed values are compared with them exactly (ordinal,
        /// case-sensitive).
        /// </summary>
        public string name = "";
        public string email = "";
        public string password = "";
        /// <summary>
        /// Starts false to match the '*' PasswordChar set in InitializeComponent;
        /// showPasswordPressed flips it and keeps the icon and the masking in step with it.
        /// </summary>
        private bool showPassword = false;

        private System.ComponentModel.IContainer components = null;

        public CreateAccountForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            showPasswordButton = new Button();
            // Two pixels taller than the box's client area and anchored to its right edge. For
            // example, a client width of 348 puts the 23-wide button at x 325, over the end of the
            // text.
            showPasswordButton.Size = new System.Drawing.Size(23, passwordTextBox.ClientSize.Height + 2);
            showPasswordButton.Location = new System.Drawing.Point(passwordTextBox.ClientSize.Width - showPasswordButton.Width, 0);
            showPasswordButton.Cursor = Cursors.Default;
            showPasswordButton.FlatStyle = FlatStyle.Flat;
            showPasswordButton.FlatAppearance.BorderSize = 0;
            showPasswordButton.BackgroundImage = Resources.PasswordHidden;
            showPasswordButton.Click += showPasswordPressed;
            // Adding the button to the text box's own Controls, not the form's, makes it move with
            // the box.
            passwordTextBox.Controls.Add(showPasswordButton);
            base.OnLoad(e);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            name = this.nameTextBox.Text.Trim();
            string emailAddress = this.emailTextBox.Text.Trim();
            // This local hides the field of the same name, so later checks use this.password for
            // the stored value.
            string password = this.passwordTextBox.Text.Trim();
            // Checks run top to bottom and stop at the first failure, so only one message appears
            // per click. The name box is checked before the email and password boxes.
            if (name == "")
            {
                MessageBox.Show("Please enter in your name.", "Name Required", MessageBoxButtons.OK);
                this.nameTextBox.Focus();
            }
            else if (emailAddress == "")
            {
                MessageBox.Show("Please enter in your email address.", "Email Required", MessageBoxButtons.OK);
                this.emailTextBox.Focus();
            }
            else if (!new EmailAddressAttribute().IsValid(emailAddress))
            {
                MessageBox.Show("Please enter in a valid email address.", "Invalid Email", MessageBoxButtons.OK);
                this.emailTextBox.Focus();
            }
            else if (emailAddress != this.email)
            {
                MessageBox.Show("The email entered does not match your original email address. Please enter in the matching email address.", "Invalid Email", MessageBoxButtons.OK);
                this.emailTextBox.Focus();
            }
            else if (password == "")
            {
                MessageBox.Show("Please enter in your password.", "Password Required", MessageBoxButtons.OK);
                this.passwordTextBox.Focus();
            }
            else if (password != this.password)
            {
                MessageBox.Show("The password entered does not match your original password. Please enter in the matching password.", "Password Mismatch", MessageBoxButtons.OK);
                this.passwordTextBox.Focus();
            }
            else
            {
                // Setting DialogResult is what the caller of ShowDialog sees; Close then ends the
                // modal loop.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void showPasswordPressed(object sender, EventArgs e)
        {
            showPassword = !showPassword;
            if (showPassword)
            {
                showPasswordButton.BackgroundImage = Resources.PasswordShown;
            }
            else
            {
                showPasswordButton.BackgroundImage = Resources.PasswordHidden;
            }
            // A PasswordChar of '\0' turns masking off; '*' turns it back on.
            passwordTextBox.PasswordChar = showPassword ? '\0' : '*';
            // Returns focus to the box, so typing goes on after the toggle button is clicked.
            passwordTextBox.Focus();
        }

        private void termsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.fireworkstudio.example/legal/TermsOfService.pdf");
        }

        private void privacyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.fireworkstudio.example/legal/PrivacyPolicy.pdf");
        }

        private void passwordLabel_MouseClick(object sender, MouseEventArgs e)
        {
            // Needs a left click with both Ctrl and Shift held; Ctrl alone or a right click
            // changes nothing. It then fills the email and password boxes with fixed values.
            if (e.Button == MouseButtons.Left && ((ModifierKeys & Keys.Control) == Keys.Control))
            {
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    emailTextBox.Text = "dev.user@devstudio.example";
                    passwordTextBox.Text = "PASSWORD_PLACEHOLDER";
                }
            }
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
        /// Enter triggers OKButton through AcceptButton and runs the full validation. Cancel closes
        /// the dialog through its DialogResult and skips validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new GroupBox();
            this.privacyLinkLabel = new LinkLabel();
            this.label5 = new Label();
            this.termsLinkLabel = new LinkLabel();
            this.label4 = new Label();
            this.linkLabel1 = new LinkLabel();
            this.passwordTextBox = new TextBox();
            this.emailTextBox = new TextBox();
            this.passwordLabel = new Label();
            this.label2 = new Label();
            this.cancelButton = new Button();
            this.OKButton = new Button();
            this.infoLabel = new Label();
            this.nameTextBox = new TextBox();
            this.label1 = new Label();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.nameTextBox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.privacyLinkLabel);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.termsLinkLabel);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.linkLabel1);
            this.groupBox2.Controls.Add(this.passwordTextBox);
            this.groupBox2.Controls.Add(this.emailTextBox);
            this.groupBox2.Controls.Add(this.passwordLabel);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(14, 38);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(379, 201);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ZalbeRel Account";
            // 
            // privacyLinkLabel
            // 
            this.privacyLinkLabel.AutoSize = true;
            this.privacyLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.privacyLinkLabel.Location = new System.Drawing.Point(13, 177);
            this.privacyLinkLabel.Name = "privacyLinkLabel";
            this.privacyLinkLabel.Size = new System.Drawing.Size(64, 12);
            this.privacyLinkLabel.TabIndex = 9;
            this.privacyLinkLabel.TabStop = true;
            this.privacyLinkLabel.Text = "Privacy Policy";
            this.privacyLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.privacyLinkLabel_LinkClicked);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label5.Location = new System.Drawing.Point(313, 165);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "and";
            // 
            // termsLinkLabel
            // 
            this.termsLinkLabel.AutoSize = true;
            this.termsLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.termsLinkLabel.Location = new System.Drawing.Point(239, 165);
            this.termsLinkLabel.Name = "termsLinkLabel";
            this.termsLinkLabel.Size = new System.Drawing.Size(75, 12);
            this.termsLinkLabel.TabIndex = 7;
            this.termsLinkLabel.TabStop = true;
            this.termsLinkLabel.Text = "Terms of Service";
            this.termsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.termsLinkLabel_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.Location = new System.Drawing.Point(13, 165);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(227, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "By logging into ZalbeRel, you agree to our";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(271, 18);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(0, 13);
            this.linkLabel1.TabIndex = 10;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.passwordTextBox.Location = new System.Drawing.Point(14, 142);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(352, 20);
            this.passwordTextBox.TabIndex = 5;
            // 
            // emailTextBox
            // 
            this.emailTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.emailTextBox.Location = new System.Drawing.Point(14, 91);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(352, 20);
            this.emailTextBox.TabIndex = 3;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(12, 125);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(53, 13);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "Password";
            this.passwordLabel.MouseClick += new MouseEventHandler(this.passwordLabel_MouseClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Email";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.BackColor = System.Drawing.Color.White;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.Location = new System.Drawing.Point(320, 247);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            // 
            // OKButton
            // 
            this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKButton.BackColor = System.Drawing.Color.White;
            this.OKButton.ForeColor = System.Drawing.Color.Black;
            this.OKButton.Location = new System.Drawing.Point(237, 247);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.infoLabel.Location = new System.Drawing.Point(13, 15);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(383, 20);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "Please enter in your Name and confirm your Email and Password.";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.nameTextBox.Location = new System.Drawing.Point(14, 40);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(352, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // CreateAccountForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 281);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.infoLabel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateAccountForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create ZalbeRel Account";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

namespace ZalbeRel
{
    /// <summary>
    /// Shown at the first start (no account stored): the sign in or create account form with a welcome. Cancel
    /// closes the program; OK means an account is signed in.
    /// </summary>
    public class WelcomeForm : LoginForm
    {
        public WelcomeForm()
        {
            this.Name = "WelcomeForm";
            this.Text = "Welcome to ZalbeRel";
            this.infoLabel.Text = "Welcome! ZalbeRel keeps your shows and stash in your online ZalbeRel account. Sign in, or enter an email and password and choose Create Account.";
            this.cancelButton.Text = "Quit";
        }
    }
}

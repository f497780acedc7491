// Stand-in for the online sign-in service (email and password accounts; not rebuilt here). It keeps the accounts
// in the file accounts/accounts.json of the folder that stands in for the online services (environment variable
// ZALBEREL_ONLINE_DIR, default $HOME/ZalbeRel/Online; see stubs/Firestore/LocalDocumentStore.cs), creates accounts,
// and signs in with email and password, refusing an unknown email or a wrong password. Passwords are kept as
// salted SHA-256 hashes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace AccountService
{
    public enum SignInError
    {
        EmailExists,
        UnknownEmail,
        WrongPassword
    }

    public class SignInException : Exception
    {
        public SignInError Error { get; }

        public SignInException(SignInError error, string message) : base(message)
        {
            Error = error;
        }
    }

    public class SignInClient
    {
        private class Account
        {
            public string UserID { get; set; }
            public string Email { get; set; }
            public string Salt { get; set; }
            public string PasswordHash { get; set; }
        }

        private static readonly object accountsLock = new object();

        private static string AccountsFile()
        {
            string folder = Environment.GetEnvironmentVariable("ZALBEREL_ONLINE_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ZalbeRel", "Online");
            }
            return Path.Combine(folder, "accounts", "accounts.json");
        }

        /// <summary>
        /// Returns the new account's user id. Emails are compared without regard to case.
        /// </summary>
        public string CreateAccount(string email, string password)
        {
            return WithAccounts(accounts =>
            {
                if (Find(accounts, email) != null)
                {
                    throw new SignInException(SignInError.EmailExists, "An account already exists for " + email + ".");
                }
                Account account = new Account()
                {
                    UserID = Guid.NewGuid().ToString("N"),
                    Email = email,
                    Salt = Guid.NewGuid().ToString("N")
                };
                account.PasswordHash = Hash(account.Salt, password);
                accounts.Add(account);
                Save(accounts);
                return account.UserID;
            });
        }

        /// <summary>
        /// Returns the user id of the account with this email and password.
        /// </summary>
        public string SignIn(string email, string password)
        {
            return WithAccounts(accounts =>
            {
                Account account = Find(accounts, email);
                if (account == null)
                {
                    throw new SignInException(SignInError.UnknownEmail, "There is no account for " + email + ".");
                }
                if (account.PasswordHash != Hash(account.Salt, password))
                {
                    throw new SignInException(SignInError.WrongPassword, "The password is not the one of " + email + ".");
                }
                return account.UserID;
            });
        }

        private static Account Find(List<Account> accounts, string email)
        {
            return accounts.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private static string Hash(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + ":" + password)));
            }
        }

        private static T WithAccounts<T>(Func<List<Account>, T> action)
        {
            lock (accountsLock)
            {
                List<Account> accounts = new List<Account>();
                if (File.Exists(AccountsFile()))
                {
                    accounts = JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(AccountsFile())) ?? accounts;
                }
                return action(accounts);
            }
        }

        private static void Save(List<Account> accounts)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(AccountsFile()));
            string temporary = AccountsFile() + "." + Guid.NewGuid().ToString("N") + ".tmp";
            // Written beside the file and renamed over it, so another process reads the old or the new list.
            File.WriteAllText(temporary, JsonConvert.SerializeObject(accounts, Formatting.Indented));
            if (File.Exists(AccountsFile()))
            {
                File.Replace(temporary, AccountsFile(), null);
            }
            else
            {
                File.Move(temporary, AccountsFile());
            }
        }
    }
}

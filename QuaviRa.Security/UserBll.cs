/*
 * Runs user-account workflows against a "Users" store, each as a static call with no state kept
 * between calls apart from the two tracing names. Every public method builds its own data-access
 * client from the organization settings, logs a start message, looks up user rows by login or id,
 * changes fields on the fetched UserModel and writes the whole model back with UpdateItem under a
 * modifier identity. Each password check hashes the supplied password with HMAC-MD5 through
 * encryptPassword and EncryptHelper, keyed by settings.EncryptPasswordKey, and compares Base64
 * strings, so stored hashes only keep matching while that key stays the same. A failed check goes
 * through trackBadLogin, which counts attempts and locks at settings.MaxBadPasswordAllowed; a
 * successful login goes through trackGoodLogin, which resets the counter and records the machine.
 */
using QuaviRa.DataAccess;
using QuaviRa.DataAccess.Client;
using QuaviRa.Security.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
namespace QuaviRa.Security
{
    /// <summary>
    /// represent the user workflow management like login/logout/create/update ect...
    /// </summary>
    public class UserBll
    {
        #region private members

        /// <summary>
        /// contain assembly for tracing
        /// </summary>
        private static string _assemblyName = AssemblyValue.AssemblyName;

        /// <summary>
        /// contain class name for tracing
        /// </summary>
        private static string _className = "UserBll";

        #endregion private members
        #region public methods

        /// <summary>
        /// Change the password of the logged user.
        /// </summary>
        /// <param name="settings">the organization settings for encyrpt password</param>
        /// <param name="oldPassword">the current password </param>
        /// <param name="userLogin">the user login</param>
        /// <param name="identity">the identity of the modifier</param>
        /// <param name="newPassword">the new password to change</param>
        public static bool ChangePassword(OrganizationSecuritySettings settings, string userLogin, string oldPassword, string newPassword, string identity)
        {
            // A new client is created for each call, so nothing is shared between workflows except
            // what the store itself holds.
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "ChangePassword", "début du processus " + userLogin + "//" + Environment.MachineName);
            // Both passwords are hashed up front with the same key: the old hash is compared with
            // the stored value, and the new hash is what gets written.
            string oldPasswordEncrypted = encryptPassword(settings, oldPassword);
            string newPasswordEncrypted = encryptPassword(settings, newPassword);
            // The login lookup is parameterized through @p0 and returns a list, so the code below
            // filters the rows instead of trusting the first one.
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Login=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = userLogin } });
            if (userModelList != null && userModelList.Any())
            {
                // A match needs both the right hash and an unlocked account, so a locked user who
                // types the correct password still takes the failure branch and gains a bad
                // attempt.
                if (userModelList.Any(x => x.Password == oldPasswordEncrypted && !x.IsLocked))
                {
                    // This repeats the Any predicate to fetch the row; if several rows share the
                    // login, the first one that matches is the one changed.
                    var userModel = userModelList.FirstOrDefault(x => x.Password == oldPasswordEncrypted && !x.IsLocked);
                    userModel.Password = newPasswordEncrypted;
                    // Only Password was changed in memory, but the whole model goes to UpdateItem,
                    // with the caller's identity recorded as the modifier.
                    client.UpdateItem("Users", userModel, userModel.Id, identity);
                    return true;
                }
                else
                {
                    // The attempt is counted against the first row for the login, and identity
                    // goes into trackBadLogin's loginMachine slot, so the warning log shows the
                    // identity in place of a machine name.
                    trackBadLogin(settings, userModelList.FirstOrDefault(), identity, client);
                    // One message covers both wrong password and locked account, so the caller
                    // cannot tell which case failed.
                    throw new AuthenticationException("Mot de passe incorrect ou compte désactivé");
                }
            }
            else
            {
                // An unknown login has no row to count a bad attempt against, so it is only logged
                // before throwing.
                client.LogInfo(_assemblyName, _className, "ChangePassword", "impossible de trouver l'utilisateur " + userLogin + "//" + Environment.MachineName);
                throw new AuthenticationException("impossible de trouver l'utilisateur " + userLogin);
            }
        }

        /// <summary>
        /// Reset password from administrator.
        /// </summary>
        /// <param name="settings">the settings for encrypting password</param>
        /// <param name="userLogin">the user login for reseting password</param>
        /// <param name="identity">the identity of modifier</param>
        /// <param name="newPassword">the new password to change</param>
        /// <returns></returns>
        public static bool ResetPassword(OrganizationSecuritySettings settings, string userLogin, string newPassword, string identity)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "ResetPassword", "début du processus " + userLogin + "//" + Environment.MachineName);
            // The administrator path checks no old password; the stored hash is overwritten
            // whatever it held.
            string newPasswordEncrypted = encryptPassword(settings, newPassword);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Login=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = userLogin } });
            if (userModelList != null && userModelList.Any())
            {

                // The first row for the login is taken; IsLocked and LoginBadPasswordAttempted are
                // left as they are, so a locked account stays locked after a reset until
                // UnLockUser runs.
                var userModel = userModelList.FirstOrDefault(); userModel.Password = newPasswordEncrypted;
                client.UpdateItem("Users", userModel, userModel.Id, identity);
                return true;
            }
            else
            {
                client.LogInfo(_assemblyName, _className, "ResetPassword", "impossible de trouver l'utilisateur " + userLogin + "//" + Environment.MachineName);
                // An unknown login throws with the same text as a wrong password elsewhere, not
                // the "user not found" text the other methods use.
                throw new AuthenticationException("Mot de passe incorrect ou compte désactivé");
            }
        }

        /// <summary>
        /// Change the question and answer of the logged user.
        /// </summary>
        /// <param name="settings">the organization settings for encyrpt password</param>
        /// <param name="password">the current password </param>
        /// <param name="userLogin">the user login</param>
        /// <param name="identity">the identity of the modifier</param>
        /// <param name="newPasswordQuestion">the new password question to change</param> 
        /// <param name="newPasswordAnswer">the new password answer to change</param>
        public static bool ChangePasswordQuestionAndAnswer(OrganizationSecuritySettings settings, string userLogin, string password, string newPasswordQuestion, string newPasswordAnswer, string identity)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, "ChangePasswordQuestionAndAnswer", "LoginUser", "début du processus " + userLogin + "//" + Environment.MachineName);
            string passwordencrypted = encryptPassword(settings, password);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Login=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = userLogin } });
            if (userModelList != null && userModelList.Any())
            {
                // Same gate as ChangePassword: the current password must hash to the stored value
                // on an unlocked row, and a miss counts toward lockout.
                if (userModelList.Any(x => x.Password == passwordencrypted && !x.IsLocked))
                {
                    var userModel = userModelList.FirstOrDefault(x => x.Password == passwordencrypted && !x.IsLocked);
                    userModel.PasswordQuestion = newPasswordQuestion;
                    // The question and answer are stored as given; neither passes through
                    // encryptPassword.
                    userModel.PasswordQuestionAnswer = newPasswordAnswer;
                    client.UpdateItem("Users", userModel, userModel.Id, identity);
                    return true;
                }
                else
                {
                    // A wrong password here increments the same counter as a failed login, so it
                    // can lock the account.
                    trackBadLogin(settings, userModelList.FirstOrDefault(), identity, client);
                    throw new AuthenticationException("Mot de passe incorrect ou compte désactivé");
                }
            }
            else
            {
                // An unknown login is logged and then thrown as an AuthenticationException, with
                // no counter touched.
                client.LogInfo(_assemblyName, "ChangePasswordQuestionAndAnswer", "ChangePasswordQuestionAndAnswer", "impossible de trouver l'utilisateur " + userLogin + "//" + Environment.MachineName);
                throw new AuthenticationException("impossible de trouver l'utilisateur " + userLogin);
            }
        }
        /// <summary>
        /// Create new user
        /// </summary>
        /// <param name="settings">the organization setting for encyrpting password</param>
        /// <param name="user">the user model containing user information</param>
        /// <returns>the user created</returns>
        public static UserModel CreateUser(OrganizationSecuritySettings settings, UserModel user, string identity)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "CreateUser", "début de la création de l'utilisateur " + user.Login);
            // Logins must be unique, so the insert is refused when any row already has this login.
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Login=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = user.Login } });
            // Callers must catch DuplicateWaitObjectException for this case, not
            // AuthenticationException.
            if (userModelList != null && userModelList.Any())
                throw new DuplicateWaitObjectException("attention l'utilisateur " + user.Login + "existe déjà !");
            // The hash replaces the clear password on the caller's own object, so the returned
            // user carries the hash; for example a 16-byte HMAC-MD5 result becomes a 24-character
            // Base64 string ending in "==".
            string encryptedPassword = encryptPassword(settings, user.Password);
            user.Password = encryptedPassword;
            // create the user
            int result = client.CreateItem("Users", user, user.Id, identity);
            // A result below 1 is read as no row created; the model has already had its password
            // replaced at this point.
            if (result < 1)
                throw new AuthenticationException("impossible de créer l'utilisateur " + user.Login);
            client.LogInfo(_assemblyName, _className, "CreateUser", "création terminé de l'utilisateur " + user.Login);
            return user;

        }
        /// <summary>
        /// delete user with id
        /// </summary>
        /// <param name="settings">the database settings</param>
        /// <param name="identity">the identity of the modifier</param>
        /// <param name="userId">the user  id to delete</param>
        public static void DeleteUser(OrganizationSecuritySettings settings, string identity, Guid userId)
        {
            // The client is created and the start message logged on one line.
            IDataAccessClient client = DataAccessFactory.CreateClient(settings); client.LogInfo(_assemblyName, _className, "DeleteUser", "début de la suppressin de l'utilisateur " + userId);
            // The id is matched through the string form of the Guid.
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Id=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = userId.ToString() } });
            // Deletion only happens when the row exists; a missing id raises no error and still
            // logs the end message.
            if (userModelList != null && userModelList.Any())
                client.DeleteItem("Users", userId, identity);
            client.LogInfo(_assemblyName, _className, "DeleteUser", "fin de la suppressin de l'utilisateur " + userId);
        }

        /// <summary>
        /// List all users
        /// </summary>
        /// <param name="settings">the organization setting for encyrpting paswword</param>
        /// <returns>the list of users</returns>
        public static List<UserModel> ListAll(OrganizationSecuritySettings settings)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "ListAll", "début du processus");
            // No filter is applied, so every row in "Users" is returned.
            return client.GetDataList<UserModel>("Users");
        }

        /// <summary>
        /// The optional filter, its parameters, sort and paging are handed to the client exactly as
        /// received, so what null or a page size of 0 means is decided by GetDataList.
        /// </summary>
        public static List<UserModel> FindUsers(OrganizationSecuritySettings settings,string where=null, WhereParameter[] whereArguments = null,string sort=null,int pageSize=0,int pageIndex=0)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "FindUser", "début du processus");
            return client.GetDataList<UserModel>("Users", where, whereArguments, sort, pageSize, pageIndex);
        }
        /// <summary>
        /// Get user by id
        /// </summary>
        /// <param name="settings">the organization settings for encrypting password</param>
        /// <param name="id">the user id to get</param>
        /// <returns></returns>
        public static UserModel GetUser(OrganizationSecuritySettings settings, Guid id)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "GetUser", "début du processus");
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Id=@p0", new WhereParameter[] { new WhereParameter { Name = "p0", Value = id.ToString() } });
            // Returns the first row for the id, or null when the list is empty.
            return userModelList.FirstOrDefault();
        }

        /// <summary>
        /// Login user
        /// </summary>
        /// <param name="settings">the organization settings for encrypting password</param>
        /// <param name="userLogin">the user login</param>
        /// <param name="password">the user password</param>
        /// <param name="loginMachine">the login machine</param>
        /// <returns>true if login successful</returns>
        public static bool LoginUser(OrganizationSecuritySettings settings, string userLogin, string password, string loginMachine)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "LoginUser", "début du processus " + userLogin + "//" + loginMachine);
            // The password is hashed before the lookup so the rows can be compared hash to hash.
            string encrypted = encryptPassword(settings, password);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Login=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = userLogin } });
            if (userModelList != null && userModelList.Any())
            {
                // A row passes only if the hash matches and IsLocked is false; a locked account is
                // refused even with the right password.
                if (userModelList.Any(x => x.Password == encrypted && !x.IsLocked))
                {
                    var userModel = userModelList.FirstOrDefault(x => x.Password == encrypted && !x.IsLocked);
                    // Success comes from trackGoodLogin, which can still throw when the account is
                    // already active on another machine.
                    return trackGoodLogin(settings, userModel, loginMachine, client);
                }
                else
                {
                    // The failure is charged to the first row for the login, and the machine name
                    // goes into the warning log.
                    trackBadLogin(settings, userModelList.FirstOrDefault(), loginMachine, client);
                    throw new AuthenticationException("Mot de passe incorrect ou compte désactivé");
                }
            }
            else
            {
                client.LogInfo(_assemblyName, _className, "LoginUser", "impossible de trouver l'utilisateur " + userLogin + "//" + loginMachine);
                // An unknown login never reaches trackBadLogin, so no counter exists to increment.
                throw new AuthenticationException("impossible de trouver l'utilisateur " + userLogin);
            }
        }

        /// <summary>
        /// track the fail login attemps for locking the account
        /// </summary>
        /// <param name="settings">the defaul settings</param>
        /// <param name="userModel">the user model which have FAIL login</param>
        /// <param name="loginMachine">the machine</param>
        /// <param name="client">the client</param>
        private static void trackBadLogin(OrganizationSecuritySettings settings, UserModel userModel, string loginMachine, IDataAccessClient client)
        {
            // The counter lives on the row, so it grows across separate calls. Example: with
            // MaxBadPasswordAllowed 3, attempts 1 and 2 are saved unlocked, and the third reaches
            // 3 and locks.
            userModel.LoginBadPasswordAttempted++;
            if (userModel.LoginBadPasswordAttempted >= settings.MaxBadPasswordAllowed)
            {
                // Locking sets both the flag and a timestamp; UnLockUser clears both together.
                userModel.IsLocked = true;
                userModel.LockedDate = DateTime.Now;
            }
            // The row is saved even when not locked so the new count persists, and the user's own
            // login is recorded as the modifier.
            client.UpdateItem("Users", userModel, userModel.Id, userModel.Login);
            // The warning is written only when the organization enables LogBadPassword.
            if (settings.LogBadPassword)
            {
                client.LogWarning(_assemblyName, _className, "LoginUser", "impossible d'identifier l'utilisateur " + userModel.Login + "//" + loginMachine);
            }
        }

        /// <summary>
        /// Track the login
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="userModel"></param>
        /// <param name="loginMachine"></param>
        /// <param name="client"></param>
        /// <returns></returns>
        private static bool trackGoodLogin(OrganizationSecuritySettings settings, UserModel userModel, string loginMachine, IDataAccessClient client)
        {
            // The login is refused when either restriction is on, the row is flagged as logged in,
            // and its recorded machine differs. Example: logged on "A" and logging in from "A"
            // passes; from "B" it throws.
            if ((settings.RestrictPerMachine || settings.RestrictConncurrencyLogin) && userModel.IsLogged && userModel.LogginOnMachine != loginMachine)
            {
                // This refusal is logged under the LogBadPassword setting, not LogGoodPassword.
                if (settings.LogBadPassword)
                {
                    client.LogWarning(_assemblyName, _className, "LoginUser", "impossible d'identifier l'utilisateur " + userModel.Login + "//" + loginMachine);
                }
                // The exception is thrown before any update, so the bad-attempt counter and
                // session fields stay unchanged.
                throw new AuthenticationException("user is logged on another machine");
            }
            // These fields record the session, and LogginOnMachine is what the restriction check
            // above compares next time.
            userModel.IsLogged = true;
            userModel.LastLoginDate = DateTime.Now;
            userModel.LogginOnMachine = loginMachine;
            // A good login resets the bad-attempt count, so earlier failures no longer count
            // toward lockout.
            userModel.LoginBadPasswordAttempted = 0;
            userModel.LastActivityDate = DateTime.Now;
            // The user's own login is recorded as the modifier of this update.
            client.UpdateItem("Users", userModel, userModel.Id, userModel.Login);
            if (settings.LogGoodPassword)
            {
                // A success message is logged only when LogGoodPassword is enabled.
                client.LogInfo(_assemblyName, _className, "LoginUser", "identification de l'utilisateur " + userModel.Login + "//" + loginMachine);
            }
            return true;
            
            
        }

        /// <summary>
        /// encrypt the password
        /// </summary>
        /// <param name="settings">the database settings</param>
        /// <param name="password">the password to encyrpt</param>
        /// <returns>the encrypted password</returns>
        private static string encryptPassword(OrganizationSecuritySettings settings, string password)
        {
            // A new helper is built for each call; the same key and password always give the same
            // string, which is what lets stored hashes be compared.
            EncryptHelper encrypt = new EncryptHelper(settings.EncryptPasswordKey);
            return encrypt.Encrypt(password);
        }

        /// <summary>
        /// Unlock the given user
        /// </summary>
        /// <param name="settings">the database settings</param>
        /// <param name="id">the id of the user to unlock</param>
        /// <param name="identity">the name of the modifier</param>
        public static void UnLockUser(OrganizationSecuritySettings settings, Guid id, string identity)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "UnLockUser", "début du processus " + id + "/" + Environment.MachineName);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Id=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = id.ToString() } });
            if (userModelList != null && userModelList.Any())
            {
                var userModel = userModelList.FirstOrDefault();
                // Unlocking clears the flag, the timestamp and the counter, so the next bad
                // attempt counts from 1.
                userModel.IsLocked = false;
                userModel.LockedDate = null;
                userModel.LoginBadPasswordAttempted = 0;
                client.UpdateItem("Users", userModel, userModel.Id, identity);
            }
            else
            {
                // An unknown id is only logged; unlike the password methods, no exception is
                // thrown.
                client.LogInfo(_assemblyName, _className, "UnLockUser", "impossible de trouver l'utilisateur " + id);
            }
        }


        /// <summary>
        ///  Lock the given user
        /// </summary>
        /// <param name="settings">the database settings</param>
        /// <param name="id">the id of the user to lock</param>
        /// <param name="identity">the name of the modifier</param>
        public static void LockUser(OrganizationSecuritySettings settings, Guid id, string identity)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "UnLockUser", "début du processus " + id + "/" + Environment.MachineName);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Id=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = id.ToString() } });
            if (userModelList != null && userModelList.Any())
            {
                var userModel = userModelList.FirstOrDefault();
                // Locking sets the flag and timestamp but leaves LoginBadPasswordAttempted as it
                // is.
                userModel.IsLocked = true;
                userModel.LockedDate = DateTime.Now;
                client.UpdateItem("Users", userModel, userModel.Id, identity);
            }
            else
            {
                // An unknown id is only logged and nothing is thrown.
                client.LogInfo(_assemblyName, _className, "UnLockUser", "impossible de trouver l'utilisateur " + id);
            }
        }

        /// <summary>
        /// log off the current user
        /// </summary>
        /// <param name="settings">the database settings</param>
        /// <param name="userLogin">the current logged user to logof</param>
        public static void LogOff(OrganizationSecuritySettings settings, string userLogin)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "LogOff", "début du processus " + userLogin);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Login=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = userLogin } });
            if (userModelList != null && userModelList.Any())
            {
                // The first row for the login is marked logged off and its counter reset;
                // LogginOnMachine keeps its last value.
                var userModel = userModelList.FirstOrDefault();
                userModel.IsLogged = false;
                userModel.LoginBadPasswordAttempted = 0;
                // The user's own login is recorded as the modifier; an unknown login does nothing
                // and logs nothing beyond the start message.
                client.UpdateItem("Users", userModel, userModel.Id, userModel.Login);
            }
        }

        /// <summary>
        /// Update the user
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static void UpdateUser(OrganizationSecuritySettings settings, UserModel user, string identity)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "UpdateUser", "début du processus " + user.Name);
            // The current row is loaded through GetUser, which creates its own client, and the
            // listed fields are copied onto it.
            var ciblUser = GetUser(settings, user.Id);
            if (ciblUser == null)
                throw new AuthenticationException("impossible de trouver l'utilisateur " + user.Login);
            // Password, question, answer, bad-attempt count and LogginOnMachine are not copied, so
            // this method cannot change credentials or the login counter.
            ciblUser.Comment = user.Comment;
            ciblUser.Email = user.Email;
            ciblUser.IsApproved = user.IsApproved;
            ciblUser.IsLocked = user.IsLocked;
            ciblUser.IsLogged = user.IsLogged;
            ciblUser.LastActivityDate = user.LastActivityDate;
            ciblUser.LastLockOutDate = user.LastLockOutDate;
            ciblUser.LastLoginDate = user.LastLoginDate;
            ciblUser.LastPasswordChanged = user.LastPasswordChanged;
            ciblUser.LockedDate = user.LockedDate;
            ciblUser.Name = user.Name;
            // Login is copied as well, so this call can rename the account.
            ciblUser.Login = user.Login;
            client.UpdateItem("Users", ciblUser, ciblUser.Id, identity);
            client.LogInfo(_assemblyName, _className, "UpdateUser", "fin du processus " + user.Name);
        }

        /// <summary>
        /// Get user by name
        /// </summary>
        /// <param name="settings">the organization settings for encrypting password</param>
        /// <param name="username">the user name to get</param>
        /// <returns></returns>
        internal static UserModel GetUserByName(OrganizationSecuritySettings settings, string username)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "GetUserByName", "début du processus " + username);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Login=@p0", new WhereParameter[] { new WhereParameter { Name = "p0", Value = username } });
            // Returns the first row for the login, or null when the list is empty.
            return userModelList.FirstOrDefault();
        }

    
        /// <summary>
        /// Set the user activity
        /// </summary>
        /// <param name="settings">the organozation settings</param>
        /// <param name="id">the user id</param>
        /// <param name="identity">the identity of the modifier</param>
        public static void SetOnline(OrganizationSecuritySettings settings, Guid id, string identity)
        {
            IDataAccessClient client = DataAccessFactory.CreateClient(settings);
            client.LogInfo(_assemblyName, _className, "SetOnline", "début du processus " + id + "/" + Environment.MachineName);
            List<UserModel> userModelList = client.GetDataList<UserModel>("Users", "Id=@p0", new WhereParameter[] { new WhereParameter { Name = "@p0", Value = id.ToString() } });
            if (userModelList != null && userModelList.Any())
            {
                var userModel = userModelList.FirstOrDefault();
                // Marks the user logged in and refreshes the activity time; it does not set
                // LogginOnMachine or apply the per-machine restrictions that trackGoodLogin
                // checks.
                userModel.IsLogged = true;
                userModel.LastActivityDate = DateTime.Now;
                client.UpdateItem("Users", userModel, userModel.Id, identity);
            }
            else
            {
                // An unknown id is only logged and nothing is thrown.
                client.LogInfo(_assemblyName, _className, "UnLockUser", "impossible de trouver l'utilisateur " + id);
            }
        }


        #endregion public methods

    }


}

/*
 * Implements the membership contract over WCF by forwarding to the static UserBll methods and
 * adding a little logic of its own. CreateUser builds the UserModel before storing it. Operations
 * keyed by user name first resolve that name to a user Id, either through a parameterized Login
 * query (DeleteUser, UnlockUser) or by loading every user and filtering by Login in memory
 * (LockUser, SetOnline). Exceptions from UserBll reach the caller, and the catch blocks here only
 * set a status or rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using QuaviRa.Security;
using QuaviRa.Security.Entities;

namespace QuaviRa.Security.Wcf
{
    public class MemberShipProviderService : IMemberShipProviderService
    {
        /// <summary>
        /// UserBll takes identity as its last argument, after the password values, unlike the order
        /// used by the contract.
        /// </summary>
        public bool ChangePassword(OrganizationSecuritySettings settings, string identity, string username, string oldPassword, string newPassword)
        {
            return UserBll.ChangePassword(settings, username, oldPassword, newPassword, identity);
        }

        public bool ChangePasswordQuestionAndAnswer(OrganizationSecuritySettings settings, string identity, string username, string password, string newPasswordQuestion, string newPasswordAnswer)
        {
            return UserBll.ChangePasswordQuestionAndAnswer(settings, username, password, newPasswordQuestion, newPasswordAnswer, identity);
        }

        public UserModel CreateUser(OrganizationSecuritySettings settings, string identity,
            string username,
            string password,
            string email,
            string passwordQuestion,
            string passwordAnswer,
            bool isApproved,
            object providerUserKey,
            out MembershipCreateStatus status)
        {

            // The new user gets a fresh Guid and a comment and CreateDate from the local clock. It
            // is marked unlocked and not logged in, and the user name serves as both Login and
            // Name. The password goes into the model exactly as given.
            var user =new UserModel
            {
                Id = Guid.NewGuid(),
                Comment = "créé le " + DateTime.Now,
                CreateDate = DateTime.Now,
                Email = email,
                IsApproved = isApproved,
                IsLocked = false,
                IsLogged = false,
                Login = username,
                Name = username,
                Password = password,
                PasswordQuestion = passwordQuestion,
                PasswordQuestionAnswer = passwordAnswer
            };

            try
            {
                // The model returned by UserBll replaces the local one, and that returned model is
                // what the caller receives.
                user= UserBll.CreateUser(settings, user, identity);
                status = MembershipCreateStatus.Success;
                return user;
            }
            catch (Exception ex)
            {
                // The caller sees the rethrown exception rather than a returned UserRejected
                // status.
                status = MembershipCreateStatus.UserRejected;
                throw ex;
            }
        }

        public bool DeleteUser(OrganizationSecuritySettings settings, string identity, string username)
        {
            // Only the first user whose Login equals username is deleted. With no match, the
            // method returns false and deletes nothing. The lookup runs before the try, so its
            // failures propagate without passing through the catch.
            var member = FindUsersByName(settings, identity, username).FirstOrDefault();
            try
            {
                if (member != null)
                {
                    UserBll.DeleteUser(settings,identity, member.Id);
                }
                return member != null;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        public List<UserModel> FindUsersByEmail(OrganizationSecuritySettings settings, string identity, string emailToMatch)
        {
            // Email is bound as parameter p0 rather than written into the where text. The filter
            // is an equality test, not a pattern match.
            return UserBll.FindUsers(settings,"Email=@p0", new[] { new QuaviRa.DataAccess.WhereParameter(){Name = "p0"
                , Value = emailToMatch} }, null, 0, 0);
        }

        public List<UserModel> FindUsersByName(OrganizationSecuritySettings settings, string identity, string usernameToMatch)
        {
            return UserBll.FindUsers(settings, "Login=@p0", new[] { new QuaviRa.DataAccess.WhereParameter()
            {
                Name = "p0"
                ,
                Value = usernameToMatch
            } }, null, 0, 0);
        }

        public List<UserModel> GetAllUsers(OrganizationSecuritySettings settings, string identity)
        {
            return UserBll.ListAll(settings);
        }

        public UserModel FindUser(OrganizationSecuritySettings settings, string identity, Guid userId)
        {
            return UserBll.GetUser(settings,userId);
        }

        public void ResetPassword(OrganizationSecuritySettings settings, string identity, string username, string newPassword)
        {
            UserBll.ResetPassword(settings, username, newPassword, identity);
        }

        public void UpdateUser(OrganizationSecuritySettings settings, string identity, UserModel userModel)
        {
            UserBll.UpdateUser(settings, userModel, identity);
        }

        public bool UnlockUser(OrganizationSecuritySettings settings, string identity, string userName)
        {
            // A name with no matching Login returns false without calling UserBll. True means
            // UnLockUser returned without throwing.
            var user = FindUsersByName(settings, identity, userName).FirstOrDefault();
            if(user==null)
            {
                return false;
            }
            try
            {
                UserBll.UnLockUser(settings, user.Id, identity);
                return true;
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
        }

        public bool ValidateUsers(OrganizationSecuritySettings settings, string identity, string username, string password, string loginMachine)
        {
            return UserBll.LoginUser(settings,username, password,loginMachine);
        }

        public void LogOff(OrganizationSecuritySettings settings, string userName)
        {
            UserBll.LogOff(settings, userName);
        }

        public void LockUser(OrganizationSecuritySettings settings, string Identity, string userName)
        {
            // Unlike UnlockUser, this loads every user and compares Login in memory with ordinal,
            // case-sensitive string equality. An unknown name does nothing and reports nothing;
            // SetOnline below works the same way.
            var usr = GetAllUsers(settings, Identity).FirstOrDefault(x => x.Login == userName);
            if (usr != null)
                UserBll.LockUser(settings, usr.Id, Identity);
        }

        public void SetOnline(OrganizationSecuritySettings settings, string Identity, string userName)
        {
            var usr = GetAllUsers(settings, Identity).FirstOrDefault(x => x.Login == userName);
            if (usr != null)
                UserBll.SetOnline(settings, usr.Id, Identity);
        }
    }
}

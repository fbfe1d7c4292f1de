/*
 * Declares the WCF service contract for user membership. It covers creating, finding, updating and
 * deleting users, changing passwords and security questions, validating logins, and locking,
 * unlocking and setting users online. Each operation takes an OrganizationSecuritySettings, and
 * all but LogOff also take an identity string. The signatures follow the shape of ASP.NET
 * membership providers, including the MembershipCreateStatus out value on CreateUser.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using QuaviRa.Security.Entities;

namespace QuaviRa.Security.Wcf
{
    [ServiceContract]
    public interface IMemberShipProviderService
    {
        [OperationContract]
        bool ChangePassword(OrganizationSecuritySettings settings, string identity, string username,
            string oldPassword, string newPassword);

        [OperationContract]
        bool ChangePasswordQuestionAndAnswer(OrganizationSecuritySettings settings, string identity, string username,
            string password, string newPasswordQuestion, string newPasswordAnswer);

        /// <summary>
        /// The status out parameter is carried back in the WCF reply message. providerUserKey is
        /// typed object, so its runtime type must be one the serializer knows for the call to
        /// succeed.
        /// </summary>
        [OperationContract]
        UserModel CreateUser(OrganizationSecuritySettings settings, string identity, string username, string password, string email,
            string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out System.Web.Security.MembershipCreateStatus status);

        [OperationContract]
        bool DeleteUser(OrganizationSecuritySettings settings, string identity, string username);

        [OperationContract]
        List<UserModel> FindUsersByEmail(OrganizationSecuritySettings settings, string identity, string emailToMatch);

        [OperationContract]
        List<UserModel> FindUsersByName(OrganizationSecuritySettings settings, string identity, string usernameToMatch);

        [OperationContract]
        List<UserModel> GetAllUsers(OrganizationSecuritySettings settings, string identity);

        /// <summary>
        /// FindUser looks a user up by Guid, whereas DeleteUser, UnlockUser, LockUser and SetOnline
        /// identify the user by login name.
        /// </summary>
        [OperationContract]
        UserModel FindUser(OrganizationSecuritySettings settings, string identity, Guid userId);

        [OperationContract]
        void ResetPassword(OrganizationSecuritySettings settings, string identity, string username, string newPassword);

        [OperationContract]
        void UpdateUser(OrganizationSecuritySettings settings, string identity, UserModel userModel);

        [OperationContract]
        bool UnlockUser(OrganizationSecuritySettings settings, string identity, string userName);

        [OperationContract]
        bool ValidateUsers(OrganizationSecuritySettings settings, string identity, string username, string password, string loginMachine);


        [OperationContract]
        void LogOff(OrganizationSecuritySettings settings, string userName);

        [OperationContract]
        void LockUser(OrganizationSecuritySettings settings, string Identity, string userName);

        [OperationContract]
        void SetOnline(OrganizationSecuritySettings settings, string Identity, string userName);
    }
}

/*
 * Serializable user record that converts to and from the ASP.NET MembershipUser type.
 * ParseUserToModel copies membership fields into a new model, and ParseModelToMemberShip builds a
 * MembershipUser from a model, replacing missing dates with the SQL Server minimum date. The two
 * conversions are not symmetric: Password, PasswordQuestionAnswer, LogginOnMachine and
 * LoginBadPasswordAttempted are set or read by neither method.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web.Security;

namespace QuaviRa.Security.Entities
{
    [DataContract]
    public class UserModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Login { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool IsLocked { get; set; }

        [DataMember]
        public DateTime? LockedDate { get; set; }

        [DataMember]
        public DateTime? LastLoginDate { get; set; }

        [DataMember]
        public bool IsLogged { get; set; }

        [DataMember]
        public string LogginOnMachine { get; set; }

        [DataMember]
        public int LoginBadPasswordAttempted { get; set; }

        [DataMember]
        public string PasswordQuestion { get; set; }

        [DataMember]
        public string PasswordQuestionAnswer { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public bool IsApproved { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public DateTime? LastActivityDate { get; set; }

        [DataMember]
        public DateTime? LastPasswordChanged { get; set; }

        [DataMember]
        public DateTime? LastLockOutDate { get; set; }

        static public UserModel ParseUserToModel(MembershipUser user)
        {
            // Id comes from parsing the string form of the provider key as a Guid, so Guid.Parse
            // throws FormatException if that string is not a Guid. Both Login and Name receive
            // UserName, and both LockedDate and LastLockOutDate receive LastLockoutDate.
            UserModel model = new UserModel()
            {
                Id = Guid.Parse(user.ProviderUserKey.ToString()),
                Comment = user.Comment,
                CreateDate = user.CreationDate,
                Email = user.Email,
                IsApproved = user.IsApproved,
                IsLocked = user.IsLockedOut,
                IsLogged = user.IsOnline,
                LastActivityDate = user.LastActivityDate,
                LastLockOutDate = user.LastLockoutDate,
                LastLoginDate = user.LastLoginDate,
                LastPasswordChanged = user.LastPasswordChangedDate,
                LockedDate = user.LastLockoutDate,
                Login = user.UserName,
                Name = user.UserName,
                PasswordQuestion = user.PasswordQuestion
            };

            return model;
        }

        /// <summary>
        /// The model's Name, not its Login, becomes the membership user name, and the Guid Id is
        /// passed as the provider user key.
        /// </summary>
        static public MembershipUser ParseModelToMemberShip(UserModel user, string applicationName)
        {
            // CreateDate is passed as it is, but each nullable date falls back to
            // SqlDateTime.MinValue, the earliest value a SQL Server datetime column accepts. For
            // example, a user whose LastLoginDate is null gets that minimum as its last login
            // date.
            MembershipUser result = new MembershipUser(applicationName, user.Name, user.Id, user.Email, user.PasswordQuestion,
                                        user.Comment, user.IsApproved, user.IsLocked, user.CreateDate,
                                        user.LastLoginDate.GetValueOrDefault(System.Data.SqlTypes.SqlDateTime.MinValue.Value),
                                        user.LastActivityDate.GetValueOrDefault(System.Data.SqlTypes.SqlDateTime.MinValue.Value),
                                        user.LastPasswordChanged.GetValueOrDefault(System.Data.SqlTypes.SqlDateTime.MinValue.Value),
                                        user.LastLockOutDate.GetValueOrDefault(System.Data.SqlTypes.SqlDateTime.MinValue.Value));
            return result;
        }
    }
}

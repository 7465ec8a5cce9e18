/*
 * Adapts a user record from either the access manager or Brimeto Identity to the
 * connection-service user info, with all values set only in the constructors.
 */
using System;

using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Beldalio.Extensions.BrimetoConnect
{
    public class BrimetoIdentityUserInfo : IUserInfo
    {
        public string DisplayableId { get; private set; }
        public string Email { get; private set; }
        public string FamilyName { get; private set; }
        public string GivenName { get; private set; }
        public string IdentityProvider { get; private set; }
        public string UniqueId { get; private set; }

        /// <summary>
        /// Splits FullName at its last space: "First Middle Last" gives GivenName "First Middle"
        /// and FamilyName "Last", and a name with no space becomes GivenName only, with FamilyName
        /// null. FullName must not be null, and Email and IdentityProvider stay null for this
        /// source.
        /// </summary>
        public BrimetoIdentityUserInfo(IUser accessUser)
        {
            this.DisplayableId = accessUser.SignInName;

            var lastSpace = accessUser.FullName.Trim().LastIndexOf(' ');

            if (lastSpace != -1 && lastSpace < accessUser.FullName.Trim().Length + 1)
            {
                FamilyName = accessUser.FullName.Substring(lastSpace + 1);
            }
            GivenName = lastSpace != -1 ? accessUser.FullName.Trim().Substring(0, lastSpace) : accessUser.FullName.Trim();


            this.UniqueId = accessUser.ID;
        }

        /// <summary>
        /// Copies each field one to one from the identity user info.
        /// </summary>
        public BrimetoIdentityUserInfo(Brimeto.Identity.UserInfo brimetoUserInfo)
        {
            this.DisplayableId = brimetoUserInfo.DisplayableId;
            this.Email = brimetoUserInfo.Email;
            this.FamilyName = brimetoUserInfo.FamilyName;
            this.GivenName = brimetoUserInfo.GivenName;
            this.IdentityProvider = brimetoUserInfo.IdentityProvider;
            this.UniqueId = brimetoUserInfo.UniqueId;
        }
    }
}

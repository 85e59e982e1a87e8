/*
 * Defines the help keyword strings for the Oracle security pages. The static constructor assigns
 * them once, on first use of any member. When the shell runs standalone it also registers two
 * lookup tables with CommonHelpKeywords: one maps each keyword to a number and one maps it to a
 * web topic name. In any other IDE type the constructor returns after the assignments, so neither
 * table is added.
 */
using System.Collections;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    /// <summary>
    /// Sealed with a private constructor, so it is only used through its static members.
    /// </summary>
    internal sealed class OracleSecurityHelpKeywords
    {
        /// <summary>
        /// Each field is assigned once in the static constructor and is read-only after that.
        /// </summary>
        public static readonly string UserGeneralPage;
        public static readonly string RoleGeneralPage;
        public static readonly string ProfileGeneralPage;
        public static readonly string ProfilePasswordLimitsPage;
        public static readonly string UserSystemPrivilegesPage;
        public static readonly string UserRolePrivilegesPage;
        public static readonly string UserObjectPrivilegesPage;
        public static readonly string RoleSystemPrivilegesPage;
        public static readonly string RoleRolePrivilegesPage;
        public static readonly string RoleObjectPrivilegesPage;
        public static readonly string TablespaceQuotasPage;
        /// <summary>
        /// UsersPage, RolesPage and ProfilesPage are the list-view keywords used by the collection
        /// viewers.
        /// </summary>
        public static readonly string UsersPage;
        public static readonly string RolesPage;
        public static readonly string ProfilesPage;

        private OracleSecurityHelpKeywords()
        {
        }

        /// <summary>
        /// Runs once, before the first access to any static field, for example when a collection
        /// viewer reads RolesPage.
        /// </summary>
        static OracleSecurityHelpKeywords()
        {
            UserGeneralPage = "Devart.SytaTor.Oracle.UserGeneralPage";
            RoleGeneralPage = "Devart.SytaTor.Oracle.RoleGeneralPage";
            ProfileGeneralPage = "Devart.SytaTor.Oracle.ProfileGeneralPage";
            ProfilePasswordLimitsPage = "Devart.SytaTor.Oracle.ProfilePasswordLimitsPage";
            UserSystemPrivilegesPage = "Devart.SytaTor.Oracle.UserSystemPrivilegesPage";
            UserRolePrivilegesPage = "Devart.SytaTor.Oracle.UserRolePrivilegesPage";
            UserObjectPrivilegesPage = "Devart.SytaTor.Oracle.UserObjectPrivilegesPage";
            RoleSystemPrivilegesPage = "Devart.SytaTor.Oracle.RoleSystemPrivilegesPage";
            RoleRolePrivilegesPage = "Devart.SytaTor.Oracle.RoleRolePrivilegesPage";
            RoleObjectPrivilegesPage = "Devart.SytaTor.Oracle.RoleObjectPrivilegesPage";
            TablespaceQuotasPage = "Devart.SytaTor.Oracle.TablespaceQuotasPage";
            UsersPage = "Devart.SytaTor.Oracle.UsersPage";
            RolesPage = "Devart.SytaTor.Oracle.RolesPage";
            ProfilesPage = "Devart.SytaTor.Oracle.ProfilesPage";
            // Outside standalone mode both registrations are skipped, but the keyword strings
            // above stay valid.
            if (ServiceManager.Shell.IdeType != IdeType.Standalone)
                return;
            // All three list pages map to the same number, 111.
            CommonHelpKeywords.AddKeywordTable(new Hashtable()
            {

                {
                    UserGeneralPage,
                    222
                },

                {
                    RoleGeneralPage,
                    228
                },

                {
                    ProfileGeneralPage,
                    233
                },

                {
                    ProfilePasswordLimitsPage,
                    234
                },

                {
                    UserSystemPrivilegesPage,
                    224
                },

                {
                    UserRolePrivilegesPage,
                    223
                },

                {
                    UserObjectPrivilegesPage,
                    225
                },

                {
                    RoleSystemPrivilegesPage,
                    230
                },

                {
                    RoleRolePrivilegesPage,
                    229
                },

                {
                    RoleObjectPrivilegesPage,
                    231
                },

                {
                    TablespaceQuotasPage,
                    226
                },

                {
                    UsersPage,
                    111
                },

                {
                    RolesPage,
                    111
                },

                {
                    ProfilesPage,
                    111
                }
            });
            // Called only after the numeric table has been added, and only in standalone mode.
            AddWebKeywords();
        }

        private static void AddWebKeywords()
        {
            // As in the numeric table, the three list pages share one topic,
            // "Summary_Information_for_Objects".
            CommonHelpKeywords.AddWebKeywordTable(new Dictionary<string, string>()
            {

                {
                    UserGeneralPage,
                    "General_User_Editor_Security_Manager"
                },

                {
                    RoleGeneralPage,
                    "General_Role_Editor_Security_Manager"
                },

                {
                    ProfileGeneralPage,
                    "General_Profile_Editor_User_Manager"
                },

                {
                    ProfilePasswordLimitsPage,
                    "Password_Limits_Profile_Editor_Security_Manager"
                },

                {
                    UserSystemPrivilegesPage,
                    "System_User_Editor_Security_Manager"
                },

                {
                    UserRolePrivilegesPage,
                    "Role_User_Editor_Security_Manager"
                },

                {
                    UserObjectPrivilegesPage,
                    "Object_User_Editor_Security_Manager"
                },

                {
                    RoleSystemPrivilegesPage,
                    "System_Role_Editor_Security_Manager"
                },

                {
                    RoleRolePrivilegesPage,
                    "Role_Role_Editor_Security_Manager"
                },

                {
                    RoleObjectPrivilegesPage,
                    "Object_Role_Editor_Seurity_Manager"
                },

                {
                    TablespaceQuotasPage,
                    "Quota_User_Editor_Security_Manager"
                },

                {
                    UsersPage,
                    "Summary_Information_for_Objects"
                },

                {
                    RolesPage,
                    "Summary_Information_for_Objects"
                },

                {
                    ProfilesPage,
                    "Summary_Information_for_Objects"
                }
            });
        }
    }
}

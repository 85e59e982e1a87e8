/*
 * Shows the roles granted to an Oracle principal as rows of a privilege grid, loading every role
 * name from the provider's security object into allPrivileges before the shared base load. When
 * the edited group reports CanRolesBeDefault, each row carries four cells (name, privilege view,
 * admin view, default view), and the extra "Default" check column is shown. The focused row's name
 * is matched against the children of the Roles node in the object hierarchy. Any node found is
 * published as the security manager's selected object on focus and row changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using DevExpress.XtraEditors.Repository;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Security.Oracle
{
    internal class RolePrivilegeEditorPage : DbPrivilegeEditorPage
    {
        public RolePrivilegeEditorPage()
        {
            InitializeComponent();
            LocalizeComponent();
            // LocalizeComponent gave the column its localized name; it is reset to the fixed key
            // "Default" here, because InitGrid and the toggle handler look the column up by
            // DefaultColumnName. The localized text becomes the caption in InitGrid instead.
            colDefault.ColumnName = DefaultColumnName;
        }

        public override string Id
        {
            get { return "PageRolePrivileges"; }
        }

        public override bool CanSelectObjects
        {
            get { return true; }
        }

        public override object SelectedObject
        {
            get
            {
                // Cell 0 holds the role name, as laid out by GetPrivilegeRow.
                DataRow dr = dgPrivilegesView.GetDataRow(dgPrivilegesView.FocusedRowHandle);
                if (dr != null)
                {
                    string privilegeName = dr[0].ToString();

                    INode n = Hierarchy.ExpandPath(GlossaryRes.Roles, false, true, true);
                    if (n != null)
                    {
                        // Synchronize is paired with RestoreSyncState in the finally block, so the
                        // sync state is restored even when the loop returns early with a match.
                        Hierarchy.Synchronize();
                        try
                        {
                            // The first child whose display text equals the name wins; with no
                            // match, the base selection is returned.
                            foreach (INode nn in Hierarchy.GetChildren(n))
                                if (nn.DisplayText == privilegeName)
                                    return nn.NodeObject;
                        }
                        finally
                        {
                            Hierarchy.RestoreSyncState();
                        }
                    }
                }

                return base.SelectedObject;
            }
        }

        protected override void LoadToControlsInternal(DbObject dbObject)
        {
            // The list is reused across loads and emptied, so roles from a previous object or
            // connection don't accumulate.
            if (allPrivileges == null)
                allPrivileges = new List<string>();
            else
                allPrivileges.Clear();

            OracleSecurity security = (OracleSecurity)ServiceManager.GetContainer(Constants.OracleProviderId)
                .Resolve<ISecurityManager>().GetSecurityObject(dbObject.ConnectionSupport);
            security.Roles.CreateChildren();

            foreach (IDbObject role in security.Roles)
                allPrivileges.Add(role.Name);

            // allPrivileges is complete before the base load runs.
            base.LoadToControlsInternal(dbObject);
        }

        protected override void InitGrid()
        {
            base.InitGrid();
            // The cast throws if LocalObject is set but isn't an IOraclePrivilegeGroup; a null
            // LocalObject hides the column.
            dgPrivilegesView.Columns[DefaultColumnName].Visible =
                LocalObject != null && ((IOraclePrivilegeGroup)LocalObject).CanRolesBeDefault;
            dgPrivilegesView.Columns[DefaultColumnName].ColumnEdit = chkSelectOption;
            // Registering it as a check column lets DgPrivilegesView_GroupCheckToggled refresh its
            // states through UpdateCheckStates.
            dgPrivilegesView.AddCheckColumn(dgPrivilegesView.Columns[DefaultColumnName]);
            dgPrivilegesView.Columns[DefaultColumnName].OptionsColumn.ShowCaption = true;
            dgPrivilegesView.Columns[DefaultColumnName].Caption = OracleObjectEditorsRes.OracleRolePrivilegeEditorPage_colDefault_ColumnName;
            ((RepositoryItemCheckEdit)dgPrivilegesView.Columns[DefaultColumnName].RealColumnEdit).GlyphAlignment =
                DevExpress.Utils.HorzAlignment.Near;
        }

        protected override void OnPrivilegeGroupChanged()
        {
            if (LocalObject is IOraclePrivilegeGroup)
            {
                // For non-Oracle groups privileges becomes null, so CreatePrivilege's default-role
                // branch must not run for them.
                privileges = ((IOraclePrivilegeGroup)LocalObject).RolePrivileges;
                dgPrivilegesView.Columns[DefaultColumnName].Visible =
                    LocalObject != null && ((IOraclePrivilegeGroup)LocalObject).CanRolesBeDefault;
            }
            else
            {
                privileges = null;
            }
        }

        protected override object[] GetPrivilegeRow(PrivilegeView priv, bool shortName)
        {
            // Four cells are built here, against the base row's layout, so the Default column
            // receives a PrivilegeDefaultView bound to the same privileges collection.
            if (((IOraclePrivilegeGroup)LocalObject).CanRolesBeDefault)
            {
                var result = new object[]
                {
                    priv.Privilege.Name, priv, new SytaTor.Security.PrivilegeAdminView(priv.Privilege, privileges),
                    new SytaTor.Security.Oracle.PrivilegeDefaultView(priv.Privilege, privileges)
                };
                return result;
            }
            
            return base.GetPrivilegeRow(priv, shortName);
        }

        protected override PrivilegeView CreatePrivilege(string name)
        {
            if (((IOraclePrivilegeGroup)LocalObject).CanRolesBeDefault)
            {
                int pindex = privileges.IndexOf(name);
                // An existing grant is reused. For an unknown name, e.g. "DBA" not yet granted, a
                // new OracleUserRolePrivilege("DBA", "", false) is created.
                Privilege p = pindex < 0 ? new OracleUserRolePrivilege(name, string.Empty, false) : privileges[pindex];
                // Only newly created privileges are wrapped for principal groups; found entries
                // keep their stored type.
                if (LocalObject is DbPrincipalGroup && pindex < 0)
                    p = new OracleGroupPrivilege(p, true, false, false);
                return new PrivilegeView(p, privileges);
            }
            
            return base.CreatePrivilege(name);
        }

        private void InitializeComponent() {
            colDefault = new DataColumn();
            ((ISupportInitialize)dtPrivileges).BeginInit();
            SuspendLayout();
            dgPrivileges.Location = new System.Drawing.Point(8, 8);
            dgPrivileges.Size = new System.Drawing.Size(584, 384);
            dgPrivilegesView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(DgPrivilegesView_FocusedRowChanged);
            dgPrivilegesView.GotFocus += new EventHandler(DgPrivilegesView_GotFocus);
            dtPrivileges.Columns.AddRange(new System.Data.DataColumn[] {
            colDefault});
            colDefault.ColumnName = "Default Option";
            colDefault.DataType = typeof(ICheckable);
            Size = new System.Drawing.Size(600, 400);
            ((ISupportInitialize)dtPrivileges).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Grid lookup key for the default-role column, assigned "Default" by the static
        /// constructor.
        /// </summary>
        private static string DefaultColumnName;

        private DataColumn colDefault;

        private void LocalizeComponent()
        {
            colDefault.ColumnName = OracleObjectEditorsRes.OracleRolePrivilegeEditorPage_colDefault_ColumnName;
        }

        private void DgPrivilegesView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Row changes made while the grid lacks focus publish nothing;
            // DgPrivilegesView_GotFocus publishes once focus arrives.
            if (dgPrivileges.ContainsFocus)
            {
                var obj = SelectedObject as IDbObject;
                if (obj != null)
                {
                    ServiceManager.Events.GetEvent<SytaTor.DbObjects.SecurityManagerSelectedDbObjectChanged>()
                        .Publish(new EventArgs<IDbObject>(obj));
                }
            }
        }

        static RolePrivilegeEditorPage()
        {
            DefaultColumnName = "Default";
        }

        private void DgPrivilegesView_GotFocus(object sender, EventArgs e)
        {
            var obj = SelectedObject as IDbObject;
            if (obj != null)
            {
                ServiceManager.Events.GetEvent<SytaTor.DbObjects.SecurityManagerSelectedDbObjectChanged>()
                    .Publish(new EventArgs<IDbObject>(obj));
            }
        }

        protected override void DgPrivilegesView_GroupCheckToggled(object sender, GroupCheckToggledEventArgs e)
        {
            base.DgPrivilegesView_GroupCheckToggled(sender, e);
            // After the base handles a group toggle, the Default column's check states are
            // recomputed too.
            dgPrivilegesView.UpdateCheckStates(dgPrivilegesView.Columns[DefaultColumnName]);
        }
    }
}

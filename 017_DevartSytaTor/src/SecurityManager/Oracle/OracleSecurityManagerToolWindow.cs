/*
 * Oracle security manager tool window that builds on the shared DbSecurityManagerControl. It
 * chooses an editor control and a collection viewer from the object type strings "User",
 * "DatabaseRole" and "Profile", which must match across CreateSecurityEditor,
 * CreateCollectionViewer and the label logic. Three drop-down items create users, roles and
 * profiles, and the last one used becomes the action of the main Create button. Detail labels are
 * set according to the current mode and the selection. When a user node is deleted, the same user
 * is also removed from an open object-privilege page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.SytaTor.UI.Tree;
using Devart.Shell;
using Devart.Shell.Integration;
using Devart.Windows.Forms;
using Devart.Windows.Forms.XtraBars;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    /// <summary>
    /// Registers this control with the shell as the tool window named SecurityManager.
    /// </summary>
    [ToolWindow(Id = "72E2F95C-EFE2-4e36-AE24-FF716EF92EE2", Name = "SecurityManager", Resource = typeof (DbStringsRes), ImageId = 918, Feature = "SecurityManager")]
    internal class OracleSecurityManagerToolWindow : DbSecurityManagerControl
    {
        private IContainer components;
        private DBarButtonItem btnNewUser;
        private DBarButtonItem btnNewRole;
        private DBarButtonItem btnNewProfile;
        /// <summary>
        /// Stays null until a New item is clicked, which makes the Create button default to a new
        /// user.
        /// </summary>
        private DBarButtonItem lastCreateItem;

        public OracleSecurityManagerToolWindow()
            : base(ServiceManager.GetContainer(Constants.OracleProviderId), Constants.OracleProviderId)
        {
            // Creates the bar items, so it must run before their images and captions are set
            // below.
            InitializeComponent();
            HelpKeyword = HelpKeywords.SecurityManager;
            btnNewUser.ImageIndex = ServiceManager.Images.GetImageIndex(1400);
            btnNewUser.Caption = SR.CreateNewUser;
            btnNewRole.ImageIndex = ServiceManager.Images.GetImageIndex(1403);
            btnNewRole.Caption = SR.CreateNewRole;
            btnNewProfile.ImageIndex = ServiceManager.Images.GetImageIndex(1408);
            btnNewProfile.Caption = SR.CreateNewProfile;
            // Sizes Create to fit its caption, then places Delete one spacer to its right.
            btnCreate.Width = btnCreate.CalcBestSize().Width + SpacerWidth;
            btnDelete.Left = btnCreate.Right + SpacerWidth;
            // Makes the tree fill the left panel of the splitter.
            hierarchyControl.Width = splitterSecurity.Panel1.ClientSize.Width;
        }

        protected override DbPrincipal ConnectionCurrentUser
        {
            get
            {
                // Builds a new OracleUser for the current connection on every read; nothing is
                // cached.
                return new OracleUser(IocContainer, ConnectionSupport.Database, ConnectionSupport, ConnectionSupport.ServerInformation);
            }
        }

        protected override bool ShowViewerForCollection
        {
            get
            {
                return true;
            }
        }

        protected override void CreateClicked()
        {
            (lastCreateItem ?? btnNewUser).PerformClick();
        }

        protected override IDbSecurityEditor CreateSecurityEditor(string objectType)
        {
            IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);
            // ISecurityManager is the interface IocModuleRegistration binds to
            // OracleSecurityManagerWrapper.
            ISecurityManager resolve = container.Resolve<ISecurityManager>(new object[0]);
            switch (objectType)
            {
                case "User":
                    return new Devart.SytaTor.Security.Oracle.OracleUserSecurityEditorControl(container, resolve);
                case "DatabaseRole":
                    return new OracleRoleSecurityEditorControl(container, resolve);
                case "Profile":
                    return new OracleProfileSecurityEditor(container, resolve);
                // Any type outside the three handled here throws, so a new object type needs a
                // case here and in CreateCollectionViewer.
                default:
                    throw new InvalidOperationException();
            }
        }

        protected override IDbObjectCollectionViewer CreateCollectionViewer(string objectType)
        {
            switch (objectType)
            {
                case "User":
                    return new Devart.SytaTor.Security.Oracle.OracleUserCollectionViewer();
                case "DatabaseRole":
                    return new OracleRoleCollectionViewer();
                case "Profile":
                    return new OracleProfileCollectionViewer();
                // Same three types as CreateSecurityEditor; any other type throws.
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Three paths. Single editing labels the open editor's object. ViewOperations shows a
        /// summary title and returns early. Any other mode uses the tree selection.
        /// </summary>
        protected override void UpdateDetailLabelTextInternal(bool refresh)
        {
            // In this branch, when no object is found only lbTarget is cleared; lbEditor keeps its
            // old text.
            if (Mode == DbSecurityManagerModes.SingleEditing)
            {
                IDbObject dbObject = CurrentEditorControl != null ? CurrentEditorControl.DbObjectEditor.GetDbObject() : null;
                if (dbObject != null)
                {
                    // Any type other than User or DatabaseRole is labelled as a profile.
                    lbEditor.Text = dbObject.ObjectType == "User" ? DbStringsRes.UserDetails : (dbObject.ObjectType == "DatabaseRole" ? OracleSR.RoleDetails : OracleSR.ProfileDetails);
                    lbTarget.Text = dbObject.Name;
                }
                else
                {
                    lbTarget.Text = string.Empty;
                }
            }
            else
            {
                if (Mode == DbSecurityManagerModes.ViewOperations)
                {
                    // Expects at least one selected node whose object is a collection; the item
                    // type picks the summary title.
                    IDbObjectCollection dbObjectCollection = (IDbObjectCollection)((HierarchyControl)hierarchyControl).SelectedNodes[0].NodeObject;
                    lbEditor.Text = dbObjectCollection.ItemType == "User" ? OracleSR.SummaryForUsers : (dbObjectCollection.ItemType == "DatabaseRole" ? OracleSR.SummaryForRoles : OracleSR.SummaryForProfiles);
                    lbTarget.Text = string.Empty;
                    // Returns without calling the base method.
                    return;
                }
                System.Collections.Generic.IList<INode> selectedNodes = ((HierarchyControl)hierarchyControl).SelectedNodes;
                // An empty selection or a node that is not a database object is treated as no
                // selection.
                IDbObject selectedObject = selectedNodes.Count > 0 ? selectedNodes[0].NodeObject as IDbObject : null;
                if (selectedObject == null)
                {
                    lbTarget.Text = string.Empty;
                }
                else
                {
                    // With one node selected, the editor label and the object's name are shown,
                    // lbTarget is moved just right of lbEditor, and the method returns without
                    // calling the base.
                    if (selectedNodes.Count == 1)
                    {
                        lbEditor.Text = selectedObject.ObjectType == "User" ? DbStringsRes.UserDetails : (selectedObject.ObjectType == "DatabaseRole" ? OracleSR.RoleDetails : OracleSR.ProfileDetails);
                        lbTarget.Text = selectedObject.Name;
                        lbTarget.Left = lbEditor.Right;
                        return;
                    }
                    // With several nodes selected, lbTarget gets the plural text of the first
                    // node's type; for example two selected users give DbStringsRes.SelectedUsers.
                    lbTarget.Text = string.Empty;
                    lbTarget.Text = selectedObject.ObjectType == "User" ? DbStringsRes.SelectedUsers : (selectedObject.ObjectType == "DatabaseRole" ? OracleSR.SelectedRoles : OracleSR.SelectedProfiles);
                }
            }
            // Reached after single editing, an empty selection or a multi-selection.
            base.UpdateDetailLabelTextInternal(refresh);
        }

        /// <summary>
        /// Remembers the chosen item for CreateClicked and copies its caption and image onto the
        /// Create button; any type other than Profile or DatabaseRole falls back to the user item.
        /// </summary>
        private void UpdateCreateButton(string objectType)
        {
            if (objectType == "Profile")
            {
                lastCreateItem = btnNewProfile;
                btnCreate.Text = btnNewProfile.Caption;
                btnCreate.ImageIndex = btnNewProfile.ImageIndex;
            }
            else
            {
                if (objectType == "DatabaseRole")
                {
                    lastCreateItem = btnNewRole;
                    btnCreate.Text = btnNewRole.Caption;
                    btnCreate.ImageIndex = btnNewRole.ImageIndex;
                    return;
                }
                lastCreateItem = btnNewUser;
                btnCreate.Text = btnNewUser.Caption;
                btnCreate.ImageIndex = btnNewUser.ImageIndex;
            }
        }

        protected override void OnNodeDeleted(INode node)
        {
            // Skips all handling while the control is being torn down.
            if (Disposing)
                return;
            base.OnNodeDeleted(node);
            IDbObject dbObject = node.NodeObject as IDbObject;
            // Only a deleted user, while the active page of the current editor is an Oracle
            // object-privilege page, needs that page updated.
            if (dbObject == null || dbObject.ObjectType != "User" || !(CurrentEditorControl is DbSecurityEditorControl) || (!(((DbSecurityEditorControl)CurrentEditorControl).DbObjectEditor.ActiveEditorPage is Devart.SytaTor.Security.Oracle.OracleObjectPrivilegeEditorPage)))
                return;
            ((Devart.SytaTor.Security.Oracle.OracleObjectPrivilegeEditorPage)((DbSecurityEditorControl)CurrentEditorControl).DbObjectEditor.ActiveEditorPage).RemoveNode(dbObject.Name);
        }

        private void OnNewUserClick(object sender, ItemClickEventArgs e)
        {
            // The button is updated before the object is added, so the Create button reflects this
            // choice.
            UpdateCreateButton("User");
            AddNewObject("User");
        }

        private void OnNewRoleClick(object sender, ItemClickEventArgs e)
        {
            UpdateCreateButton("DatabaseRole");
            AddNewObject("DatabaseRole");
        }

        private void OnNewProfileClick(object sender, ItemClickEventArgs e)
        {
            UpdateCreateButton("Profile");
            AddNewObject("Profile");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the three New items to the bar manager and the pmNewObject drop-down and wires
        /// their click handlers; ids 10 to 12 identify them within the bar manager.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            btnNewUser = new DBarButtonItem();
            btnNewRole = new DBarButtonItem();
            btnNewProfile = new DBarButtonItem();
            SuspendLayout();
            BarManager.Items.Add(btnNewUser);
            BarManager.Items.Add(btnNewRole);
            BarManager.Items.Add(btnNewProfile);
            btnNewUser.Id = 10;
            btnNewUser.ItemClick += new ItemClickEventHandler(OnNewUserClick);
            btnNewUser.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnNewRole.Id = 11;
            btnNewRole.ItemClick += new ItemClickEventHandler(OnNewRoleClick);
            btnNewRole.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnNewProfile.Id = 12;
            btnNewProfile.ItemClick += new ItemClickEventHandler(OnNewProfileClick);
            btnNewProfile.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            pmNewObject.LinksPersistInfo.Add(new LinkPersistInfo(btnNewUser));
            pmNewObject.LinksPersistInfo.Add(new LinkPersistInfo(btnNewRole));
            pmNewObject.LinksPersistInfo.Add(new LinkPersistInfo(btnNewProfile));
            btnCreate.DropDownArrowStyle = DropDownArrowStyle.Default;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OracleSecurityManager";
            ResumeLayout(false);
        }
    }
}

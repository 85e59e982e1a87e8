using System.ComponentModel;
using System.Windows.Forms;

partial class NewOracleDirectoryForm
{
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
	private void InitializeComponent()
	{
		this.lbAlias = new DevExpress.XtraEditors.LabelControl();
		this.edAlias = new DevExpress.XtraEditors.TextEdit();
		this.lbDirectory = new DevExpress.XtraEditors.LabelControl();
		this.ebPath = new DevExpress.XtraEditors.TextEdit();
		this.btCancel = new DevExpress.XtraEditors.SimpleButton();
		this.btOK = new DevExpress.XtraEditors.SimpleButton();
		this.SuspendLayout();
		// 
		// lbAlias
		// 
		this.lbAlias.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
		this.lbAlias.Location = new System.Drawing.Point(13, 13);
		this.lbAlias.Name = "lbAlias";
		this.lbAlias.TabIndex = 0;
		this.lbAlias.Text = "Directory &alias:";
		// 
		// edAlias
		// 
		this.edAlias.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.edAlias.Location = new System.Drawing.Point(13, 30);
		this.edAlias.Name = "edAlias";
		this.edAlias.Size = new System.Drawing.Size(267, 20);
		this.edAlias.TabIndex = 1;
		// 
		// lbDirectory
		// 
		this.lbDirectory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
		this.lbDirectory.Location = new System.Drawing.Point(13, 55);
		this.lbDirectory.Name = "lbDirectory";
		this.lbDirectory.TabIndex = 2;
		this.lbDirectory.Text = "Directory &path:";
		// 
		// ebPath
		// 
		this.ebPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.ebPath.Location = new System.Drawing.Point(13, 72);
		this.ebPath.Name = "ebPath";
		this.ebPath.Size = new System.Drawing.Size(267, 20);
		this.ebPath.TabIndex = 3;
		// 
		// btCancel
		// 
		this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.btCancel.Location = new System.Drawing.Point(205, 108);
		this.btCancel.Name = "btCancel";
		this.btCancel.Size = new System.Drawing.Size(75, 23);
		this.btCancel.TabIndex = 5;
		this.btCancel.Text = "&Cancel";
		// 
		// btOK
		// 
		this.btOK.Location = new System.Drawing.Point(124, 108);
		this.btOK.Name = "btOK";
		this.btOK.Size = new System.Drawing.Size(75, 23);
		this.btOK.TabIndex = 4;
		this.btOK.Text = "&OK";
		this.btOK.Click += new System.EventHandler(this.OnOkClick);
		// 
		// NewOracleDirectoryForm
		// 
		this.AcceptButton = this.btOK;
		this.CancelButton = this.btCancel;
		this.ClientSize = new System.Drawing.Size(292, 141);
		this.Controls.Add(this.btOK);
		this.Controls.Add(this.btCancel);
		this.Controls.Add(this.ebPath);
		this.Controls.Add(this.lbDirectory);
		this.Controls.Add(this.edAlias);
		this.Controls.Add(this.lbAlias);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "NewOracleDirectoryForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Create new directory";
		this.ResumeLayout(false);
		this.PerformLayout();
    }

	#endregion

	private DevExpress.XtraEditors.LabelControl lbAlias;
	private DevExpress.XtraEditors.TextEdit edAlias;
	private DevExpress.XtraEditors.LabelControl lbDirectory;
	private DevExpress.XtraEditors.TextEdit ebPath;
	private DevExpress.XtraEditors.SimpleButton btCancel;
	private DevExpress.XtraEditors.SimpleButton btOK;

    private void UpdateLabelReferences()
    {
        lbAlias.Text = global::Devart.SytaTor.Oracle.OracleCompareRes.NewOracleDirectoryForm_lbAlias_Text;
        lbDirectory.Text = global::Devart.SytaTor.Oracle.OracleCompareRes.NewOracleDirectoryForm_lbDirectory_Text;
        btCancel.Text = global::Devart.SytaTor.Oracle.OracleCompareRes.NewOracleDirectoryForm_btCancel_Text;
        btOK.Text = global::Devart.SytaTor.Oracle.OracleCompareRes.NewOracleDirectoryForm_btOK_Text;
        this.Text = global::Devart.SytaTor.Oracle.OracleCompareRes.NewOracleDirectoryForm_this_Text;
    }
}

/*
 * Dialog that collects a directory alias and a directory path, trims both, and will not close with
 * OK while either is empty. After the dialog closes, the values are read back through
 * GetDirectoryAlias and GetDirectoryPath.
 */
using System;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.Shell.Controls;

sealed partial class NewOracleDirectoryForm : SizeableDialog
{
    private string alias;
    private string directory;

    /// <summary>
    /// NewOracleDirectoryForm class constructor.
    /// </summary>
    public NewOracleDirectoryForm()
    {
        InitializeComponent();
        UpdateLabelReferences();

        // Both fields are still null at this point, so both editors start empty; calling the
        // setters later does not update the editors.
        edAlias.Text = GetDirectoryAlias() ?? string.Empty;
        ebPath.Text = GetDirectoryPath() ?? string.Empty;
    }

    public string GetDirectoryAlias()
    {
        return alias;
    }

    public void SetDirectoryAlias(string value)
    {
        alias = value;
    }


    public string GetDirectoryPath()
    {
        return directory;
    }

    public void SetDirectoryPath(string value)
    {
        directory = value;
    }


    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // Validation runs only for an OK result; any other result closes the dialog without
        // touching the stored values.
        if (DialogResult == System.Windows.Forms.DialogResult.OK)
        {
            // Values are stored before they are checked, so a rejected attempt still leaves the
            // trimmed text in the fields.
            SetDirectoryAlias(edAlias.Text.Trim());
            SetDirectoryPath(ebPath.Text.Trim());
            if (string.IsNullOrEmpty(GetDirectoryAlias()))
            {
                // Cancelling the close keeps the dialog open and focuses the empty editor; the
                // alias is checked before the path, so only one warning appears per attempt.
                e.Cancel = true;
                ServiceManager.Messages.ShowWarning(this, OracleCompareSR.EmptyDirectoryAlias);
                edAlias.Focus();
                edAlias.SelectAll();
                return;
            }

            if (string.IsNullOrEmpty(GetDirectoryPath()))
            {
                e.Cancel = true;
                ServiceManager.Messages.ShowWarning(this, OracleCompareSR.EmptyDirectoryPath);
                ebPath.Focus();
                ebPath.SelectAll();
                return;
            }
        }

        base.OnClosing(e);
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        // Setting DialogResult on a modal form closes it, which runs the validation in OnClosing.
        DialogResult = System.Windows.Forms.DialogResult.OK;
    }
}

// Stands in for DevExpress's DevExpress.XtraEditors.PopupCloseMode (DevExpress is not to be used): how
// a PopupContainerEdit's popup was closed.
namespace DevExpress.XtraEditors
{
    public enum PopupCloseMode
    {
        /// <summary>
        /// By the code: ClosePopup().
        /// </summary>
        Normal,

        /// <summary>
        /// By Esc, or by a click outside the popup or a switch to another window.
        /// </summary>
        Cancel,

        /// <summary>
        /// Because the editor was hidden or disposed while the popup was open.
        /// </summary>
        Immediate,

        /// <summary>
        /// By a click on the editor's drop-down button.
        /// </summary>
        ButtonClick,

        /// <summary>
        /// By F4 or Alt+Down, in the editor or the popup.
        /// </summary>
        CloseUpKey
    }
}

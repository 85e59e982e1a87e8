// Stands in for DevExpress's DevExpress.Data.SelectionChangedEventHandler and SelectionChangedEventArgs
// (DevExpress is not to be used): how a grid view's row selection changed.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        /// <summary>
        /// The stand-in's grid tells no more than that the selection changed: Refresh.
        /// </summary>
        public CollectionChangeAction Action { get; }

        /// <summary>
        /// The row whose selected state changed; GridControl.InvalidRowHandle when not one row.
        /// </summary>
        public int ControllerRow { get; }
    }
}

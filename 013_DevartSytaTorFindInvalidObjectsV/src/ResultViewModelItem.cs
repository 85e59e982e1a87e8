/*
 * Turns one invalid database object and one of its errors into a checkable grid row. Display
 * attributes set the column order, and resource names supply the column headers. Database and Name
 * are looked up by key in the model's FullNameParts. Changing Checked raises PropertyChanged so
 * that bound views refresh.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Devart.SytaTor.FindInvalidObjects.Models;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Attributes;

namespace Devart.SytaTor.FindInvalidObjects.ViewModel
{
    public class ResultViewModelItem : INotifyPropertyChanged
    {
        private bool                             checkValue;
        private readonly InvalidObjectError      invalidObjectError;

        /// <summary>
        /// The error supplies InvalidReason and ErrorPosition, and the model supplies Type and the
        /// name parts.
        /// </summary>
        public ResultViewModelItem(InvalidObjectModel invalidObjectModel, InvalidObjectError error)
        {
            this.invalidObjectError = error;
            this.Model              = invalidObjectModel;
        }

        [Display(Order = 0)]
        public bool Checked
        {
            get => this.checkValue;
            set
            {
                // Notifies only on a real change, so setting the same value again raises no event.
                if (this.checkValue != value)
                {
                    this.checkValue = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Checked)));
                }
            }
        }

        [Display(Order = 1)]
        [ResourceDisplayName(typeof(FindInvalidObjectsSR), nameof(FindInvalidObjectsSR.InvalidObjectsColumnType))]
        public string Type => this.Model.Type;

        [Display(Order = 2)]
        [ResourceDisplayName(typeof(FindInvalidObjectsSR), nameof(FindInvalidObjectsSR.InvalidObjectsColumnDatabase))]
        public string Database
        {
            get
            {
                // With fewer than two name parts there is no separate database column value, and
                // the single part is shown as Name.
                if (this.Model.FullNameParts.Count < 2)
                {
                    return null;
                }

                return this.GetNamePart("database");
            }
        }

        /// <summary>
        /// With one name part, the "database" entry is shown as the name. Otherwise the "object"
        /// entry is used.
        /// </summary>
        [Display(Order = 4)]
        [ResourceDisplayName(typeof(FindInvalidObjectsSR), nameof(FindInvalidObjectsSR.InvalidObjectsColumnName))]
        public string Name => this.GetNamePart(this.Model.FullNameParts.Count == 1
                                                   ? "database"
                                                   : "object");

        [Display(Order = 5)]
        [ResourceDisplayName(typeof(FindInvalidObjectsSR), nameof(FindInvalidObjectsSR.InvalidObjectsColumnInvalidReason))]
        public string InvalidReason => this.invalidObjectError.Message;

        /// <summary>
        /// Comes from the same error as InvalidReason.
        /// </summary>
        internal TextSpan ErrorPosition => this.invalidObjectError.Position;

        internal InvalidObjectModel Model { get; }

        /// <summary>
        /// Callers here pass only "database" or "object" as the key.
        /// </summary>
        protected string GetNamePart(string namePart) => this.Model.FullNameParts[namePart];

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

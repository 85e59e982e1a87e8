/*
 * Exposes the wrapped property's Included flag through the wrapper and raises a change
 * notification for it, so listeners bound to the wrapper see inclusion changes.
 */
namespace Devart.SytaTor.Documenter.PropertyModel {
    internal class IncludablePropertyWrapper : PropertyWrapper, Devart.SytaTor.Documenter.IIncludable {
        public IncludablePropertyWrapper(Devart.SytaTor.Documenter.IProperty property, string name) : base(property, name) {
        }
        public bool Included {
            get {
                return ((Devart.SytaTor.Documenter.IIncludable)GetProperty()).Included;
            }
            set {
                Devart.SytaTor.Documenter.IIncludable includable = (Devart.SytaTor.Documenter.IIncludable)GetProperty();
                // Setting the value it already has changes nothing and raises no "Included"
                // notification.
                if (includable != null && includable.Included != value) {
                    includable.Included = value;
                    OnPropertyChanged("Included");
                }
            }
        }
    }
}

using System;

namespace Devart.Windows.Forms.Data
{
    /// <summary>
    /// A bindable property of a control changed; PropertyId names it.
    /// </summary>
    public class PropertyChangedEventArgs<T> : EventArgs
    {
        public PropertyChangedEventArgs(T propertyId)
        {
            PropertyId = propertyId;
        }

        public T PropertyId { get; }
    }
}

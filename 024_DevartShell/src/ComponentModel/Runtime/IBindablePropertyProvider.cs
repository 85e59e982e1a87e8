using System;
using Devart.Windows.Forms.Data;

namespace Devart.ComponentModel.Runtime
{
    /// <summary>
    /// A control whose properties, named by TProperty, are read and set by name;
    /// BindablePropertyChanged tells which one changed.
    /// </summary>
    public interface IBindablePropertyProvider<TProperty>
    {
        event EventHandler<PropertyChangedEventArgs<TProperty>> BindablePropertyChanged;

        object GetProperty(TProperty property);

        void SetProperty(TProperty property, object value);
    }
}

// Stands in for DevExpress's DevExpress.XtraEditors.Registrator.EditorClassInfo, ViewInfo.BaseEditViewInfo
// and CheckEditViewInfo, and Drawing.BaseEditPainter and CheckEditPainter (DevExpress is not to be used):
// the registration of an editor (its name, the editor's and its settings' types, how it is shown and
// painted), which an editor and its repository item give as their EditorClassInfo; the stand-in
// editors are WinForms controls that show and paint themselves, so a view info only tells its editor
// to show its value again and a painter is kept only.
using System;

namespace DevExpress.XtraEditors.Registrator
{
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, Drawing.BaseEditPainter painter, bool designTimeVisible)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
        }

        public string Name { get; }

        public Type EditorType { get; }

        public Type PropertiesType { get; }

        public Type ViewInfoType { get; }

        public Drawing.BaseEditPainter Painter { get; }

        public bool DesignTimeVisible { get; }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        private readonly Action update;

        public BaseEditViewInfo(Action update)
        {
            this.update = update;
        }

        /// <summary>
        /// Set when the editor's text is to be made again from its value (UpdateEditValue does it).
        /// </summary>
        public bool RefreshDisplayText { get; set; }

        /// <summary>
        /// Shows the editor's value again.
        /// </summary>
        public void UpdateEditValue()
        {
            update?.Invoke();
            RefreshDisplayText = false;
        }
    }

    public class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(Action update) : base(update)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter
    {
    }

    public class CheckEditPainter : BaseEditPainter
    {
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// A page of the Options dialog. The dialog calls LoadToControls when it first shows the page;
    /// on OK, ValidateControls (a MessageException tells what is wrong) and then ApplyChanges; on
    /// Cancel, DiscardChanges.
    /// </summary>
    public class BaseOptionsControl : UserControl
    {
        /// <summary>
        /// Names of the page's controls left out of the options search.
        /// </summary>
        public virtual IEnumerable<string> SearchExclusions => Enumerable.Empty<string>();

        public virtual void LoadToControls()
        {
        }

        public virtual void ApplyChanges()
        {
        }

        public virtual void DiscardChanges()
        {
        }

        public virtual bool ValidateControls() => true;
    }
}

// The namespace of the version control's forms, which 004's Oracle screens import; none of its
// forms is called yet.
namespace Devart.SytaTor.VersionControl.Forms
{
}

/*
 * Declares the Oracle SQL search tool window; its attribute supplies the id, image, caption
 * resource and feature, and the constructor passes the Oracle provider id.
 */
using Devart.SytaTor;
using Devart.SytaTor.SqlSearch;
using Devart.Shell;

namespace Devart.SytaTor.SqlSearch.Oracle
{
  [ToolWindow(
     Id = "B40D5583-8019-491C-B9F3-C558019EA512",
     ImageId = 1303,
     Name = "SqlSearchCaption",
     Resource = typeof(CommonServicesSR),
     Feature = "Search")]

  internal class OracleSearchToolWindow : SqlSearchToolWindow
  {
    public OracleSearchToolWindow() : base (Constants.OracleProviderId)
    {
    }
  }
}

// The namespace of Oracle's comparison resources, which 004's files import; the texts themselves
// are OracleCompareSR and OracleCompareRes.
namespace Devart.SytaTor.Resources.Oracle
{
}

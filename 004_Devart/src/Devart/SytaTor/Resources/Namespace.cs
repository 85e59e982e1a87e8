// The namespace of the comparison's resources, which 004's files import; the texts themselves are
// CompareSR, CompareRes, OracleCompareSR and OracleCompareRes.
namespace Devart.SytaTor.Resources
{
}

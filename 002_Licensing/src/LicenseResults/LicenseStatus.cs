namespace LicenseResults
{
    /// <summary>
    /// How a licence check or activation ended.
    /// </summary>
    internal enum LicenseStatus
    {
        Valid,
        Invalid,
        Rejected
    }
}

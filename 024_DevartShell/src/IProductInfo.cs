namespace Devart.Shell
{
    /// <summary>
    /// The product's name, edition and licence, as the parts ask for them.
    /// </summary>
    public interface IProductInfo : ILicenseInfo
    {
    }
}

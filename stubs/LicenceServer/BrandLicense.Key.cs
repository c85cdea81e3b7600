/*
 * STAND-IN for the product-key check of BrandLicense (the key algorithm belongs to the licence
 * server and is not in this source). It ALWAYS REFUSES every key. The rest of BrandLicense is in
 * 003_DordeZa/src/DordeZa/BrandLicense.cs. Compiled into DordeZa by 003_DordeZa/DordeZa.csproj.
 */
namespace DordeZa
{
    public partial class BrandLicense
    {
        public bool ValidateLicense(string user, string serial, string productKey)
        {
            return false;
        }
    }
}

namespace CalviNor.LicenseManager
{
    public static class LicenseHelper
    {
        /// <summary>The products a licence is issued for; the name of the licence file.</summary>
        public enum CalviNorProducts
        {
            MohidStudio
        }
    }
}

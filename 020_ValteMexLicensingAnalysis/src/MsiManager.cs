using System.Text;
using System.Runtime.InteropServices;

namespace ValteMex.Licensing.Analysis
{
    /// <summary>
    /// Win32 error codes returned by the msi.dll calls.
    /// </summary>
    public enum MsiError : int
    {
        ERROR_BAD_CONFIGURATION = 1610, // The configuration data for this product is corrupt. Contact your support personnel.
        ERROR_ACCESS_DENIED = 5, // The user has insufficient privileges to read this value. Or, the product ID or component ID is incorrect.
        ERROR_INVALID_PARAMETER = 87, // The parameter is incorrect.Or, the property type is not MSIINSTALLCONTEXT_USERMANAGED or MSIINSTALLCONTEXT_USERUNMANAGED.Or, dwFilter contains an invalid component state value.
        ERROR_NO_MORE_ITEMS = 259, // No more components are available on the system.
        ERROR_SUCCESS = 0, // Currently This seems to be the error code for success
        ERROR_MORE_DATA = 234, // Return a buffer count to hold the size of the buffer needed to contain the requested data
        /// <summary>
        /// In this case the product code is a GUID without braces.
        /// </summary>
        ERROR_UNKNOWN_PRODUCT = 1605, // Returned when the product id is not appropriately square bracketed e.g. {044E91DF-73F2-49A7-A579-CC5D02119FBA}
        ERROR_FUNCTION_FAILED = 1627, // Returned during a registry miss from MsiLocateComponent
        ERROR_UNKNOWN_PROPERTY = 1608,
        ERROR_NOT_ENOUGH_MEMORY = 8,
    }

    /// <summary>
    /// P/Invoke declarations for Windows Installer. Unicode strings need StringBuilder buffers big
    /// enough for the result.
    /// </summary>
    public static class MsiNative
    {
        const string msiDll = "msi.dll";

        [DllImport(msiDll, CharSet = CharSet.Unicode, SetLastError = true)] // As of this version the function returns 0 on success
        public static extern int MsiEnumProducts(int iProductIndex, StringBuilder lpProductBuf);

        [DllImport(msiDll, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int MsiGetProductInfo(string szProduct, string szProperty, StringBuilder lpValueBuf, ref int pcchValueBuf);

        [DllImport(msiDll, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int MsiEnumComponents(int iComponentIndex, StringBuilder lpComponentBuf);

        [DllImport(msiDll, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int MsiGetComponentPath(string szProduct, string szComponent, StringBuilder lpPathBuf, ref int pcchValueBuf);

        [DllImport(msiDll, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int MsiLocateComponent(string szComponent, StringBuilder lpPathBuf, ref int pcchBuf);


        // specific values for MsiGetProductInfo

        // Publisher of the product
        public const string INSTALLPROPERTY_PUBLISHER = "Publisher";

        // only on install
        public const string INSTALLPROPERTY_INSTALLLOCATION = "InstallLocation";

        // Registry value name for the display name of the product
        public const string INSTALLPROPERTY_INSTALLEDPRODUCTNAME = "InstalledProductName";
    }
}

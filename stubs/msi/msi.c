/*
 * Stand-in for the Windows Installer msi.dll product queries that the product's own code P/Invokes, for running
 * under Mono on Linux. Mapped in by a <dllmap dll="msi.dll" target="libmsi.so"/> in the assembly's .config.
 * No Windows Installer product is ever installed on Linux, so the enumeration is empty and no product is known.
 */
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_UNKNOWN_PRODUCT 1605

int MsiEnumProducts(int productIndex, unsigned short *productBuffer)
{
    (void)productIndex;
    (void)productBuffer;
    return ERROR_NO_MORE_ITEMS;
}

int MsiGetProductInfo(const unsigned short *product, const unsigned short *property, unsigned short *valueBuffer,
    int *valueBufferLength)
{
    (void)product;
    (void)property;
    (void)valueBuffer;
    (void)valueBufferLength;
    return ERROR_UNKNOWN_PRODUCT;
}

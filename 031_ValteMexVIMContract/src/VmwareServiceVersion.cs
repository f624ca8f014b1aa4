namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Enums of supported WSDLs - SOAP services.
    /// </summary>
    public enum VmwareServiceVersion
    {
        /// <summary>
        /// VMware VIM APIs. It used to be provideoed via /vsphere-client/wsdl/vim25/vimService.wsdl since ver. 4.1 (  it was /sdk/vimService.wsdl before)
        /// and it enables to manage ESX(i) host or VCenter. See http://pubs.vmware.com/vsphere-60/index.jsp
        /// and https://pubs.vmware.com/vsphere-55/index.jsp#com.vmware.wssdk.apiref.doc/vim.Service.html for more details.
        /// </summary>
        Vim25 = 0
    }
}

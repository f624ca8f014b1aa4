/*
 * Base for endpoint address kinds, each tagged with a non-null type string set once by its
 * subclass.
 */
using System;

namespace ValteMex.Common.Security
{
    public abstract class EndpointAddressBase
    {
        public string AddressType { get; private set; }
   
        protected EndpointAddressBase(string addressType)
        {
            if (addressType == null) throw new ArgumentNullException("addressType");

            this.AddressType = addressType;
        }
    }
}

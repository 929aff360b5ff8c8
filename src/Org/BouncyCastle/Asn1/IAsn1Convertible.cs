namespace Org.BouncyCastle.Asn1
{
    /**
     * Basic Interface for Asn1 convertable objects.
     * 
     * Asn1 Objects may have many representations, this interface ensures a conversion method
     * is available for most any need.
     */
    public interface IAsn1Convertible
    {
        /**
         * Return the base ASN.1 type this object is encoded to.
         * 
         * @return the base ASN.1 type in this object encodes to.
         */
        Asn1Object ToAsn1Object();
    }
}

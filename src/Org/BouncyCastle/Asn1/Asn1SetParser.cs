/*
 * Declares an ASN.1 SET parser reading elements one by one.
 */
namespace Org.BouncyCastle.Asn1
{
    public interface Asn1SetParser
        : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }
}

/*
 * Declares an ASN.1 OCTET STRING parser exposing its content as a stream.
 */
using System.IO;

namespace Org.BouncyCastle.Asn1
{
    public interface Asn1OctetStringParser : IAsn1Convertible
    {
        Stream GetOctetStream();
    }
}

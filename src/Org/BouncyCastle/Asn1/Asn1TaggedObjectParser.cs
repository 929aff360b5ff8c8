using System;

namespace Org.BouncyCastle.Asn1
{
    /**
     * super class for all Tagged Object Parsers.
     */
    public interface Asn1TaggedObjectParser
        : IAsn1Convertible
    {
        int TagNo { get; }

        /// <summary>
        /// isExplicit picks explicit or implicit tagging for the inner parser.
        /// </summary>
        IAsn1Convertible GetObjectParser(int tag, bool isExplicit);
    }
}

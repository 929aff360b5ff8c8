using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
    /**
     * basic interface for Der string objects.
     */
    public interface IAsn1String
    {
        /// <summary>
        /// Lets callers read any implementing string type as plain text.
        /// </summary>
        string GetString();
    }
}

using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto
{
    /**
     * interface for Diffie-Hellman basic key agreement using generic types just
     * to add some type safety.
     */
    public interface IBasicAgreement
    {
        /**
         * initialise the agreement engine.
         */
        void Init(ICipherParameters parameters);

        /**
         * return the field size for the agreement algorithm in bytes.
         */
        int GetFieldSize();

        /**
         * given a public key from a given party calculate the next
         * message in the agreement sequence. 
         */
        BigInteger CalculateAgreement(ICipherParameters pubKey);
    }
}

namespace Org.BouncyCastle.Crypto
{
    /**
    * interface that a public/private key pair generator should conform to.
    */
    public interface IAsymmetricCipherKeyPairGenerator
    {
        /**
        * intialise the key pair generator.
        */
        void Init(KeyGenerationParameters parameters);

        /**
         * return an AsymmetricCipherKeyPair containing the generated keys.
         */
        AsymmetricCipherKeyPair GenerateKeyPair();
    }
}

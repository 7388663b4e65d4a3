namespace ObveTec.Crypto
{
    using System.Security.Cryptography;


    public class MD5CryptoServiceProvider : MD5
    {
        // The digest itself is computed by the framework's MD5.
        private readonly MD5 engine = MD5.Create();

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public MD5CryptoServiceProvider()
            : base()
        {
        }

        #endregion

        public override void Initialize()
        {
            engine.Initialize();
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            engine.TransformBlock(array, ibStart, cbSize, null, 0);
        }

        protected override byte[] HashFinal()
        {
            engine.TransformFinalBlock(new byte[0], 0, 0);
            return engine.Hash;
        }
    }

}

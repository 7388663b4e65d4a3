namespace ObveTec.Crypto
{
    using System.Security.Cryptography;


    public class MD5CryptoServiceProvider : MD5
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public MD5CryptoServiceProvider()
            : base()
        {
        }

        #endregion

    }

}

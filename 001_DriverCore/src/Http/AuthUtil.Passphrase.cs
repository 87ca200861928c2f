using System;

namespace Driver.Core.Http
{
    public static partial class AuthUtil
    {
        /// <summary>The key store key of the device's passphrase.</summary>
        public const string KEY_PASSPHRASE = "com.garroto.driver.passphrase";

        /// <summary>No passphrase is stored: the device is not authorised.</summary>
        [Serializable]
        public class MissingPassphrase : Exception
        {
            public MissingPassphrase() : base("No passphrase stored") { }
        }
    }
}

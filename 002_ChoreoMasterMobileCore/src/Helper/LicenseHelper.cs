namespace ChoreoMasterMobile.Core.Helper
{
    /// <summary>
    /// Holds only the RSA public key, which checks signatures and cannot create them.
    /// </summary>
    public class LicenseHelper
    {
        /// <summary>
        /// Public Key
        /// Currently an RSA key pair is used for signing. 
        /// The following public key will only recognize keys 
        /// that have been signed with its corresponding private key.
        /// </summary>
        private const string PUBLIC_KEY_XML = "<RSAKeyValue><Modulus>x41XYwPEWARds2/0vAU5X7Yk5EtHXoegfC8kfLI3dgMlcWQadf2GZDnXdER6o1JFuPl8Q8D+pXfGP2HzxRlT8/gXzvByNNlWd5/qp0Q1PapNIEkTlPEAYIIH/DpZqh0wNBMSGBzLp46ehcItAAAIBV/JWGnLCTle86+DhuKxiP1vhyjxq5DhKEMUcCxRpjfwFugB584hYizskaEyMEmgDyJ6ORmCKOdUiDXTV8O7FIvsFVrhs7k35yM3BCfJDZTjEdi7WHzQ2lXPuU0WPn71CROEaaaivYtmyy1ccrRnM/AKNGLJOMK6fLuQ8sw5Wxw6zDVlxMiluKxirg/kV+YyuQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
    }
}

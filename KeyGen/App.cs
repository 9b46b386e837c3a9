/*
 * Prints cryptographic random bytes as uppercase hex: 64 bytes by default, or as many as the first
 * argument gives.
 */
using System;
using System.Security.Cryptography;
using System.Text;

class App {
  static void Main(string[] argv) {
    int len = 64;
    if (argv.Length > 0)
      len = int.Parse(argv[0]);
    byte[] buf = new byte [len];
    RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
    rng.GetBytes(buf);
    StringBuilder str = new StringBuilder(len);
    // Each byte becomes two hex digits, so 64 bytes print as 128 characters.
    for (int i = 0; i < buf.Length; i++)
      str.Append(string.Format("{0:X2}", buf[i]));
    Console.WriteLine(str);
  }
}

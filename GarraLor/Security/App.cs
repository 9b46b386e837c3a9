/*
 * Main passes a null salt so HashWithSalt makes a random one, puts it in front of the command-line
 * string, hashes that with the named algorithm and returns both; Main then prints the hash and
 * salt.
 */
using System;
using System.Security.Cryptography; 
using System.Text;                   
using System.Web.Security;          


namespace GarraLor.Security
{
    class App
    {
        public static void HashWithSalt(
          string algName,
          string plaintext,
          ref string salt,
          out string hash)
        {
         
   
            // A salt passed in that is not empty is reused unchanged, so the same salt and
            // plaintext give the same hash.
            if(salt == null || salt == "")
            {
                byte[] bs  = new byte[16];
                RNGCryptoServiceProvider rng = 
                                 new RNGCryptoServiceProvider();
                rng.GetBytes(bs);
                StringBuilder sb = new StringBuilder(bs.Length);
                // Each byte becomes two uppercase hex digits, so 16 bytes give a 32-character
                // salt.
                for(int i = 0; i < bs.Length; i++)
                      sb.Append(string.Format("{0:X2}",bs[i]));

                salt  = sb.ToString();
            }

            hash = FormsAuthentication.
                        HashPasswordForStoringInConfigFile(
                                         salt + plaintext, algName);
         }

        static void Main(string[] args)
        {
         
            try
            {
                if(args.Length != 2)
                    Console.WriteLine(
                              "Usage: HashWithSalt <algorithm> <stringtohash>");
                 
                else
                {
                    string hash;
                    // Null makes HashWithSalt create a salt and hand it back through ref.
                    string salt = null;
                    HashWithSalt(args[0], args[1],ref salt, out hash);
               
                    Console.WriteLine("hash={0}, salt={1}", hash,salt);   
                }
            }
            catch(ArgumentException)
            {
                // Reached when the hash call throws ArgumentException, as it does for an algorithm
                // name it does not accept.
                Console.WriteLine("Bad algorithm - please use SHA1 or MD5");
            }

        }
    }
}

/*
 * Runs the built console programs under mono and checks their printed output; the metabase tests
 * also use Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class Programs
{
    /// <summary>Runs a built exe under mono, as its users do, and returns what it printed.</summary>
    internal static string Run(string exe, params string[] args)
    {
        // The exe path is quoted, but the arguments are joined with single spaces as they are.
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + string.Join(" ", args))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        using (Process process = Process.Start(start))
        {
            // Reading all output before waiting keeps a child that fills the pipe from blocking
            // forever.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void KeyGenPrintsTwoHexDigitsPerByte()
    {
        // 16 bytes print as 32 hex digits; with no argument, 128 digits (64 bytes) are expected.
        Assert.Matches("^[0-9A-F]{32}$", Run("KeyGen.exe", "16").Trim());
        Assert.Matches("^[0-9A-F]{128}$", Run("KeyGen.exe").Trim());
    }

    [Theory]
    [InlineData("SHA1", 40)]
    [InlineData("MD5", 32)]
    public void HashWithSaltHashesTheSaltBeforeTheText(string algorithm, int digits)
    {
        Match printed = Regex.Match(Run("HashWithSalt.exe", algorithm, "secret"), "^hash=([0-9A-F]+), salt=([0-9A-F]{32})$", RegexOptions.Multiline);
        Assert.True(printed.Success);
        Assert.Equal(digits, printed.Groups[1].Length);
        // The hash is recomputed over the salt's hex text followed by the input, UTF-8 encoded;
        // SHA1's 20 bytes give 40 digits and MD5's 16 give 32.
        byte[] expected = HashAlgorithm.Create(algorithm).ComputeHash(Encoding.UTF8.GetBytes(printed.Groups[2].Value + "secret"));
        Assert.Equal(BitConverter.ToString(expected).Replace("-", ""), printed.Groups[1].Value);
    }

    [Fact]
    public void HashWithSaltRejectsWrongArguments()
    {
        Assert.Equal("Usage: HashWithSalt <algorithm> <stringtohash>", Run("HashWithSalt.exe", "SHA1").Trim());
        Assert.Equal("Bad algorithm - please use SHA1 or MD5", Run("HashWithSalt.exe", "SHA256", "secret").Trim());
    }
}

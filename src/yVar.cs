/*
 * Keeps one string in memory only in encrypted form. Setting _String runs SecurityString, which
 * encrypts the UTF-8 text with TripleDES in ECB mode, keyed by the MD5 hash of the fixed key, and
 * Base64-encodes it. Reading runs RealString to reverse those steps, so callers see plain text
 * while the static field holds cipher text.
 */
using UnityEngine;

using System;
using System.Text;
using System.Security.Cryptography;

public class yVar : MonoBehaviour {

    const string DEFAULT_ENCRYPT_KEY = "YOUR_VAR_ENCRYPT_KEY";
    /// <summary>
    /// Static, so every caller reads and writes the same single value.
    /// </summary>
    static string sstring = string.Empty;
    public static string _String
    {
        set
        {
            sstring = yVar.SecurityString(value, DEFAULT_ENCRYPT_KEY);
        }
        get
        {
            return yVar.RealString(sstring, DEFAULT_ENCRYPT_KEY);
        }
    }
    //----------------------------------------------------------------------------
    static private string SecurityString(string value, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // MD5 yields 16 bytes, a valid TripleDES key length, so any encryptKey text maps to a
        // usable key.
        byte[] enkey_hash = md5.ComputeHash( ASCIIEncoding.UTF8.GetBytes(encryptKey) );
        byte[] inputBytes = ASCIIEncoding.UTF8.GetBytes(value);
        TripleDESCryptoServiceProvider tDES = new TripleDESCryptoServiceProvider();
        tDES.Key = enkey_hash;
        tDES.Mode = CipherMode.ECB;
        ICryptoTransform transform = tDES.CreateEncryptor();
        byte[] resultsBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        tDES.Clear();
        string encryptValue = System.Convert.ToBase64String(resultsBytes);
        return encryptValue;
    }
    //----------------------------------------------------------------------------
    static string RealString(string _value, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        // Before the first set the field is empty, and the getter returns empty without
        // decrypting.
        if (string.IsNullOrEmpty(_value))
        {
            return string.Empty;
        }
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] enkey_hash = md5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(encryptKey));
        byte[] inputBytes = System.Convert.FromBase64String(_value);
        TripleDESCryptoServiceProvider tDES = new TripleDESCryptoServiceProvider();
        tDES.Key = enkey_hash;
        tDES.Mode = CipherMode.ECB;
        ICryptoTransform transform = tDES.CreateDecryptor();
        byte[] resultsBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        tDES.Clear();
        string resultstring = ASCIIEncoding.UTF8.GetString(resultsBytes);
        return resultstring;
    }
}

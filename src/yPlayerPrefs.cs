/*
 * Wraps PlayerPrefs so both entry names and values are stored in altered form. SetString hashes
 * the key with MD5 to derive the entry name. It encrypts the UTF-8 value with TripleDES in ECB
 * mode, using the MD5 hash of encryptKey as the key, and saves the result as Base64; GetString
 * reverses each step. The int and float helpers go through the string pair, so a value must be
 * read back with the same key and encryptKey it was written with.
 */
using UnityEngine;

using System;
using System.Text;
using System.Security.Cryptography;

public class yPlayerPrefs : MonoBehaviour {

    const string DEFAULT_ENCRYPT_KEY = "YOUR_PLAYERPREFS_ENCRYPT_KEY";

    public static void SetString(string key, string value, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // The entry name is the raw MD5 bytes decoded as UTF-8 text, so the plain key never
        // appears as an entry name.
        byte[] keyhash = md5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(key));
        string encryptKeyName = ASCIIEncoding.UTF8.GetString(keyhash);
        byte[] enkey_hash = md5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(encryptKey));
        byte[] inputBytes = ASCIIEncoding.UTF8.GetBytes(value);
        TripleDESCryptoServiceProvider tDES = new TripleDESCryptoServiceProvider();
        tDES.Key = enkey_hash;
        tDES.Mode = CipherMode.ECB;
        ICryptoTransform transform = tDES.CreateEncryptor();
        byte[] resultsBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        tDES.Clear();
        string encryptValue = System.Convert.ToBase64String(resultsBytes);
        PlayerPrefs.SetString(encryptKeyName, encryptValue);
    }
    //----------------------------------------------------------------------------
    public static string GetString(string key, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] keyhash = md5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(key));
        string encryptKeyName = ASCIIEncoding.UTF8.GetString(keyhash);
        byte[] enkey_hash = md5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(encryptKey));
        string curData = PlayerPrefs.GetString(encryptKeyName);
        // An absent entry reads as empty text, and the method returns empty without decrypting.
        if(curData.Length == 0)
        {
            return string.Empty;
        }
        byte[] inputBytes = System.Convert.FromBase64String(curData);
        TripleDESCryptoServiceProvider tDES = new TripleDESCryptoServiceProvider();
        tDES.Key = enkey_hash;
        tDES.Mode = CipherMode.ECB;
        ICryptoTransform transform = tDES.CreateDecryptor();
        byte[] resultsBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        tDES.Clear();
        string resultstring = ASCIIEncoding.UTF8.GetString(resultsBytes);
        return resultstring;
    }
    //----------------------------------------------------------------------------
    public static void SetInt(string key, int ivalue, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        SetString(key, ivalue.ToString(), encryptKey);
    }
    //----------------------------------------------------------------------------
    public static int GetInt(string key, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        string str = GetString(key, encryptKey);
        int iValue = 0;
        // A missing entry, or text that fails to parse, leaves iValue at 0.
        System.Int32.TryParse(str, out iValue);
        return iValue;
    }
    //----------------------------------------------------------------------------
    public static void SetFloat(string key, float fvalue, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        // float.ToString and float.TryParse both follow the current culture, so reading back
        // expects the culture used when writing.
        SetString(key, fvalue.ToString(), encryptKey);
    }
    //----------------------------------------------------------------------------
    public static float GetFloat(string key, string encryptKey = DEFAULT_ENCRYPT_KEY)
    {
        string str = GetString(key, encryptKey);
        float fValue = 0;
        // As with GetInt, an absent or unparseable entry gives 0.
        System.Single.TryParse(str, out fValue);
        return fValue;
    }
    //----------------------------------------------------------------------------
}

// Small working replacement for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes),
// which no registry serves here: only the members that DataManager calls. Values are kept mixed
// with a random key in memory, and prefs keys and values are stored encoded through PlayerPrefs.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int key;
        readonly int hiddenValue;

        ObscuredInt(int value)
        {
            key = Random.Shared.Next();
            hiddenValue = value ^ key;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hiddenValue ^ value.key;
        }
    }

    public struct ObscuredBool
    {
        readonly int key;
        readonly int hiddenValue;

        ObscuredBool(bool value)
        {
            key = Random.Shared.Next();
            hiddenValue = (value ? 1 : 0) ^ key;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return (value.hiddenValue ^ value.key) != 0;
        }
    }

    public static class ObscuredPrefs
    {
        const string KeySecret = "combine-block-prefs";

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = Read(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(Encode(key, KeySecret), Encode(value, key));
        }

        /// <summary>Empty when the key was never written.</summary>
        public static string GetString(string key)
        {
            return Read(key) ?? "";
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        static string Read(string key)
        {
            string storedKey = Encode(key, KeySecret);
            if (!PlayerPrefs.HasKey(storedKey))
            {
                return null;
            }
            return Encoding.UTF8.GetString(Mix(Convert.FromBase64String(PlayerPrefs.GetString(storedKey)), key));
        }

        // A value is mixed with its own key, so equal values stand differently under different keys.
        static string Encode(string text, string secret)
        {
            return Convert.ToBase64String(Mix(Encoding.UTF8.GetBytes(text), secret));
        }

        static byte[] Mix(byte[] data, string secret)
        {
            byte[] secretBytes = Encoding.UTF8.GetBytes(secret);
            for (int i = 0; i < data.Length; i++)
            {
                data[i] ^= secretBytes[i % secretBytes.Length];
            }
            return data;
        }
    }
}

/*
 * Stores string key-value settings in a file whose text goes through SecurityUtil.Change on save
 * and SecurityUtil.ChangeBack on read, under an eight-character password. Each setting is one line
 * made of the key, Separator and the value. AddAndSaveConfig reads and parses the whole file, lays
 * the new values over the existing ones, and rewrites the whole file. GetAllConfigs reads it
 * through GetDecryptConfigFile. Both of these paths pass the password through CheckPassword first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils.Security;

namespace Utils.Files
{
    /// <summary>
    /// 保存配置文件。配置格式为key,value，使用分隔符分割。
    /// </summary>
    public class SafeConfig
    {
        /// <summary>
        /// 默认的8位密码
        /// </summary>
        static string DefaultPassword = "CHANGEME";
        /// <summary>
        /// 分隔符
        /// </summary>
        static string Separator = "⊙丷▼☆↘ωα";

        /// <summary>
        /// 既有则修改，没有就加上。
        /// </summary>
        public static void AddAndSaveConfig(string fileName_pathAndFileName, string password, string key, string value)
        {
            // Normalised once here, so the read and the rewrite use the same eight characters.
            password = CheckPassword(password);
            Dictionary<string, string> dicExisted = GetAllConfigs(fileName_pathAndFileName, password);
            if (dicExisted.Keys.Contains(key))
                dicExisted[key] = value;
            else
                dicExisted.Add(key, value);
            // Every existing setting is written back along with the changed one, because Save
            // replaces the file.
            Save(dicExisted, fileName_pathAndFileName, password);
        }

        /// <summary>
        /// 既有则修改，没有就加上。
        /// </summary>
        public static void AddAndSaveConfig(string fileName_pathAndFileName, string password, Dictionary<string,string> configs)
        {
            password = CheckPassword(password);

            Dictionary<string, string> dicExisted = GetAllConfigs(fileName_pathAndFileName, password);
            foreach (var item in configs)
            {
                if (dicExisted.Keys.Contains(item.Key))
                    dicExisted[item.Key] = item.Value;
                else
                    dicExisted.Add(item.Key, item.Value);
            }
            Save(dicExisted, fileName_pathAndFileName, password);
        }

        public static Dictionary<string,string> GetAllConfigs(string fileName_pathAndFileName, string password)
        {
            Dictionary<string, string> dicRes = new Dictionary<string, string>();
            string context = GetDecryptConfigFile(fileName_pathAndFileName, password);
            // Lines are split on Environment.NewLine, and blank lines are dropped.
            string[] res = context.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var keyValue in res)
            {
                // Lines that start with Separator have an empty key and are skipped, as are lines
                // that contain no Separator at all.
                if (keyValue.StartsWith(Separator))
                    continue;
                if (!keyValue.Contains(Separator))
                    continue;
                var array = keyValue.Split(new string[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
                if (array.Count() > 0)
                {
                    // A line holding only a key and Separator yields an empty value. A key
                    // repeated on two lines makes Add throw, although Save never writes
                    // duplicates.
                    dicRes.Add(array.ElementAt(0), array.Count() > 1 ? array.ElementAt(1) : string.Empty);
                }
            }
            return dicRes;
        }

        private static void Save(Dictionary<string, string> configs,string fileName_pathAndFileName,string password)
        {
            string context = string.Empty;
            foreach (var item in configs)
            {
                // Pairs are written in the dictionary's enumeration order, one per line.
                context = context +  item.Key+Separator+item.Value+Environment.NewLine;
            }
            EncryptSave(fileName_pathAndFileName, password, context);
        }

        #region I/O

        public static string GetDecryptConfigFile(string fileName_pathAndFileName, string password)
        {
            password = CheckPassword(password);
            string context = ReadWriteFile.ReadFile(fileName_pathAndFileName);
            // A missing or empty file gives an empty string without calling ChangeBack, so
            // GetAllConfigs returns an empty dictionary.
            if (string.IsNullOrEmpty(context))
                return string.Empty;
            return SecurityUtil.ChangeBack(context, password);
        }

        public static void EncryptSave(string fileName_pathAndFileName, string password, string content)
        {
            // The password is used as given; only the callers above normalise it first.
            string context = SecurityUtil.Change(content, password);
            ReadWriteFile.WriteFile(fileName_pathAndFileName, context);
        }
        #endregion

        #region 辅助
        /// <summary>
        /// 返回符合加密规则的8字符密码
        /// </summary>
        private static string CheckPassword(string password)
        {
            // For example, null gives DefaultPassword, a ten-character password keeps its first
            // eight characters, and "abc" is padded with the first five characters of
            // DefaultPassword.
            if (string.IsNullOrEmpty(password))
                return DefaultPassword;
            if (password.Length == 8)
                return password;
            if (password.Length > 8)
                return password.Substring(0, 8);

            return password + DefaultPassword.Substring(0,8-password.Length) ;
        }
        #endregion
    }
}

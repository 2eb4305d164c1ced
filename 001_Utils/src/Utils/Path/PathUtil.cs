using System;
using System.IO;

namespace Utils.Path
{
    public class PathUtil
    {
        public static string PathSplitter = "\\";

        /// <summary>
        /// 得到运行程序的路径 "c:\xxx\xx\xx"
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationPath()
        {
            // The program's own folder, whatever the working directory is.
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }
        /// <summary>
        /// 得到Application下路径 "c:\xx\xx\xxx\applicationName"
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static string GetApplicationPath(string applicationName)
        {
            return PathUtil.GetApplicationPath() + PathUtil.PathSplitter + applicationName;
        }
        /// <summary>
        /// 从路径及文件名得到文件名"c:\abc\d.txt" =》d.txt
        /// </summary>
        /// <param name="pathAndName"></param>
        /// <returns></returns>
        public static string GetFileNameFrom(string pathAndName)
        {
            // Only backslashes count as separators. "c:/a/d.txt" is returned whole, and "c:\abc\"
            // gives "".
            int i = pathAndName.LastIndexOf(PathSplitter);
            if (i < 0)
                return pathAndName;
            else
                return pathAndName.Substring(i + 1);
        }

        /// <summary>
        /// 看应用程序下某文件是否存在
        /// </summary>
        /// <param name="fileName_NoPath">只有文件名时</param>
        /// <returns></returns>
        public static bool IsApplicationFileExist(string fileName_NoPath)
        {
            string filePath = PathUtil.GetApplicationPath(fileName_NoPath);
            return File.Exists(filePath);
        }
    }
}

/*
 * Keeps a scratch text file, named by FileName and relative to the working directory. Clear
 * empties it, and AppendToFile adds text by reading and rewriting the whole file.
 */
using System;
using Utils.Files;

namespace WeighTerminal.Utils
{
    public  class FileHelper
    {
        private static string FileName = "_TestFile";

        public static void Clear()
        {
            ReadWriteFile.WriteFile(FileName, string.Empty);
        }

        public static void AppendToFile(string content)
        {
            string existContent = ReadWriteFile.ReadFile(FileName);
            // Each append begins with a newline, so a cleared or new file starts with an empty
            // first line.
            existContent = existContent + Environment.NewLine+content;
            ReadWriteFile.WriteFile(FileName, existContent);
        }
    }
}

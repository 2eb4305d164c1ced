/*
 * Reads a whole text file into a string, and writes a string to a file, replacing its contents.
 * ReadFile opens the file for reading while letting other handles read and write it, and it
 * decodes with Encoding.Default. WriteFile creates or truncates the file and writes with
 * StreamWriter's default encoding.
 */
using System.Text;
using System.IO;

namespace Utils.Files
{
    public class ReadWriteFile
    {
        public static string ReadFile(string path)
        {
            string fileContent = string.Empty;
            try
            {
                FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader sr = new StreamReader(fileStream, Encoding.Default);
                while (true)
                {
                    // The first ReadToEnd consumes the whole stream, so the loop ends on its next
                    // check. An empty file leaves the result as an empty string.
                    if (sr.EndOfStream)
                        break;
                    else
                        fileContent = sr.ReadToEnd();
                }
                //关闭此StreamReader对象
                sr.Close();
                fileStream.Close();
            }
            catch (FileNotFoundException)
            {
            }
            // Only a missing file is turned into an empty string; other I/O errors, such as a
            // missing directory, propagate to the caller.
            return fileContent;
        }

        public static void WriteFile(string path, string content)
        {
            // FileMode.Create truncates an existing file, so previous contents are always
            // replaced, never appended to.
            FileStream sw = new FileStream(path, FileMode.Create);

            //创建StreamWriter对象
            StreamWriter sWriter = new StreamWriter(sw);

            //将内容写入StreamWriter中，然后再写入到FileStream中
            sWriter.Write(content);
            // The buffered text is pushed to the stream before both objects are closed.
            sWriter.Flush();

            //关闭StreamWriter对象
            sWriter.Close();

            //关闭字符文件对象
            sw.Close();
        }
    }
}

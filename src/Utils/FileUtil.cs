/*
 * Static helpers for file work: writing text, reading and writing objects as XML through
 * XmlSerializer, and moving files without overwriting. They also run external tools named in Const
 * to pack and unpack wad archives and to convert TDX textures to PNG. Every tool call goes through
 * CallExe, which starts the program and blocks until it exits, so the caller's next line runs only
 * after the tool has finished. Exceptions are caught and thrown again, and finally blocks close
 * any stream or writer that was opened.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace DeckBuilder.Utils
{
    public class FileUtil
    {
        public static void WriteToFile(string fileFullName, string content)
        {
            FileStream stream = null;
            
            try
            {
                // FileMode.Create creates the file, or truncates an existing one, before the text
                // is written.
                stream = new FileStream(fileFullName, FileMode.Create, FileAccess.Write);
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(content);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closing the stream again after the writer has disposed it has no further effect.
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        public static T LoadFromXmlFile<T>(string fileFullName) where T : class
        {
            FileStream fileStream = null;

            try
            {
                var reader = new XmlSerializer(typeof(T));
                fileStream = new FileStream(fileFullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                // DTD processing is prohibited and no resolver is given, so a document containing
                // a DTD makes the read throw and no external resources are fetched.
                var xmlReader = XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });

                // A root element that does not match T's serialization makes Deserialize throw.
                return (T)reader.Deserialize(xmlReader);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        public static void WriteToXmlFile<T>(string fileFullName, T obj) where T : class
        {
            XmlWriter writer = null;

            try
            {
                var settings = new XmlWriterSettings();
                settings.Indent = true;
                // No XML declaration is written, and mapping the empty prefix to the empty
                // namespace keeps the serializer from adding the default xsi and xsd declarations
                // to the root.
                settings.OmitXmlDeclaration = true;
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);

                var xmlSerializer = new XmlSerializer(typeof(T));
                writer = XmlWriter.Create(fileFullName, settings);
                xmlSerializer.Serialize(writer, obj, namespaces);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        public static void MoveFiles(IEnumerable<FileInfo> files, string destDirName)
        {
            string destFileName = string.Empty;

            foreach (FileInfo fileInfo in files)
            {
                // The folder and file name are joined with a backslash; for example, folder "Out"
                // and file "a.png" give "Out\a.png".
                destFileName = string.Format("{0}\\{1}", destDirName, fileInfo.Name);
                // A file whose name already exists in the destination folder is left where it is.
                if (!File.Exists(destFileName))
                    fileInfo.MoveTo(destFileName);
            }
        }

        public static void PackWad(string wadFileName, string unpackedPath)
        {
            string fileName = Const.PackExe;
            // The packer gets -c, then the source folder, then the wad path, each quoted so paths
            // with spaces stay one argument.
            string arguments = string.Format("-c \"{0}\" \"{1}\"", unpackedPath, wadFileName);

            FileUtil.CallExe(fileName, arguments);
        }

        public static void UnpackWad(string wadFileName, string unpackedPath)
        {
            string fileName = Const.UnpackExe;
            string arguments = string.Format("\"{0}\" \"{1}\"", wadFileName, unpackedPath);

            // Unpacking is the only tool call here that runs with a visible window.
            FileUtil.CallExe(fileName, arguments, true);
        }

        public static void ConvertTdx(string artId, string srcPath, string dstPath)
        {
            var tdxFile = string.Format(@"{0}\{1}.TDX", srcPath, artId);
            var srcFile = string.Format(@"{0}\{1}.png", srcPath, artId);
            var dstFile = string.Format(@"{0}\{1}.png", dstPath, artId);
            
            // Nothing happens when srcPath holds no .TDX file for this art id.
            if (!File.Exists(tdxFile)) return;

            var fileName = Const.TdxConvertExe;
            var arguments = string.Format(@"""{0}""", tdxFile);

            // The converter is given only the .TDX path; the PNG expected beside it in srcPath is
            // then moved to dstPath unless a file of that name is already there.
            FileUtil.CallExe(fileName, arguments);
            if (!File.Exists(dstFile)) File.Move(srcFile, dstFile);
        }

        private static void CallExe(string fileName, string arguments, bool showWindow = false)
        {
            using (var p = new Process())
            {
                p.StartInfo.FileName = fileName;
                p.StartInfo.Arguments = arguments;
                // UseShellExecute is false, so the program is started directly and CreateNoWindow
                // takes effect.
                p.StartInfo.CreateNoWindow = !showWindow;
                p.StartInfo.UseShellExecute = false;

                p.Start();
                p.WaitForExit();
            }
        }
    }
}

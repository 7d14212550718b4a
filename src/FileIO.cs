/*
 * Collects the application's file-system helpers in one static class: standard folders and fixed
 * file names under the temp folder and a per-user store folder, reading and writing files as raw
 * bytes, Windows-1252 text or UTF-8, folder checks and listings, and the WinForms open, save and
 * folder dialogs. Reads through ReadSmart retry via a temp copy when the direct read fails, and
 * ReadLines always reads from a copy. Many read and write methods show failures in a message box
 * unless SILENTMODE is set, then return null, an empty result or false. All the dialogs share
 * DIR_START as the next starting folder, and the file dialogs record the chosen path in
 * FILEPATH_LASTFILE.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Reflection;
using ObdeVik.Properties;

namespace ObdeVik
{
    public static class FileIO
    {
        /// <summary>
        /// When true, ReadSmart, ReadLines, both Write paths and WriteAppend skip their error boxes
        /// and only return null, the lines read so far, or false. The boxes in CheckOrCreateFiles,
        /// SetValidFolderPath, OpenDir and OpenFile ignore it.
        /// </summary>
        public static bool SILENTMODE { get; set; }

        /// <summary>
        /// Folder of the running executable; unlike PATH_TEMP it has no trailing backslash.
        /// </summary>
        public static string PATH_APP
        {
            get { return Application.StartupPath; }
        }

        /// <summary>
        /// Path.GetTempPath ends with a backslash, which is why the temp file paths below append
        /// their names with no separator.
        /// </summary>
        public static string PATH_TEMP
        {
            get { return Path.GetTempPath(); }
        }

        public static string PATH_DESKTOP
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Desktop); }
        }

        /// <summary>
        /// SpecialFolder.Personal is the user's Documents folder. Like the Desktop path, it has no
        /// trailing backslash, so PATH_STORE adds one.
        /// </summary>
        public static string PATH_DOCUMENTS
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
        }

        /// <summary>
        /// Static field, not a property: it is built once, when FileIO is first used, and does not
        /// follow later changes. It needs the entry assembly to carry Trademark and Product
        /// attributes. It ends with a backslash, so file names are appended directly, as in
        /// Documents\&lt;Trademark&gt;\&lt;Product&gt;\obdevik_cert.pem.
        /// </summary>
        public static string PATH_STORE = 
            FileIO.PATH_DOCUMENTS + "\\" +
            FileIO.APP_ATTRIBUTE_TRADEMARK + "\\" +
            FileIO.APP_ATTRIBUTE_PRODUCT + "\\" ;


        /// <summary>
        /// Fixed names, so every caller shares the same file and each write replaces the last one.
        /// ReadLines copies its source onto the .txt one.
        /// </summary>
        public static string FILEPATH_DEFAULT_TEMPXML
        {
            get { return PATH_TEMP + "obdevik.xml"; }
        }

        public static string FILEPATH_DEFAULT_TEMPCSV
        {
            get { return PATH_TEMP + "obdevik.csv"; }
        }

        public static string FILEPATH_DEFAULT_TEMPTXT
        {
            get { return PATH_TEMP + "obdevik.txt"; }
        }

        public static string FILEPATH_TEMP
        {
            // A new GUID on every read. Read it once into a local variable and reuse that, or each
            // use names a different file. The "obdevik" prefix lets DeleteTemporaryToolFiles
            // remove these files.
            get { return PATH_TEMP + "obdevik" + Guid.NewGuid().ToString(); }
        }

        /// <summary>
        /// These store paths are built on PATH_STORE, so they point into the Documents store
        /// folder. The getters do not create that folder.
        /// </summary>
        public static string FILEPATH_DEFAULT_STOREOBIS
        {
            get { return PATH_STORE + "obdevik_obismap.xml"; }
        }

        public static string FILEPATH_DEFAULT_STORECERT
        {
            get { return PATH_STORE + "obdevik_cert.pem"; }
        }

        public static string FILEPATH_DEFAULT_STOREKEY
        {
            get { return PATH_STORE + "obdevik_privkey.pem"; }
        }

        public static string FILEPATH_DEFAULT_STOREAKEY
        {
            get { return PATH_STORE + "obdevik_aprivkey.pem"; }
        }

        public static string FILEPATH_DEFAULT_STOREACERT
        {
            get { return PATH_STORE + "obdevik_acert.pem"; }
        }

        /// <summary>
        /// Start folder for ChooseDirectory, ChooseFile, OpenSaveFileDialog and SaveDialogFull when
        /// no start folder is passed. Each confirmed dialog overwrites it with the chosen folder.
        /// It starts as null.
        /// </summary>
        public static string DIR_START { get; set; }
        /// <summary>
        /// Set by the file dialogs and by SaveSilent to the last chosen or saved path. SaveSilent
        /// sets it before writing, so it holds the path even if that write fails. ChooseDirectory
        /// leaves it alone.
        /// </summary>
        public static string FILEPATH_LASTFILE { get; set; }



        /// <summary>
        /// Each of these getters runs reflection on every read and casts the entry assembly's
        /// attribute. An entry assembly that lacks the attribute makes the getter throw instead of
        /// returning an empty string.
        /// </summary>
        public static string APP_ATTRIBUTE_COMPANY
        {
            get { return ((AssemblyCompanyAttribute)System.Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute), false)).Company; }
        }

        public static string APP_ATTRIBUTE_TITLE
        {
            get { return ((AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTitleAttribute), false)).Title; }
        }

        public static string APP_ATTRIBUTE_DESCRIPTION
        {
            get { return ((AssemblyDescriptionAttribute)System.Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyDescriptionAttribute), false)).Description; }
        }

        public static string APP_ATTRIBUTE_PRODUCT
        {
            get { return ((AssemblyProductAttribute)System.Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyProductAttribute), false)).Product; }
        }

        public static string APP_ATTRIBUTE_COPYRIGHT
        {
            get { return ((AssemblyCopyrightAttribute)System.Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCopyrightAttribute), false)).Copyright; }
        }

        public static string APP_ATTRIBUTE_TRADEMARK
        {
            get { return ((AssemblyTrademarkAttribute)System.Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTrademarkAttribute), false)).Trademark; }
        }

        public static string APP_ATTRIBUTE_VERSION
        {
            get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// The assembly's simple name, which can differ from the Title attribute used by
        /// APP_NAME_AND_VERISON.
        /// </summary>
        public static string APP_NAME
        {
            get { return Assembly.GetEntryAssembly().GetName().Name; }
        }

        public static string APP_NAME_AND_VERISON
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                Version version = Assembly.GetEntryAssembly().GetName().Version;
                sb.Append(APP_ATTRIBUTE_TITLE);
                sb.Append(" v");
                sb.Append(version.Major.ToString());
                sb.Append(".");
                sb.Append(version.Minor.ToString());
                sb.Append(".");
                sb.Append(version.Build.ToString());
                return sb.ToString();
            }
        }



        /// <summary>
        /// Icon taken from the project's embedded resources.
        /// </summary>
        public static System.Drawing.Icon CORPORATE_ICON
        {
            get { return ObdeVik.Properties.Resources.telvolor_small; }
        }


        /// <summary>
        /// Covers only the top level of the temp folder. It removes the fixed obdevik.xml/.csv/.txt
        /// files as well as the GUID-named ones. A file that is still open makes File.Delete throw,
        /// and nothing here catches it.
        /// </summary>
        public static void DeleteTemporaryToolFiles()
        {
            // The pattern matches by name prefix whatever the extension, and false keeps the
            // search out of subfolders.
            string[] filepaths = GetDirFileList(PATH_TEMP, "obdevik*", false);
            foreach (string filepath in filepaths)
            {
                DeleteFile(filepath);
            }
        }

        /// <summary>
        /// Checks if filepath is available
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static bool Exists(string filepath)
        {
            // File.Exists returns false rather than throwing for null, empty or invalid paths, and
            // also for a path that names a directory.
            return File.Exists(filepath);
        }

        /// <summary>
        /// Keys are source paths and values are target paths. A target that is missing is copied
        /// from its source, and existing targets are left unchanged. A null dictionary does
        /// nothing. The first failing copy shows an error box and ends the loop, so later pairs are
        /// not checked.
        /// </summary>
        public static void CheckOrCreateFiles(Dictionary<string, string> dicSourceTarget)
        {
            if (dicSourceTarget == null) return;
            try
            {
                foreach (string samplepath in dicSourceTarget.Keys)
                {
                    // CopyFileTo skips a source that is empty or the literal "blank", so such a
                    // pair leaves its target missing without any error.
                    string filepath = dicSourceTarget[samplepath];
                    // Datei vorhanden ?
                    if (!Exists(filepath)) CopyFileTo(samplepath, filepath);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FileOps - CheckOrCreateFiles Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Copy File to Temp
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="destFileName"></param>
        public static void CopyFileToTemp(string filepath, string destFileName)
        {
            // nicht das Gleiche Verzeichnis
            if (filepath != PATH_TEMP + destFileName)
                File.Copy(filepath, PATH_TEMP + destFileName, true);
        }

        /// <summary>
        /// Copies with overwrite unless the source is empty by the IsNullOrEmpty check, equals the
        /// target as a string, or is the literal "blank". In those cases it returns silently. The
        /// string comparison is exact.
        /// </summary>
        public static void CopyFileTo(string sourcePath, string targetPath)
        {
            if (!sourcePath.IsNullOrEmpty() && sourcePath != targetPath && sourcePath != "blank")
                File.Copy(sourcePath, targetPath, true);
        }

        /// <summary>
        /// Searches the source folder and all its subfolders, but copies each match flat into
        /// destFolder under its bare file name. When two subfolders hold the same name, only the
        /// first one found is copied. Files already present in destFolder are never overwritten.
        /// fileExtension is used as a search pattern, so it needs a wildcard such as *.xml. If the
        /// source folder is missing or cannot be listed, nothing is copied.
        /// </summary>
        public static void CopyFilesFromFolder(string sourceFolder, string destFolder, string fileExtension)
        {
            var filepaths = FileIO.GetDirFileList(sourceFolder, fileExtension, true);
            if (filepaths == null) return;
            foreach (var sourcefile in filepaths)
            {
                string name = FileIO.ExtractFileName(sourcefile);
                string destfile = destFolder;
                // Adds the separator only when it is missing, so "C:\out" and "C:\out\" give the
                // same target.
                if (destfile != null && !destfile.EndsWith("\\")) destfile += "\\";
                destfile += name;
                if (!FileIO.Exists(destfile))
                    File.Copy(sourcefile, destfile, true);
            }
        }


        /// <summary>
        /// Read file as byte[]
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static byte[] Read(string filepath)
        {
            // Gives null rather than an exception when both the direct read and the read of the
            // temp copy fail.
            return ReadSmart(filepath);
        }

        /// <summary>
        /// Read file as string
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static string ReadAsString(string filepath)
        {
            // A missing file gives an empty string. StreamReader detects a byte order mark and
            // otherwise decodes as UTF-8. Errors during the read, such as a locked file, are not
            // caught here.
            string content = "";
            if (Exists(filepath))
            {
                using (StreamReader sr = new StreamReader(filepath))
                {
                    content = sr.ReadToEnd();
                }
            }
            return content;
        }

        /// <summary>
        /// Goes through ReadSmart, so a locked file is read via a temp copy. A failed read gives an
        /// empty string, and successful reads are turned into text with AsString1252.
        /// </summary>
        public static string ReadAsString1252(string filepath)
        {
            byte[] bytes = ReadSmart(filepath);
            return bytes == null ? "" : bytes.AsString1252();
        }

        /// <summary>
        /// Decodes with AsString1252 first. It switches to UTF-8 when the bytes start with the byte
        /// order mark EF BB BF, or when the text contains encoding="UTF-8" in either of the two
        /// spellings tested. Files in any other encoding keep the 1252 result.
        /// </summary>
        public static string ReadUTF(string filepath)
        {
            byte[] bytes = ReadSmart(filepath);
            string result = bytes.AsString1252();
            // For example, an XML file that begins with an encoding="utf-8" declaration but has no
            // byte order mark is still caught by the second test.
            bool isUtf8 = (bytes?.Length > 3 && bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf)
                || result.Contains("encoding=\"UTF-8\"") || result.Contains("encoding=\"utf-8\"");
            if (isUtf8)
                result = bytes.AsString(Encoding.UTF8);
            return result;
        }

        /// <summary>
        /// Reads the file directly; if that fails:
        /// 1) copy sourcefile to a temp file
        /// 2) read bytes from the temp file
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private static byte[] ReadSmart(string filepath)
        {
            // The first failure is silent. Only a failure of the temp copy or its read reports an
            // error and returns null. The temp copy is left behind for DeleteTemporaryToolFiles.
            byte[] bytes = null;
            try
            {
                bytes = ReadBytes(filepath);
            }
            catch
            {
                // FILEPATH_TEMP makes a new name on each read, so it is taken once here to make
                // the copy and the read use the same file.
                string filepath_temp = FileIO.FILEPATH_TEMP;
                try
                {
                    // For an empty source, CopyFileTo does nothing, so the ReadBytes below fails
                    // on the missing temp file and its error is what gets reported.
                    CopyFileTo(filepath, filepath_temp);
                    bytes = ReadBytes(filepath_temp);
                }
                catch (Exception ex)
                {
                    if (!SILENTMODE) MessageBox.Show(ex.Message, "FileIO - Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return bytes;
        }

        /// <summary>
        /// FileShare.Read allows other readers, but opening fails while another handle has the file
        /// open for writing. Such a failure sends ReadSmart to its copy path. Nothing is caught
        /// here.
        /// </summary>
        public static byte[] ReadBytes(string filepath)
        {
            byte[] bytes = new byte[0];
            using (FileStream stream = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                stream.Close();
            }
            return bytes;
        }



        public static List<string> ReadLinesUTF(string filePath)
        {
            // The bytes are decoded with AsString1252 and split only on CR LF, with empty entries
            // dropped. Blank lines therefore vanish, and a file with bare LF line ends comes back
            // as a single element.
            string result = Read(filePath).AsString1252();
            var lines = result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            return lines.ToList();
        }

        /// <summary>
        /// Read Lines as List of Strings
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static List<string> ReadLines(string filepath)
        {
            // Unlike ReadLinesUTF, ReadLine breaks on CR, LF or CR LF and keeps empty lines. On
            // failure it returns whatever was collected, which is an empty list if the copy itself
            // failed.
            List<string> contentlines = new List<string>();
            // due to permission problems :
            // 1) first copy and
            // 2) then read from copy.
            try
            {
                // Each call overwrites the shared fixed temp .txt file. If the source is that very
                // file, CopyFileTo skips the copy and it is read directly.
                CopyFileTo(filepath, FILEPATH_DEFAULT_TEMPTXT);
                using (StreamReader sr = new StreamReader(FILEPATH_DEFAULT_TEMPTXT))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        contentlines.Add(line);
                    }
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                if (!SILENTMODE) MessageBox.Show(ex.Message, "FileIO - ReadLines Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return contentlines;
        }




        // **************************** WRITE ***************************
        public static bool Write(string filepath, byte[] bytes)
        {
            // Replaces any existing file. A null array returns false and leaves the file
            // untouched.
            return WriteAll(filepath, bytes);
        }

        /// <summary>
        /// Encodes with the AsBytes1252 extension, then replaces the file through WriteAll.
        /// </summary>
        public static bool Write(string filepath, string content)
        {
            byte[] bytes = content.AsBytes1252();
            return WriteAll(filepath, bytes);
        }

        /// <summary>
        /// With isUTF the text is written as UTF-8 with a byte order mark, because
        /// UTF8Encoding(true) emits one. Otherwise it is written as Windows-1252 with no preamble.
        /// </summary>
        public static bool Write(string filepath, string content, bool isUTF)
        {
            System.Text.Encoding enc = new UTF8Encoding(true);
            try
            {
                if (isUTF)
                {
                    using (StreamWriter sw = new StreamWriter(filepath, false, enc))
                    {
                        sw.Write(content);
                        sw.Close();
                    }
                    return true;
                }
                else
                {
                    Encoding enc1252 = Encoding.GetEncoding(1252);
                    // Passes the text through UTF-8 bytes into 1252 and back to a string, so only
                    // characters 1252 can hold remain. A Euro sign survives, while a Greek omega
                    // turns into a fallback character.
                    string inw = enc1252.GetString(Encoding.Convert(enc, enc1252, enc.GetBytes(content)));
                    using (StreamWriter sw = new StreamWriter(filepath, false, enc1252))
                    {
                        sw.Write(inw);
                        sw.Close();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (!SILENTMODE) MessageBox.Show(ex.Message, "FileIO - Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// FileMode.Append creates the file if it is missing and writes after any existing content.
        /// A null array counts as success and writes nothing, whereas WriteAll returns false for
        /// it.
        /// </summary>
        public static bool WriteAppend(string filepath, byte[] bytes)
        {
            if (bytes == null) return true;
            try
            {
                using (FileStream savestream = new FileStream(filepath, FileMode.Append, FileAccess.Write))
                {
                    savestream.Write(bytes, 0, bytes.Length);
                    savestream.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (!SILENTMODE) MessageBox.Show(ex.Message, "FileIO - Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so no old bytes remain after a shorter
        /// write. An empty array leaves an empty file.
        /// </summary>
        private static bool WriteAll(string filepath, byte[] bytes)
        {
            if (bytes == null) return false;
            try
            {
                using (FileStream savestream = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                {
                    savestream.Write(bytes, 0, bytes.Length);
                    savestream.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (!SILENTMODE) MessageBox.Show(ex.Message, "FileIO - Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }



        /// <summary>
        /// Each call builds a new GUID-named temp path with the extension appended, writes the
        /// bytes there, and returns the path whether or not the write succeeded.
        /// </summary>
        public static string WriteTemp(byte[] bytes, string extension = ".txt")
        {
            string filepath = FILEPATH_TEMP + extension;
            Write(filepath, bytes);
            return filepath;
        }

        /// <summary>
        /// The text is stored as Windows-1252 through the two-argument Write.
        /// </summary>
        public static string WriteTemp(string content, string extension = ".txt")
        {
            string filepath = FILEPATH_TEMP + extension;
            Write(filepath, content);
            return filepath;
        }

        /// <summary>
        /// Chooses UTF-8 with a byte order mark or Windows-1252 through the isUTF overload of
        /// Write.
        /// </summary>
        public static string WriteTemp(string content, bool isUTF, string extension = ".txt")
        {
            string filepath = FILEPATH_TEMP + extension;
            Write(filepath, content, isUTF);
            return filepath;
        }

        /// <summary>
        /// Deletes the given file if it exists
        /// </summary>
        /// <param name="filepath"></param>
        public static void DeleteFile(string filepath)
        {
            // A missing file is skipped. A file that exists but is locked or read-only makes
            // File.Delete throw to the caller.
            if (System.IO.File.Exists(filepath))
            {
                System.IO.File.Delete(filepath);
            }
        }


        /// <summary>
        /// Deletes empty Folder at given Path
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteFolder(string path)
        {
            // Directory.Delete without the recursive flag throws IOException when the folder still
            // holds files or subfolders.
            if (ExistsDir(path))
            {
                System.IO.Directory.Delete(path);
            }
        }

        /// <summary>
        /// Removes last part of path (to TextBox) and leaves last "\\" -  like this: c:\dir\
        /// </summary>
        /// <param name="tb"></param>
        public static void FolderUp(TextBox tb)
        {
            // A null box is ignored. Otherwise the text is replaced in place by FOLDER_UP's
            // result.
            if (tb == null) return;
            tb.Text = FOLDER_UP(tb.Text);
            if (tb.Text.IsNullOrEmpty()) tb.Text = PATH_DESKTOP;
        }



        /// <summary>
        /// Checks if directory (folder) is available
        /// </summary>
        /// <param name="path"></param>
        public static bool ExistsDir(string path)
        {
            // Directory.Exists returns false rather than throwing for null, invalid or
            // inaccessible paths.
            return System.IO.Directory.Exists(path);
        }

        /// <summary>
        /// Checks if directory (folder) is available - creates directory if not !
        /// </summary>
        /// <param name="path"></param>
        public static void CheckOrCreateDir(string path)
        {
            // CreateDirectory also creates any missing parent folders along the path.
            if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Creates a Directory if not existent, returns the valid path
        /// </summary>
        /// <param name="path"></param>
        /// <param name="askToCreate">If true a Warning is shown (Yes/No) that asks to create the directory </param>
        /// <returns></returns>
        public static string SetValidFolderPath(string path, string defaultPath, bool askToCreate = true)
        {
            // An empty path takes the default first, so the default goes through the same trimming
            // and checks. A path without a trailing backslash that names an existing file is
            // reduced to that file's folder.
            if (path.IsNullOrEmpty()) path = defaultPath;

            // remove trailing backslash
            if (path.EndsWith("\\"))
                path = path.Substring(0, path.Length - 1);
            else if (FileIO.Exists(path))
                path = FileIO.ExtractDirPath(path);

            // does directory actually exist & create Directory if desired ????
            if (!ExistsDir(path))
            {
                // Starting from No means that with askToCreate false a missing folder is never
                // created and the default comes back instead. For example, "C:\new\" is trimmed to
                // "C:\new". If that folder is missing and the answer is No, defaultPath is
                // returned as given, untrimmed and unchecked.
                DialogResult dialogResult = DialogResult.No;
                if (askToCreate)
                    dialogResult = MessageBox.Show(
                        "Dieser Dateipfad:\n\n" + path + "\n\n" + "existiert nicht, soll es erzeugt werden?",
                        "Dateipfad anlegen?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                    CheckOrCreateDir(path);
                else
                    path = defaultPath;
            }
            return path;
        }

        public static string SetValidFolderPathTextbox(TextBox tb, string path, string defaultPath, bool askToCreate = true)
        {
            // Shows the checked path in sea green if the folder now exists, or in red if it does
            // not, for instance when creation was declined and the default folder is missing too.
            tb.Text = SetValidFolderPath(path, defaultPath, askToCreate);
            tb.ForeColor = ExistsDir(tb.Text) ? System.Drawing.Color.SeaGreen : System.Drawing.Color.Red;
            return tb.Text;
        }

        public static bool IsDirectoryAccessWriteProtected(string path)
        {
            try
            {
                // Reads the folder's access control list and returns true when its access rules
                // are protected from inheritance, or when reading the list is denied. No test
                // write is made.
                System.Security.AccessControl.DirectorySecurity security = System.IO.Directory.GetAccessControl(path);
                if (security.AreAccessRulesProtected) return true;
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the file for reading with FileShare.None, so any other open handle makes the open
        /// fail and the method return true. A missing file also gives true, because
        /// FileNotFoundException is an IOException. Access-denied errors are not IOExceptions and
        /// pass to the caller.
        /// </summary>
        public static bool IsFileLocked(string path)
        {
            FileStream stream = null;

            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
               stream.Close();
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                if (stream != null) stream.Close();
                return true;
            }
            //file is not locked
            return false;
        }

        /// <summary>
        /// Checks the single path directory\filename.extension, where the extension is given
        /// without its dot. It returns that path or an empty string.
        /// </summary>
        public static string GetFilePathForFilename(string directory, string filename, string extension, bool rekursiv = false)
        {
            string file = directory + "\\" + filename + "." + extension;
            if (System.IO.File.Exists(file))
                return file;
            else
                return "";
        }

        /// <summary>
        /// Returns null, not an empty array, for an empty or missing folder and for any listing
        /// error, including denied access anywhere in a recursive search. An existing folder
        /// without matches gives an empty array, so callers must test for null.
        /// </summary>
        public static string[] GetDirFileList(string path, string searchPattern, bool rekursiv = true)
        {
            if (path.IsNullOrEmpty() || !System.IO.Directory.Exists(path))
                return null;
            try
            {
                var s = System.IO.Directory.GetFiles(path, searchPattern, rekursiv ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);
                return s;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the same null-on-failure rules as GetDirFileList, but lists subfolders.
        /// </summary>
        public static string[] GetDirFolderList(string path, string searchPattern, bool rekursiv = true)
        {
            if (!System.IO.Directory.Exists(path))
                return null;
            try
            {
                var s = System.IO.Directory.GetDirectories(path, searchPattern, rekursiv ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);
                return s;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Opens the Folderbrowser and allows user to select a folder. 
        /// Returns the path if an item was selected (setDir is filled too with the selected path) 
        /// or empty string if no folder was selected.
        /// </summary>
        /// <returns></returns>
        public static string ChooseDirectory(string startDir, Control setDir = null)
        {
            string result = "";

            using (FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog())
            {
                folderBrowserDialog1.SelectedPath = !string.IsNullOrEmpty(startDir) ? startDir : DIR_START;
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Only a confirmed choice updates DIR_START, so cancelling keeps the previous
                    // start folder for the next dialog.
                    DIR_START = folderBrowserDialog1.SelectedPath;
                    result = folderBrowserDialog1.SelectedPath;
                    if (setDir != null) setDir.Text = result;
                }
            }
            return result;
        }


        /// <summary>
        /// Opens the Filebrowser and allows user to select a file. 
        /// Returns the path of the file if a file was selected 
        /// or empty string if no file was selected.
        /// </summary>
        /// <param name="startDir">Optional parameter allows specifying the start directory - if blank then standard directory is used</param>
        /// <returns></returns>
        public static string ChooseFile(string startDir = "", string defaultExt = "", string filter = "", string title = "", Control setFile = null)
        {
            string result = "";

            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {
                openFileDialog1.InitialDirectory = !string.IsNullOrEmpty(startDir) ? startDir : DIR_START;
                openFileDialog1.Multiselect = false;
                if (!string.IsNullOrEmpty(defaultExt))
                    openFileDialog1.DefaultExt = defaultExt;
                if (!string.IsNullOrEmpty(filter))
                    openFileDialog1.Filter = filter;
                if (!string.IsNullOrEmpty(title))
                    openFileDialog1.Title = title;
                // These checks make the dialog itself reject names that do not exist, so a
                // returned path named an existing file at the time it was chosen.
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.CheckPathExists = true;
                openFileDialog1.ShowReadOnly = true;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // DIR_START becomes the chosen file's folder and FILEPATH_LASTFILE its full
                    // path, so the next dialog opens beside that file.
                    DIR_START = FileIO.ExtractDirPath(openFileDialog1.FileName);
                    FILEPATH_LASTFILE = openFileDialog1.FileName;
                    result = openFileDialog1.FileName;

                    if (setFile != null) setFile.Text = result;
                }
            }
            return result;
        }

        public static string GetFilter(string extension, bool DE = false)
        {
            if (extension == null) extension = "";

            // A lone *.* short-cuts to the single all-files pair. Inside a list, *.* becomes that
            // pair at its position in the list.
            if (extension == "*.*")
                return DE ? "Alle Dateien|*.*" : "All Files|*.*";
            string filter = "";
            string[] exts = extension.Split('|');

            foreach (string ex in exts)
            {
                if (ex == "*.*")
                {
                    filter += DE ? "Alle Dateien|*.*" : "All Files|*.*";
                }
                else
                {
                    // Each entry carries a lower-case and an upper-case pattern, so xml gives "XML
                    // Files|*.xml;*.XML|". The trailing pipe separates it from the next pair.
                    filter += ex.ToUpper() + (DE ? " Dateien|*." : " Files|*.") + ex.ToLower() + ";*." + ex.ToUpper() + "|";
                }
            }

            // With more than one entry, a combined pair is put in front, and *.* is left out of
            // it. For example, "xml|csv" ends as "Supported Files (*.xml;*.csv)|*.xml;*.csv|XML
            // Files|*.xml;*.XML|CSV Files|*.csv;*.CSV".
            if (exts.Length > 1)
            {
                string s = "";
                foreach (string ex in exts)
                {
                    if (ex == "*.*")
                        continue;
                    s += "*." + ex.ToLower() + ";";
                }
                s = s.Substring(0, s.Length - 1);
                s = (DE ? "Unterstützte Dateien (" : "Supported Files (") + s + ")|" + s + "|";
                filter = s + filter;
            }
            else
            {
                // A single entry replaces the loop's result with one pair that has only the
                // lower-case pattern: "xml" gives "XML Files (*.xml)|*.xml".
                filter = extension.ToUpper() + (DE ? " Dateien (*." : " Files (*.") + extension.ToLower() + ")|*." + extension.ToLower();
            }

            // Cutting the trailing pipe keeps the description|pattern parts in pairs, which the
            // dialogs' Filter property requires.
            if (filter.EndsWith("|"))
                filter = filter.Remove(filter.Length - 1);
            return filter;
        }

        public static string ChooseFile(Control con, string extension)
        {
            // The dialog starts in the folder of the path the control already shows. Text without
            // a directory separator is passed through unchanged.
            return ChooseFile(FileIO.ExtractDirPath(con == null ? "" : con.Text), extension, GetFilter(extension), "Choose File", con);
        }

        public static string ChooseFile(Control con, string extension, string title)
        {
            return ChooseFile(FileIO.ExtractDirPath(con == null ? "" : con.Text), extension, GetFilter(extension), title, con);
        }

        /// <summary>
        /// Saving File Dialog: Allows user to Save content to file via file dialog
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="sampleName"></param>
        /// <returns></returns>
        public static SaveFileDialog OpenSaveFileDialog(string startDir = "", string extension = "*.*", string title = "Save File", string sampleName = "", bool DE = false)
        {
            // Returns the confirmed dialog so the caller reads FileName and writes the file
            // itself, or null on cancel. Nothing is written here.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = !string.IsNullOrEmpty(startDir) ? startDir : DIR_START;
            dialog.DefaultExt = extension;
            dialog.Filter = GetFilter(extension, DE);
            dialog.Title = title;
            if (!string.IsNullOrEmpty(sampleName))
                dialog.FileName = sampleName;
            dialog.CheckPathExists = true;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DIR_START = FileIO.ExtractDirPath(dialog.FileName);
                FILEPATH_LASTFILE = dialog.FileName;
                return dialog;
            }
            else return null;
        }

        /// <summary>
        /// Unlike SaveDialog, this takes a ready-made filter string. After OK, the bytes replace
        /// any existing file, and true is returned only if that write succeeded. Cancel gives
        /// false.
        /// </summary>
        public static bool SaveDialogFull(byte[] bytes, string startDir, string defaultExt, string filter, string title, string fileName)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = !string.IsNullOrEmpty(startDir) ? startDir : DIR_START;
            dialog.DefaultExt = defaultExt;
            dialog.Filter = filter;
            dialog.Title = title;
            if (!string.IsNullOrEmpty(fileName))
                dialog.FileName = fileName;
            dialog.CheckPathExists = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DIR_START = FileIO.ExtractDirPath(dialog.FileName);
                FILEPATH_LASTFILE = dialog.FileName;
                return Write(dialog.FileName, bytes);
            }
            else return false;
        }

        public static void SaveAndOpen(byte[] bytes, string startDir, string defaultExt, string filter, string title, string filename)
        {
            // Explorer opens on DIR_START, which SaveDialogFull has just set to the saved file's
            // folder, and only after a successful write.
            bool saved = SaveDialogFull(bytes, startDir, defaultExt, filter, title, filename);
            if (!string.IsNullOrEmpty(DIR_START) & saved) OpenDir(DIR_START);
        }

        public static void SaveSilent(byte[] bytes, string filename)
        {
            // A bare file name has no directory separator, so ExtractDirPath returns it unchanged
            // and it is tested as a folder. Nothing is written unless the name includes an existing folder.
            var filedir = FileIO.ExtractDirPath(filename);
            if (System.IO.Directory.Exists(filedir))
            {
                // saving only works when targetpath (dir) exists et
                FileIO.FILEPATH_LASTFILE = filename;
                Write(filename, bytes);
            }
        }

        public static bool SaveDialog(byte[] bytes, string startDir = "", string extension = "*.*", string title = "Save File", string fileName = null)
        {
            // Builds an English filter from the extension with GetFilter and also uses the
            // extension as the default one.
            return SaveDialogFull(bytes, startDir, extension, GetFilter(extension), title, fileName);
        }


        /// <summary>
        /// Open given Directory
        /// </summary>
        /// <param name="folderpath"></param>
        public static void OpenDir(string folderpath)
        {
            // A missing folder shows an error box whatever SILENTMODE says. Otherwise Explorer is
            // started with the path as its argument.
            if (!System.IO.Directory.Exists(folderpath))
                MessageBox.Show("Directory not found!", "FileIO - OpenDir Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                System.Diagnostics.Process.Start("explorer.exe", folderpath);
            }
        }

        /// <summary>
        /// Open given File (viewer depends on file type)
        /// </summary>
        /// <param name="filepath"></param>
        public static void OpenFile(string filepath)
        {
            try
            {
                // Starting a bare path lets the shell pick the program registered for the file
                // type. Failures, such as no program being associated with it, are shown in a box.
                System.Diagnostics.Process.Start(filepath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FileIO - OpenFile Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns everything after the last backslash, so "C:\dir\a.txt" gives "a.txt". A path
        /// with no backslash, or whose only backslash is the first character, comes back unchanged,
        /// and a trailing backslash gives an empty string.
        /// </summary>
        public static string ExtractFileName(string filepath)
        {
            if (filepath == null) return null;
            int ind = filepath.LastIndexOf("\\");
            if (ind > 0 && ind < filepath.Length)
            {
                return filepath.Substring(ind + 1);
            }
            else
                return filepath;
        }

        /// <summary>
        /// "C:\dir\a.txt" gives "C:\dir", with no trailing separator, and "C:\a.txt" gives "C:".
        /// Input without a directory separator is returned unchanged.
        /// </summary>
        public static string ExtractDirPath(string filepath)
        {
            if (filepath == null) return null;
            int ind = filepath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (ind > 0 && ind < filepath.Length)
            {
                return filepath.Substring(0, ind);
            }
            else
                return filepath;
        }

        /// <summary>
        /// Finds the first occurrence of key in the file's 1252 text and returns the text between
        /// the next two valBraket marks. For example, with key version and content &lt;a
        /// version="1.2"/&gt;, it returns 1.2. A key found at position 0 counts as not found, and
        /// any miss gives an empty string.
        /// </summary>
        public static string ExtractFileElement(string key, string filepath, string valBraket = "\"")
        {
            string maincontent = ReadAsString1252(filepath);

            int si = maincontent.IndexOf(key);
            if (si > 0)
            {
                si = maincontent.IndexOf(valBraket, si);
                if (si > 0)
                {
                    int ni = maincontent.IndexOf(valBraket, si + 1);
                    if (ni > 0)
                    {
                        string val = maincontent.Substring(si + 1, ni - si - 1);
                        return val;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// A missing file or an absent start marker gives an empty string. Otherwise the text is
        /// cut with the SubstringFrom and SubstringTo extensions.
        /// </summary>
        public static string ExtractFileValue(string filepath, string valueStartsFromThis, string valueEndsWithThis)
        {
            string maincontent = ReadAsString(filepath);
            if (maincontent.Contains(valueStartsFromThis))
                return maincontent.SubstringFrom(valueStartsFromThis, true).SubstringTo(valueEndsWithThis, true);
            else
                return "";
        }

        /// <summary>
        /// Gets the extension of a file (filepath) in lower case
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static string ExtractExtension(string filepath)
        {
            // Takes the text after the last dot, lowered, so "C:\dir\Data.XML" gives "xml". Input
            // with no dot, or whose only dot is the first character, comes back unchanged.
            if (filepath == null) return null;
            int ind = filepath.LastIndexOf(".");
            if (ind > 0 && ind < filepath.Length)
            {
                return filepath.Substring(ind + 1).ToLower();
            }
            else
                return filepath;
        }

        /// <summary>
        /// Shows text in RichTextBox
        /// </summary>
        /// <param name="title"></param>
        /// <param name="data"></param>
        public static void ShowFile(string title, byte[] data, bool german = true, bool asHex = false)
        {
            // Shows the bytes as 1252 text, or through AsHex, in a modal 640x720 window. The
            // button closes it with OK, which opens SaveDialog for the original bytes; edits made
            // in the box are not saved. Closing the window any other way skips saving.
            using (Form frm = new Form())
            {
                frm.ShowIcon = false;
                frm.Text = title;
                using (RichTextBox rtb = new RichTextBox())
                {
                    rtb.Dock = DockStyle.Fill;
                    frm.Controls.Add(rtb);
                    rtb.Text = asHex ? data.AsHex(false) : data.AsString1252();
                    using (Button b = new Button())
                    {
                        b.Dock = DockStyle.Bottom;
                        b.Height = 30;
                        b.Text = german? "Speichern" : "Save";
                        b.DialogResult = DialogResult.OK;
                        // The text box is added before the button, and WinForms docks later-added
                        // controls first, so the button keeps its 30 pixels at the bottom and the
                        // box fills the rest.
                        frm.Controls.Add(b);
                        frm.StartPosition = FormStartPosition.CenterParent;
                        frm.Size = new System.Drawing.Size(640, 720);
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            SaveDialog(data, "", "*.*", "Save File");
                        }
                    }
                }
            }
        }

        public static Dictionary<string, string> GetAvailableFilePaths(string filterpattern, string dir = null)
        {
            // Without a folder it searches the top level of PATH_STORE. The result maps each file
            // name to its full path.
            Dictionary<string, string> result = GetFilenameFilepathDic(dir ?? PATH_STORE, filterpattern, false);
            return result;
        }

        public static Dictionary<string, string> GetFilenameFilepathDic(string dir, string filterpattern, bool isFolder)
        {
            string[] folderpaths;
            if (isFolder)
                folderpaths = GetDirFolderList(dir, filterpattern, false);
            else
                folderpaths = GetDirFileList(dir, filterpattern, false);
            Dictionary<string, string> result = new Dictionary<string, string>();
            // A failed or empty listing gives an empty dictionary, never null.
            if (folderpaths.IsNullOrEmpty())
                return result;
            foreach (string f in folderpaths)
                result.Add(f.SubstringBackwardFrom("\\", true), f);
            return result;
        }


        /// <summary>
        /// Returns the parent folder of the path, ending with "\\"
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string FOLDER_UP(string path)
        {
            // Trailing backslashes are removed on both sides of the SubstringBackwardTo cut, and
            // exactly one is then appended, so the result ends in a single backslash.
            while (path.EndsWith("\\"))
                path = path.Substring(0, path.Length - 1);
            path = path.SubstringBackwardTo("\\", false);
            while (path.EndsWith("\\"))
                path = path.Substring(0, path.Length - 1);
            if (!path.EndsWith("\\"))
                path += "\\";

            return path;
        }
    }
}

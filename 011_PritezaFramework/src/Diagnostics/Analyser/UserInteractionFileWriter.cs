using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Priteza.Datamodel.Diagnostics;
using Priteza.Framework.Cryptography;
using Priteza.Framework.Util.ZipCompression.Zip;

namespace Priteza.Framework.Diagnostics.Analyser
{
    /// <summary>
    /// A Loggert fajlba író osztály
    /// </summary>
    public class UserInteractionFileWriter
    {
        /// <summary>
        /// One decoded row of a log file, in the field order written by WriteMessageToFile.
        /// </summary>
        public class AnaliticItem
        {
            public ViSofInteractionEventTypes EventType { get; set; }

            public DateTime DateTime { get; set; }

            public string FunctionalityID { get; set; }

            public string Description { get; set; }

            public string DatabaseObjectGlobalIDKey { get; set; }

            public string ErrorItemKey { get; set; }
        }

        /// <summary>
        /// Fájl nyitva van
        /// </summary>
        public static bool IsOpenedFile { get; private set; }

        /// <summary>
        /// 5 megabyte méret esetén a fájl tömörítése és új csv létrehozása
        /// </summary>
        private const int ValidFileSize = 5242880;

        /// <summary>
        /// Mappa elérési útvonal tárolója
        /// </summary>
        private static string fileDirectory { get; set; }

        /// <summary>
        /// Mappa elérési útvonal
        /// </summary>
        public static string LogAnalyserDirectory
        {
            get
            {
                if (fileDirectory == null)
                {
                    string userName = WindowsIdentity.GetCurrent().Name;
                    userName = userName.Replace("\\", ".");

                    fileDirectory = Path.Combine(Get.PritezaSettings.UserDataPath + @"\LogAnalyser\", userName);
                }

                return fileDirectory;
            }
        }

        /// <summary>
        /// Csv fájl elérési útja, ahová most gyűlnek az adatok
        /// </summary>
        private static string FilePath
        {
            get
            {
                // The name is fixed at first use, so a session running past midnight keeps writing
                // to the first day's file. Month and day are not zero-padded.
                if (fileName == null)
                {
                    DateTime now = DateTime.Now;

                    // Létrehozzuk azt a fájlnevet, amibe írni fogjuk az adatokat. 
                    string csvFileName = "Analyser" + now.Year + "_" + now.Month + "_" + now.Day + ".csv";

                    fileName = Path.Combine(LogAnalyserDirectory, csvFileName);
                }

                return fileName;
            }
        }

        /// <summary>
        /// A csv fájl teljes elérési útja
        /// </summary>
        static private string fileName;

        /// <summary>
        /// Filestream
        /// </summary>
        private static FileStream LogFileStream { get; set; }

        /// <summary>
        /// Streamwriter
        /// </summary>
        private static StreamWriter LogWriter { get; set; }

        private const char delimiter = ';';


        /// <summary>
        /// Mezőelválasztó karakter
        /// </summary>
        private static char Delimiter
        {
            get
            {
                return delimiter;
            }
        }

        /// <summary>
        /// Cleanup runs on a background thread, so it neither blocks the caller nor keeps the
        /// process alive at exit.
        /// </summary>
        public static void RemoveOldFiles()
        {
            // Sose tudjuk mennyi ideig tart és nem akarjuk az egészet leblokkolni vele
            Thread t = new Thread(DeleteOldFiles);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// El kell távolítanunk azokat a fájlokat, amelyek 6 hónaposnál régebbiek.
        /// </summary>
        private static void DeleteOldFiles()
        {
            // Only .csv files older than six months by creation time are removed; zip archives are
            // left alone. The first failure stops the loop and is swallowed.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(LogAnalyserDirectory);

                foreach (FileInfo f in dir.GetFiles("*.csv"))
                {
                    if (f.CreationTime < DateTime.Now.AddMonths(-6))
                        File.Delete(f.FullName);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the current file for appending, rotating it first if it has reached the size
        /// limit. On failure IsOpenedFile stays false and WriteMessageToFile writes nothing.
        /// </summary>
        public static void OpenFileForWrite()
        {
            try
            {
                if (!Directory.Exists(LogAnalyserDirectory))
                    Directory.CreateDirectory(LogAnalyserDirectory);

                // Append creates the file if it is missing and positions at its end, so Length is
                // the size already on disk.
                LogFileStream = new FileStream(FilePath, FileMode.Append);

                // Több, mint meghatározott bájt, akkor lezárjuk a fájlt és átváltunk egy új fájlra. 
                if (LogFileStream.Length >= ValidFileSize)
                {
                    // The limit is 5242880 bytes, i.e. 5 × 1024 × 1024. A file at or above it is
                    // closed, zipped and replaced by an empty file with the same name.
                    LogFileStream.Close();

                    DateTime now = DateTime.Now;
                    CompressToZipFile(LogAnalyserDirectory + "Analyser" + now.Year + "_" + now.Month + "_" + now.Day + ".zip", FilePath);

                    // A successful compression has already moved the file away, and File.Delete
                    // does nothing for a missing file.
                    File.Delete(FilePath);

                    LogFileStream = new FileStream(FilePath, FileMode.Append);
                }

                LogWriter = new StreamWriter(LogFileStream);

                IsOpenedFile = true;
            }
            catch (Exception exception)
            {
                // Wrong place .lets hope that non crucial error 
                ErrorManager.Report("UserInteractionAnalyzer::OpenFileForWrite", exception.Message);
            }
        }

        /// <summary>
        /// Does nothing when no file is open. The writer is closed first so its buffer reaches the
        /// stream.
        /// </summary>
        public static void CloseLogFile()
        {
            if (!IsOpenedFile)
                return;

            LogWriter?.Close();
            LogFileStream?.Close();

            IsOpenedFile = false;
        }

        /// <summary>
        /// Writes one encrypted line per record, and only when a file is open and the session is
        /// active.
        /// </summary>
        public static void WriteMessageToFile(PritezaUserInteractionModel message, bool isApplicationSessionActive)
        {
            if (!IsOpenedFile || !isApplicationSessionActive)
                return;

            // message.TimeStamp must not be of Kind Local, or the conversion throws and the record
            // is reported instead of written.
            try
            {
                // UTC időbélyeg átváltása helyi időre
                DateTime timeToConvert = TimeZoneInfo.ConvertTimeFromUtc(message.TimeStamp, TimeZoneInfo.Local);
                //Az első oszlopban a dátum tickekben
                string sendString = timeToConvert.Ticks.ToString() + Delimiter;
                // Event Type: Message, error
                sendString = sendString + ((int)message.LogEventTypeId).ToString() + Delimiter;
                // Functionality ID
                sendString = sendString + message.PritezaFunctionality.FunctionalityID + Delimiter;
                // Functionality Description
                sendString = sendString + message.PritezaFunctionality.Description + Delimiter;
                // Database object global ID key
                if (message.DatabaseObject != null)
                {
                    sendString = sendString + message.DatabaseObject.GlobalIDKey + Delimiter;
                }
                else
                {
                    // A missing object or error item still writes the delimiter, so every row has
                    // six fields and a trailing ';', e.g. "<ticks>;2;F1;Open;;;". A ';' inside a
                    // field shifts the later fields when the row is read back.
                    sendString = sendString + Delimiter;
                }
                // Error item key
                if (message.ErrorItem != null)
                {
                    sendString = sendString + message.ErrorItem.Key + Delimiter;
                }
                else
                {
                    sendString += Delimiter;
                }


                // Each row is encrypted on its own, so the file holds one Base64 line per record
                // and ReadMessages decrypts line by line. The password must match the one used
                // there.
                string encodedString = AesStringCipher.Encrypt(sendString, "d");

                LogWriter.WriteLine(encodedString);

                // Flushing after each record keeps entries written before a crash on disk.
                LogWriter.Flush();
            }
            catch (Exception exception)
            {
                // Wrong place .lets hope that non crucial error 
                ErrorManager.Report("UserInteractionAnalyzer::WriteMessageToFile", exception.Message);
            }
        }

        /// <summary>
        /// Moves the csv into a folder named after it, under the fixed entry name Analyser.log,
        /// zips that folder and deletes it. Failures are reported, not thrown.
        /// </summary>
        private static void CompressToZipFile(string zipToCreate, string fileName)
        {
            try
            {
                // Helyezzük a fájlt egy külön mappába

                string localDirName = LogAnalyserDirectory + Path.GetFileNameWithoutExtension(fileName);

                Directory.CreateDirectory(localDirName);

                // Mindne fájl esetén Analyser névvel küldjük ki a zippbe, mivel egyébként a fájlnév minden 
                //akkor lesz unique ha fixen hívjuk de akkor is muszit odatenni mert a zip
                File.Move(fileName, localDirName + "\\" + "Analyser.log");

                // Fájl tömörítése
                ZipCompressionHelper zipCompressionHelper = new ZipCompressionHelper();
                zipCompressionHelper.CreateZip(zipToCreate, localDirName, true, "", "*", false);

                // Fájl törlése
                Directory.Delete(localDirName, true);
            }
            catch (Exception exception)
            {
                // Wrong place .lets hope that non crucial error 
                ErrorManager.Report("UserInteractionAnalyzer::CompressToZipFile", exception.Message);
            }
        }

        /// <summary>
        /// Visszaadja a mappa csv fájljait, hiba esetén nullt
        /// </summary>
        /// <returns></returns>
        public static FileInfo[] GetFileInfos()
        {
            // Zip archives are not included. An existing folder without logs gives an empty array,
            // not null.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(LogAnalyserDirectory);
                // Több fájlt is vissza tudunk adni 
                return dir.GetFiles("*.csv");
            }
            catch
            {
            }

            return null;
        }

        public static List<AnaliticItem> ReadMessages(string fileName)
        {
            // Rows read before a failure are returned. Any exception, such as a line that fails to
            // decrypt, stops reading the rest of the file.
            List<AnaliticItem> retVal = new List<AnaliticItem>();

            try
            {
                using (TextFieldParser parser = new TextFieldParser(fileName))
                {
                    while (!parser.EndOfData)
                    {
                        // Minden soron végig mennk
                        // Ki fogjuk kódolni
                        string decodedLine = AesStringCipher.Decrypt(parser.ReadLine(), "d");

                        // MIvel titkosítva van, ezért a Delimiter-rel összefűzött mezőket szét kell bontani
                        string[] fieldsNames = decodedLine.Split(Delimiter);

                        // Legalább annyi mezőnek lennie kell mint amennyit adtunk
                        if (fieldsNames != null && fieldsNames.Count() >= 5)
                        {
                            AnaliticItem analiticItem = new AnaliticItem();

                            long creationFileTime = 0;

                            // An unparsable tick count stays 0, giving DateTime.MinValue.
                            long.TryParse(fieldsNames[0], out creationFileTime);

                            analiticItem.DateTime = new DateTime(creationFileTime);

                            // An unparsable event type falls back to Default; a number outside the
                            // enum is kept as cast.
                            ViSofInteractionEventTypes eventType = ViSofInteractionEventTypes.Unknown;
                            int iTmp = 0;
                            if (int.TryParse(fieldsNames[1], out iTmp))
                            {
                                eventType = (ViSofInteractionEventTypes)iTmp;
                            }

                            analiticItem.EventType = eventType;

                            analiticItem.FunctionalityID = fieldsNames[2];
                            analiticItem.Description = fieldsNames[3];

                            analiticItem.DatabaseObjectGlobalIDKey = fieldsNames[4];
                            analiticItem.ErrorItemKey = fieldsNames[5];

                            retVal.Add(analiticItem);
                        }
                    }
                }
            }
            catch
            {
            }


            return retVal;
        }
    }
}

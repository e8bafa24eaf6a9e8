/*
 * Saves apertures to a library directory and loads and deletes them again. Each saved aperture is
 * a binary-serialized ApertureWrapper with a ".aperture" extension, plus a PNG preview with the
 * same base name. Saving uses a fixed order: first detach the aperture's runtime state (current
 * half, geometry, owner), then write the files, then restore that state. The singleton keeps the
 * detached values in its temporary fields between those steps, so Prepare and Restore must run in
 * pairs on the same instance. Loading deserializes with a custom binder and then calls FixAperture
 * to rebuild what was left out.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Util
{
    public sealed class ApertureSerializer
    {
        #region Data members

        /// <summary>
        ///   The only one instance of ApertureSerializer
        /// </summary>
        private static ApertureSerializer m_instance;

        #region Temporary objects, which is necessary for serialization

        /// <summary>
        /// These fields hold the aperture's state between PrepareApertureForSerialization and
        /// RestoreApertureAfterSerialization. They are instance state on the shared singleton, so a
        /// Restore always writes back whatever the most recent Prepare stored.
        /// </summary>
        private HalfAperture m_tempBackHalf;
        private HalfAperture m_tempFrontHalf;
        private HalfAperture m_tempCurrentHalf;
        private Object3D m_tempObject3D;
        private IAperturable m_tempOwner;
        private double m_tempDistance;

        #endregion

        #endregion

        #region Constructors/Destructors

        /// <summary>
        ///   Prevents creation of ApertureSerializer class instances
        /// </summary>
        private ApertureSerializer()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Singleton instance of ApertureSerializer class
        /// </summary>
        public static ApertureSerializer Instance
        {
            // The instance is created lazily on first access and then reused.
            get { return m_instance ?? (m_instance = new ApertureSerializer()); }
        }

        #endregion

        #region Public methods

        /// <summary>
        ///   Serializes the <see cref="Aperture" /> asissiated with <see cref="ApertureWrapper" /> to the application library.
        /// </summary>
        public void SaveCustomAperture(ApertureWrapper apWrapper, Image previewImage, string apertureBasePath, string name, string description)
        {
            // A wrapper without an aperture is rejected just like a null wrapper, because Prepare
            // and Restore both need the aperture.
            if (apWrapper == null || apWrapper.Aperture == null)
                throw new ArgumentNullException("apWrapper");
            string fileName = GetCustomApertureFileName(apertureBasePath);
            string apertureFileName = fileName + ".aperture";
            string imageFileName = fileName + ".png";
            // FullPath is set before serialization, so the saved wrapper records its own
            // ".aperture" path.
            apWrapper.FullPath = apertureFileName;
            // Prepare runs outside the try, and Restore runs in finally. The aperture gets its
            // owner, geometry and current half back even if writing the aperture file or the
            // preview throws.
            PrepareApertureForSerialization(apWrapper.Aperture);
            try
            {
                SaveCustomAperture(apertureFileName, apWrapper);
                SaveCustomAperturePreview(previewImage, imageFileName);
            }
            finally
            {
                RestoreApertureAfterSerialization(apWrapper.Aperture);
            }
        }

        /// <summary>
        ///   Calculates the name of a custom aperture, which should be serialized over application library.
        ///   Searches the files in the directory, comparing their name with the basic name. After that it
        ///   creates a name for the new aperture.
        /// </summary>
        /// <param name="basePath">
        ///   The path, in where the aperture will be serialized after calculation of the name.
        /// </param>
        /// <returns>
        ///   Returns a file name for the new aperture, which can be serialized with this name.
        /// </returns>
        private static string GetCustomApertureFileName(string basePath)
        {
            //comparing file name with the DEFAULT LIBRARY APERTURE NAME
            string fileName = basePath + "\\";
            // The new number is one above the highest number found in names like
            // "ApertureN.aperture". A name counts only if it contains "APERTURE" in any case, has
            // exactly one dot, and has an integer after its first eight characters. For example,
            // files Aperture3 and Aperture12 give basePath\Aperture13, and an empty directory
            // gives basePath\Aperture1.
            int maxNumberValue = 0;
            DirectoryInfo directory = new DirectoryInfo(fileName);
            foreach (FileInfo file in directory.GetFiles("*.aperture"))
            {
                if (!file.Name.ToUpperInvariant().Contains("APERTURE"))
                    continue;
                int apertureNumber;
                string[] delim = file.Name.Split('.');
                // Names with extra dots, such as "Aperture1.old.aperture", and base names shorter
                // than eight characters are skipped.
                if (delim.Length != 2 || delim[0].Length < 8)
                    continue;
                if (!int.TryParse(delim[0].Substring(8), out apertureNumber))
                    continue;
                if (apertureNumber > maxNumberValue)
                    maxNumberValue = apertureNumber;
            }
            maxNumberValue++;
            return fileName + "Aperture" + maxNumberValue;
        }

        private static void SaveCustomAperture(string fileNameAperture, ApertureWrapper apWrapper)
        {
            FileStream stream = File.OpenWrite(fileNameAperture);
            BinaryFormatter formatter = new BinaryFormatter();
            // The File streaming state is passed on to ISerializable implementations such as
            // ApertureWrapper.GetObjectData.
            formatter.Context = new StreamingContext(StreamingContextStates.File);
            formatter.Serialize(stream, apWrapper);
            stream.Flush();
            stream.Close();
        }

        private static void SaveCustomAperturePreview(Image image, string fileName)
        {
            // By this point the aperture file has already been written. If this call throws, that
            // file stays on disk and the exception still goes to the caller after Restore runs.
            image.Save(fileName, ImageFormat.Png);
        }

        /// <summary>
        /// 	Loads a custom aperture from the aperture library
        /// </summary>
        /// <param name="fileName">
        /// 	The full path name for the file with serialized aperture
        /// </param>
        public ApertureWrapper LoadAperture(string fileName)
        {
            // A missing or empty name throws, and so does a path that does not exist. Any failure
            // inside the try is written to the console and returns null. That includes a file that
            // does not hold an ApertureWrapper: the "as" cast gives null, and setting FullPath on
            // it then throws.
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File with the specified name was not found", "fileName");
            try
            {
                FileStream stream = File.OpenRead(fileName);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Context = new StreamingContext(StreamingContextStates.File);
                formatter.Binder = new DocumentSerializationBinder();
                ApertureWrapper result = formatter.Deserialize(stream) as ApertureWrapper;
                // FullPath is overwritten with the actual load location, so a file that was moved
                // or renamed reports where it was read from.
                result.FullPath = fileName;
                FixAperture(result);
                stream.Flush();
                stream.Close();
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Rebuilds state after deserialization through the aperture's own reset. Door apertures
        /// also refresh their elements. A wrapper without an aperture throws here.
        /// </summary>
        public void FixAperture(ApertureWrapper wrapper)
        {
            wrapper.Aperture.ResetAfterDeserialization();
            if (wrapper.Aperture is DoorAperture)
                (wrapper.Aperture as DoorAperture).UpdateElements();
        }

        /// <summary>
        ///   Fully deletes the aperture from the application library. <b>BE CAREFUL!</b>
        /// </summary>
        /// <param name="fileName">The full path of the aperture file to delete</param>
        public bool DeleteAperture(string fileName)
        {
            // Deletes the aperture file and its PNG preview with the same base name. File.Delete
            // does not throw for a missing preview, so an aperture saved without a PNG still
            // returns true. Any IO failure returns false, even if the aperture file was already
            // removed.
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File with the specified name was not found", "fileName");
            try
            {
                System.IO.File.Delete(fileName);
                System.IO.File.Delete(Path.ChangeExtension(fileName, "png"));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Stores the six values, keeps the back and front halves but clears the current half,
        /// drops the geometry, detaches the owner and switches on separate serialization. Distance
        /// is only saved here, and it is written back in Restore.
        /// </summary>
        private void PrepareApertureForSerialization(Aperture aperture)
        {
            m_tempBackHalf = aperture.BackHalf;
            m_tempFrontHalf = aperture.FrontHalf;
            m_tempCurrentHalf = aperture.CurrentHalf;
            m_tempObject3D = aperture.Object3D;
            m_tempOwner = aperture.Owner;
            m_tempDistance = aperture.Distance;
            aperture.SetHalfs(m_tempBackHalf, m_tempFrontHalf, null);
            aperture.InvalidateGeometry();
            aperture.Owner = null;
            aperture.SeparateSerialization = true;
        }

        /// <summary>
        /// Reverses Prepare using the stored fields. Called without a prior Prepare, it would set
        /// the initial nulls and zero.
        /// </summary>
        private void RestoreApertureAfterSerialization(Aperture aperture)
        {
            aperture.SetHalfs(m_tempBackHalf, m_tempFrontHalf, m_tempCurrentHalf);
            aperture.SetGeometry(m_tempObject3D);
            aperture.Owner = m_tempOwner;
            aperture.Distance = m_tempDistance;
            aperture.SeparateSerialization = false;
        }

        #endregion
    }
}

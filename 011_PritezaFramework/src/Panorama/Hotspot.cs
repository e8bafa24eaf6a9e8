using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Informationní pole - textura a umístění v panoramatu.
    /// </summary>
    public sealed class Hotspot : IXmlSerializable
    {
        /// <summary>
        /// Informationní pole - textura a umístění v panoramatu.
        /// </summary>
        /// <param name="type">Typ informačního pole.</param>
        /// <param name="objectType">Identifikátor objektu, která se nachází na informačním panelu.</param>
        /// <param name="hotspotFace">Stěna které se nachazí informační pole.</param>
        /// <param name="cubeSize">Velikost mapovací krychle. Ji je definována textura každé stěny.</param>
        /// <param name="vertices">Vrcholy plochy informačního jmnou vrcholy.</param>
        /// <param name="indices">Indexy slouží k správnému sestavení ploch z definovaných vrcholů</param>
        public Hotspot(HotspotType type, HotspotObjectType objectType, HotspotFace hotspotFace, double cubeSize, Int16[] vertices, UInt16[] indices)
        {
            // CubeSize is the face texture width in pixels; the vertex coordinates are relative to
            // it.
            CubeSize = cubeSize;
            this.Type = type;
            this.ObjectType = objectType;
            this.Face = hotspotFace;
            this.Indices = indices;
            this.Vertices = vertices;
        }

        /// <summary>
        /// Velikost mapovací krychle. Ji je definována textura každé stěny.
        /// </summary>
        public double CubeSize { get; private set; }

        /// <summary>
        /// Typ informačního pole.
        /// </summary>
        public HotspotType Type { get; private set; }

        /// <summary>
        /// Identifikátor objektu, která se nachází na informačním panelu.
        /// </summary>
        public HotspotObjectType ObjectType { get; private set; }

        /// <summary>
        /// Stěna které se nachazí informační pole.
        /// </summary>
        public HotspotFace Face { get; private set; }

        /// <summary>
        /// Indexy vrcholy slouží k sestavení ploch informaračního pole - 3
        /// Vrcholy plochy informačního jmnou vrcholy - x,,y,,z, každá vrcholu musí mít svoji s
        /// indexu pokud jsou složeny do ploch - je vhodné použít triangulaci  
        /// - je potřeba zadávat po třech vrcholech
        /// </summary>
        public Int16[] Vertices { get; private set; }

        /// <summary>
        /// Indexy slouží k správnému sestavení ploch z definovaných vrcholů
        /// - je potřeba zadávat po třech vrcholech
        /// </summary>
        public UInt16[] Indices { get; private set; }

        #region Pomocné tagy serializace

        // Název XML tagu typu informace
        private const string HotspotTypeTag = "HotspotType";
        // Název XML tagu typu objektu
        private const string HotspotObjectTypeTag = "HotspotObjectType";
        // Název XML tagu typu stěny
        private const string HotspotFaceTag = "HotspotFace";
        // Název XML tagu velikost kostky
        private const string CubeSizeTag = "CubeSize";
        // Název XML tagu umístění, base 64 string
        private const string VerticesIndicesTag = "Location";


        #endregion

        /// <summary>
        /// XML serializace objektu
        /// </summary>
        /// <remarks>
        /// Formát vrcholy: Počet vrcholu (Int32), vrhol x-y-z (Int16), n x (Int16), indexy: Počet indexu (Int32) indexy (UInt16), m x (UInt16)
        /// </remarks>
        /// <param name="info">XmlSerializationInfo</param>
        public void ToXml(XmlSerializationInfo info)
        {
            // Both counts are written as triple counts, so array lengths must be multiples of
            // three, or the remainder is lost on read back.
            byte[] countIndices = BitConverter.GetBytes(this.Indices.Length / 3);
            byte[] countVertices = BitConverter.GetBytes(this.Vertices.Length / 3);
            // Layout: Int32 vertex triple count, Int16 values, Int32 index triple count, UInt16
            // values, all in machine byte order from BitConverter.
            MemoryStream ms = new MemoryStream();
            // Vrcholy
            ms.Write(countVertices, 0, countVertices.Length);
            for (int i = 0; i < Vertices.Length; i++)
            {
                byte[] b = BitConverter.GetBytes(Vertices[i]);
                ms.Write(b, 0, b.Length);
            }
            // Indexy
            ms.Write(countIndices, 0, countIndices.Length);
            for (int i = 0; i < Indices.Length; i++)
            {
                byte[] b = BitConverter.GetBytes(Indices[i]);
                ms.Write(b, 0, b.Length);
            }
            // Sloučení streamu a převod na stringu
            byte[] bytes = ms.ToArray();
            ms.Dispose();
            string verticiesIndicesString = Convert.ToBase64String(bytes);

            // Enums are stored by name, and FromXml parses them ignoring case, so renaming an enum
            // member breaks older files.
            info.AddStringAttribute(HotspotTypeTag, this.Type.ToString());
            info.AddStringAttribute(HotspotObjectTypeTag, this.ObjectType.ToString());
            info.AddStringAttribute(HotspotFaceTag, this.Face.ToString());
            // CubeSize is narrowed to float, so a large or fractional size may not round trip
            // exactly.
            info.AddFloatElement(CubeSizeTag, (float)this.CubeSize);
            info.AddStringElement(VerticesIndicesTag, verticiesIndicesString);
        }

        /// <summary>
        /// XML deserializace objektu
        /// </summary>
        /// <param name="info">XmlDeserializationInfo</param>
        /// <returns>Nová instance objektu</returns>
        public static Hotspot FromXml(XmlDeserializationInfo info)
        {
            // Typ
            string typeString = info.GetStringAttribute(HotspotTypeTag, "");
            // A missing attribute yields an empty string, and Enum.Parse then throws.
            var type = (HotspotType)Enum.Parse(typeof(HotspotType), typeString, true);

            // Typ objektu
            string objectTypeString = info.GetStringAttribute(HotspotObjectTypeTag, "");
            var objectType = (HotspotObjectType)Enum.Parse(typeof(HotspotObjectType), objectTypeString, true);

            // Stěna
            string faceString = info.GetStringAttribute(HotspotFaceTag, "");
            var face = (HotspotFace)Enum.Parse(typeof(HotspotFace), faceString, true);

            // Velikost kostky
            float cubeSize = info.GetFloatElement(CubeSizeTag, 0);

            // Umístění
            string verticesIndices = info.GetStringElement(VerticesIndicesTag, "");
            // An empty Location element gives an empty stream, and the four count bytes then stay
            // zero, giving a hotspot with no vertices or indices.
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(verticesIndices));
            BinaryReader br = new BinaryReader(ms);

            byte[] bytesTmp = new byte[4];
            br.Read(bytesTmp, 0, 4);

            int storedCountVertices = BitConverter.ToInt32(bytesTmp, 0);
            // Each triple takes 3 × 2 bytes; the long cast stops the size check from overflowing
            // for huge counts.
            if (storedCountVertices < 0 || (long)storedCountVertices * 3 * 2 > ms.Length - ms.Position)
            {
                throw new InvalidDataException("Invalid vertex count");
            }
            // The stored count is in triples, so it is multiplied back to single values.
            int countVertices = storedCountVertices * 3;
            var vertices = new List<Int16>(countVertices);
            for (int i = 0; i < countVertices; i++)
            {
                byte[] temBytes = new byte[2];
                br.Read(temBytes, 0, 2);
                Int16 v = BitConverter.ToInt16(temBytes, 0);
                vertices.Add(v);
            }

            bytesTmp = new byte[4];
            br.Read(bytesTmp, 0, 4);
            int storedCountIndices = BitConverter.ToInt32(bytesTmp, 0);
            // Same bound as for vertices, checked against the bytes left after the vertex block.
            if (storedCountIndices < 0 || (long)storedCountIndices * 3 * 2 > ms.Length - ms.Position)
            {
                throw new InvalidDataException("Invalid index count");
            }
            int countIndices = storedCountIndices * 3;
            var indices = new List<UInt16>(countIndices);
            for (int i = 0; i < countIndices; i++)
            {
                byte[] temBytes = new byte[2];
                br.Read(temBytes, 0, 2);
                UInt16 v = BitConverter.ToUInt16(temBytes, 0);
                indices.Add(v);
            }

            // The bytes after the index block are ignored.
            return new Hotspot(type, objectType, face, cubeSize, vertices.ToArray(), indices.ToArray());
        }

    }
}

using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Geom3D
{
    /// <summary>
    /// Box mapping first rotates the mesh, then splits vertices by face, computes UVs, and finally
    /// rotates the mesh back. The UVs stay attached to vertex indexes, so they survive the back
    /// rotation.
    /// </summary>
    public static class TextureCoordinateBuilder
    {
        #region texture mapping algorithm methods

        /// <summary>
        /// Отделяет индивидуальные координаты в соответствии с логическим разделением плоскостей на объекте.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        private static void SeparateLogicallyTrianglesForBoxMapping(IndexedFaceSet geometry)
        {
            // Working copies are edited while the loop keeps reading the original Indexes, Coords
            // and Normals. Cloned vertices are appended after all original ones, so the original
            // indexes stay valid.
            var indexedCollection = new Int32Collection();
            indexedCollection.AddRange(geometry.Indexes);
            var coord = new Point3DFCollection();
            coord.AddRange(geometry.Coords);
            var normalCollection = new Vector3DFCollection();
            normalCollection.AddRange(geometry.Normals);

            // This maps an original vertex index to the plane number (1..6) of the first triangle
            // that used it.
            var processedIndexes = new Dictionary<int, int>();

            // The indexes are read as triangles. Any trailing one or two indexes that do not form
            // a triangle are ignored.
            for (int i = 0; i + 3 <= geometry.Indexes.Count; i = i + 3)
            {
                int index1 = geometry.Indexes[i];
                int index2 = geometry.Indexes[i + 1];
                int index3 = geometry.Indexes[i + 2];

                var coord1 = geometry.Coords[index1];
                var coord2 = geometry.Coords[index2];
                var coord3 = geometry.Coords[index3];

                var vect1 = geometry.Normals[index1];
                var vect2 = geometry.Normals[index2];
                var vect3 = geometry.Normals[index3];

                //находим грань, к которой относится эта точка
                Vector3D vector = CalculateNormalOfTriangle(coord1, coord2, coord3);

                // These are the six signed projections of the normal onto the box axes. The
                // smallest one chooses the face, and when values tie, the earlier branch in the
                // chain below wins. For example, a normal of (0,0,-1) gives noz = -1, the smallest
                // value, so plane 5 is chosen.
                double ox = Vector3D.OrtX*vector;
                double nox = -Vector3D.OrtX*vector;
                double oz = -Vector3D.OrtZ*vector;
                double noz = Vector3D.OrtZ*vector;
                double oy = -Vector3D.OrtY*vector;
                double noy = Vector3D.OrtY*vector;

                var tmp = new List<double> {ox, nox, noy, oy, noz, oz};
                tmp.Sort();
                // tmp[0] is exactly one of the six values, so exact Equals comparison finds the
                // branch it came from. Plane numbers 1..6 must match the branch order used in
                // CalculateBoxMapping.
                if (noy.Equals(tmp[0]))
                {
                    //значит к плоскости XOZ и проецируем на XOZ
                    ReorganizeCoordinatesAndIndexes(i, processedIndexes, coord, indexedCollection, normalCollection,
                        index1, index2, index3, coord1, coord2, coord3, vect1, vect2, vect3, 1);
                }
                else if (oy.Equals(tmp[0]))
                {
                    //значит к плоскости XOZ и проецируем на XOZ
                    ReorganizeCoordinatesAndIndexes(i, processedIndexes, coord, indexedCollection, normalCollection,
                        index1, index2, index3, coord1, coord2, coord3, vect1, vect2, vect3, 2);
                }
                else if (ox.Equals(tmp[0]))
                {
                    //значит к плоскости YOZ и проецируем на YOZ
                    ReorganizeCoordinatesAndIndexes(i, processedIndexes, coord, indexedCollection, normalCollection,
                        index1, index2, index3, coord1, coord2, coord3, vect1, vect2, vect3, 3);
                }
                else if (nox.Equals(tmp[0]))
                {
                    //значит к плоскости YOZ и проецируем на YOZ
                    ReorganizeCoordinatesAndIndexes(i, processedIndexes, coord, indexedCollection, normalCollection,
                        index1, index2, index3, coord1, coord2, coord3, vect1, vect2, vect3, 4);
                }
                else if (noz.Equals(tmp[0]))
                {
                    //значит к плоскости XOY и проецируем на XOY
                    ReorganizeCoordinatesAndIndexes(i, processedIndexes, coord, indexedCollection, normalCollection,
                        index1, index2, index3, coord1, coord2, coord3, vect1, vect2, vect3, 5);
                }
                else if (oz.Equals(tmp[0]))
                {
                    //значит к плоскости XOY и проецируем на XOY
                    ReorganizeCoordinatesAndIndexes(i, processedIndexes, coord, indexedCollection, normalCollection,
                        index1, index2, index3, coord1, coord2, coord3, vect1, vect2, vect3, 6);
                }
            }

            // The geometry is replaced only after every triangle has been visited, so triangles
            // later in the loop still see the original data.
            geometry.SetIndexes(indexedCollection);
            geometry.SetCoords(coord);
            geometry.SetNormals(normalCollection);
        }

        /// <summary>
        /// Выполняет обратный поворот вершин геометрического объекта geometry.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        /// <param name="rotationAngleX">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OX.</param>
        /// <param name="rotationAngleY">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OY.</param>
        /// <param name="rotationAngleZ">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OZ.</param>
        private static void RotateCoordinatesInBackwardsOrder(IndexedFaceSet geometry, double rotationAngleX,
            double rotationAngleY, double rotationAngleZ)
        {
            // Every vertex is transformed by each axis in turn, and the intermediate results are
            // kept in the array.
            var updatedCoordinates = new Point3DF[geometry.Coords.Count];
            Matrix4D rotateMatrix = Matrix4D.BuildRotationZ(rotationAngleZ);
            for (int i = 0; i < geometry.Coords.Count; i++)
            {
                updatedCoordinates[i] = rotateMatrix.Transform(geometry.Coords[i]);
            }

            rotateMatrix = Matrix4D.BuildRotationY(rotationAngleY);
            for (int i = 0; i < geometry.Coords.Count; i++)
            {
                updatedCoordinates[i] = rotateMatrix.Transform(updatedCoordinates[i]);
            }

            rotateMatrix = Matrix4D.BuildRotationX(rotationAngleX);
            for (int i = 0; i < geometry.Coords.Count; i++)
            {
                updatedCoordinates[i] = rotateMatrix.Transform(updatedCoordinates[i]);
            }

            var updatedCollection = new Point3DFCollection();
            updatedCollection.AddRange(updatedCoordinates);

            geometry.SetCoords(updatedCollection);
        }

        /// <summary>
        /// Поворачивает вершины на заданные углы поворота вокруг осей координат.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        /// <param name="rotationAngleX">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OX.</param>
        /// <param name="rotationAngleY">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OY.</param>
        /// <param name="rotationAngleZ">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OZ.</param>
        private static void RotateCoordinates(IndexedFaceSet geometry, double rotationAngleX, double rotationAngleY,
            double rotationAngleZ)
        {
            var updatedCoordinates = new Point3DF[geometry.Coords.Count];
            Matrix4D rotateMatrix = Matrix4D.BuildRotationX(rotationAngleX);
            for (int i = 0; i < geometry.Coords.Count; i++)
            {
                updatedCoordinates[i] = rotateMatrix.Transform(geometry.Coords[i]);
            }

            rotateMatrix = Matrix4D.BuildRotationY(rotationAngleY);
            for (int i = 0; i < geometry.Coords.Count; i++)
            {
                updatedCoordinates[i] = rotateMatrix.Transform(updatedCoordinates[i]);
            }

            rotateMatrix = Matrix4D.BuildRotationZ(rotationAngleZ);
            for (int i = 0; i < geometry.Coords.Count; i++)
            {
                updatedCoordinates[i] = rotateMatrix.Transform(updatedCoordinates[i]);
            }

            var updatedCollection = new Point3DFCollection();
            updatedCollection.AddRange(updatedCoordinates);

            geometry.SetCoords(updatedCollection);
        }

        /// <summary>
        /// Переупорядочивает координаты и индексы таким образом, чтобы каждая новая координата по соответствующему индексу обрабатывалась на одной и той же плоскости,
        /// иначе если координата по данному индексу раньше была обработана, и лежала на другой проекции, произойдет клонирование координаты.
        /// </summary>
        /// <param name="currentCursorPosition">Текущая позиция курсора, в зависимости от которой будет измняться коллекция индексов.</param>
        /// <param name="processedIndexes">Коллекция ранее обработанных индексов и плоскостей, на которые они проецировались.</param>
        /// <param name="updatedCoordinates">Новая коллекция обработанных координат для данной геометрии.</param>
        /// <param name="updatedIndexes">Новая коллекция обработанных индексов для данной геометрии.</param>
        /// <param name="updatedNormals">Новая коллекция обработанных нормалей.</param>
        /// <param name="index1">Первый индекс координаты, которую мы будем анализировать на предмет того, была ли она ранее обработана.</param>
        /// <param name="index2">Второй индекс координаты, которую мы будем анализировать на предмет того, была ли она ранее обработана.</param>
        /// <param name="index3">Третий индекс координаты, которую мы будем анализировать на предмет того, была ли она ранее обработана.</param>
        /// <param name="coord1">Координата, находящаяся на первой позиции полигона.</param>
        /// <param name="coord2">Координата, находящаяся на второй позиции полигона.</param>
        /// <param name="coord3">Координата, находящаяся на третьей позиции полигона.</param>
        /// <param name="normal1">Нормаль, находящаяся на первой позиции полигона.</param>
        /// <param name="normal2">Нормаль, находящаяся на второй позиции полигона.</param>
        /// <param name="normal3">Нормаль, находящаяся на третьей позиции полигона.</param>
        /// <param name="projectionPlaneNumber">Номер плоскости, на которую проецируются координаты.</param>
        private static void ReorganizeCoordinatesAndIndexes(int currentCursorPosition,
            Dictionary<int, int> processedIndexes, Point3DFCollection updatedCoordinates,
            Int32Collection updatedIndexes, Vector3DFCollection updatedNormals, int index1, int index2,
            int index3, Point3DF coord1, Point3DF coord2, Point3DF coord3, Vector3DF normal1,
            Vector3DF normal2, Vector3DF normal3, int projectionPlaneNumber)
        {
            // The three corners go to cursor, cursor+1 and cursor+2, which are the index slots of
            // the current triangle.
            ReorganizeCoordinateAndIndex(currentCursorPosition, processedIndexes, updatedCoordinates, updatedIndexes, updatedNormals,
                index1, coord1, normal1, projectionPlaneNumber);
            ReorganizeCoordinateAndIndex(currentCursorPosition + 1, processedIndexes, updatedCoordinates, updatedIndexes, updatedNormals,
                index2, coord2, normal2, projectionPlaneNumber);
            ReorganizeCoordinateAndIndex(currentCursorPosition + 2, processedIndexes, updatedCoordinates, updatedIndexes, updatedNormals,
                index3, coord3, normal3, projectionPlaneNumber);
        }


        /// <summary>
        /// Переупорядочивает координату и её индекс таким образом, чтобы она обрабатывалась на одной и той же плоскости, а если координата по данному индексу раньше была обработана,
        /// и лежала на другой проекции, то выполняет переклонирование координаты и переопределяет индекс.
        /// </summary>
        /// <param name="currentCursorPosition">Текущая позиция курсора, в зависимости от которой будет измняться коллекция индексов.</param>
        /// <param name="processedIndexes">Коллекция ранее обработанных индексов и плоскостей, на которые они проецировались.</param>
        /// <param name="updatedCoordinates">Новая коллекция обработанных координат для данной геометрии.</param>
        /// <param name="updatedIndexes">Новая коллекция обработанных индексов для данной геометрии.</param>
        /// <param name="updatedNormals">Новая коллекция обработанных нормалей.</param>
        /// <param name="index">Индекс координаты, которую мы будем анализировать на предмет того, была ли она ранее обработана.</param>
        /// <param name="coordinate">Координата, на которую будет выполняться проверка на переклонирование.</param>
        /// <param name="normal">Нормаль, которая соответствует координате.</param>
        /// <param name="projectionPlane">Номер плоскости, на которую проецируется данная координата.</param>
        private static void ReorganizeCoordinateAndIndex(int currentCursorPosition,
            Dictionary<int, int> processedIndexes, Point3DFCollection updatedCoordinates,
            Int32Collection updatedIndexes, Vector3DFCollection updatedNormals, int index, Point3DF coordinate, Vector3DF normal, int projectionPlane)
        {
            //если уже содержит и мы проецировали не на ту плоскость - добавляем координату в коллекцию координат. И высавляем индекс в коллекции индексов
            if (processedIndexes.Keys.Contains(index))
            {
                // A vertex shared by faces on different planes needs separate UVs, because
                // CalculateBoxMapping stores one UV per vertex index. Without the copy, the last
                // triangle to be processed would overwrite the UV.
                if (processedIndexes[index] != projectionPlane)
                {
                    updatedCoordinates.Add(coordinate);
                    updatedNormals.Add(normal);
                    // Coordinates and normals are appended together, so the new index is valid in
                    // both collections.
                    updatedIndexes[currentCursorPosition] = updatedCoordinates.Count - 1;
                }
            }
                //если не содержит - добавляем в словарь координату и соответствующую плоскость, на которую была спроецированна эта координата
            else
                processedIndexes.Add(index, projectionPlane);
        }

        #endregion

        #region texture mapping methods

        /// <summary>
        /// Выполняет mapping с помощью Box(Cube) метода.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        /// <param name="cubeMapSize">Параметр mapping, размер кубика за один проход по куб мэпу (800x800x800), где 800 - это размер куба(ребра).</param>
        /// <param name="rotationAngleX">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OX.</param>
        /// <param name="rotationAngleY">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OY.</param>
        /// <param name="rotationAngleZ">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OZ.</param>
        public static void ApplyBoxMapping(IndexedFaceSet geometry, double cubeMapSize, double rotationAngleX,
            double rotationAngleY, double rotationAngleZ)
        {
            // The same size is used on all three axes, and there is no offset.
            ApplyBoxMapping(geometry, cubeMapSize, cubeMapSize, cubeMapSize, rotationAngleX, rotationAngleY,
                rotationAngleZ, default(double), default(double), default(double));
        }

        /// <summary>
        /// Выполняет mapping с помощью Box(Cube) метода.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        /// <param name="cubeMapSize">Параметр mapping, размер кубика за один проход по куб мэпу (800x800x800), где 800 - это размер куба(ребра).</param>
        public static void ApplyBoxMapping(IndexedFaceSet geometry, double cubeMapSize)
        {
            ApplyBoxMapping(geometry, cubeMapSize, cubeMapSize, cubeMapSize, default(double), default(double),
                default(double), default(double), default(double), default(double));
        }

        /// <summary>
        /// Выполняет mapping с помощью Box(Cube) метода.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        public static void ApplyBoxMapping(IndexedFaceSet geometry)
        {
            // With no parameters given, the box is 100 on each axis and there is no rotation or
            // offset.
            ApplyBoxMapping(geometry, 100, 100, 100, default(double), default(double),
                default(double), default(double), default(double), default(double));
        }

        /// <summary>
        /// Выполняет mapping с помощью Box(Cube) метода.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        public static void ApplyBoxMapping(IndexedFaceSet geometry, TextureMappingInfo mapParams)
        {
            ApplyBoxMapping(geometry, mapParams.Length,
                mapParams.Wight, mapParams.Height, mapParams.RotationX,
                mapParams.RotationY, mapParams.RotationZ, mapParams.TranslationX, mapParams.TranslationY,
                mapParams.TranslationZ);
        }
        
        /// <summary>
        /// Выполняет mapping с помощью Box(Cube) метода.
        /// </summary>
        /// <param name="materialObejct3D">Исходный объект с геометрией и параметрами mapping.</param>
        public static void ApplyBoxMapping(MaterialObejct3D materialObejct3D, TextureMappingInfo mapParams)
        {
            // If the geometry is not an IndexedFaceSet, the cast gives null, and null is what gets
            // passed on.
            ApplyBoxMapping(materialObejct3D.Geometry as IndexedFaceSet, mapParams);
        }

        /// <summary>
        /// Выполняет mapping с помощью Box(Cube) метода.
        /// </summary>
        /// <param name="geometry">Исходная геометрия, к которой применяется mapping.</param>
        /// <param name="mapLenght">Параметр mapping, размер кубика вдоль Y за один проход по куб мэпу (800x800x800), где 800 - это размер куба(ребра).</param>
        /// <param name="mapWidght">Параметр mapping, размер кубика вдоль X за один проход по куб мэпу (800x800x800), где 800 - это размер куба(ребра).</param>
        /// <param name="mapHeight">Параметр mapping, размер кубика вдоль Z за один проход по куб мэпу (800x800x800), где 800 - это размер куба(ребра).</param>
        /// <param name="rotationAngleX">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OX.</param>
        /// <param name="rotationAngleY">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OY.</param>
        /// <param name="rotationAngleZ">Угол, заданный в градусах, на который нужно повернуть точки вокруг оси OZ.</param>
        /// <param name="transformX">Сдвиг вдоль оси OX.</param>
        /// <param name="transformY">Сдвиг вдоль оси OY.</param>
        /// <param name="transformZ">Сдвиг вдоль оси OZ.</param>
        public static void ApplyBoxMapping(IndexedFaceSet geometry, double mapLenght, double mapWidght,
            double mapHeight, double rotationAngleX, double rotationAngleY, double rotationAngleZ, double transformX,
            double transformY, double transformZ)
        {
            //если нет точек, возвращаем этот же объект
            if (!IsInputBoxMappingParametersValid(geometry, mapLenght, mapWidght, mapHeight, rotationAngleX,
                rotationAngleY, rotationAngleZ, transformX, transformY, transformZ))
            {
                // With no coordinates, the geometry is left untouched. The box sizes are not
                // checked, so a zero size leads to infinite or NaN UVs through floating-point
                // division.
                return;
            }
            //если объект двусторонний - сделать его односторонним для построения текстурных координат.
            bool needToMakePrimitiveIsDoubleSided = false;
            // Mapping runs on the single-sided mesh. The double-sided form is restored only after
            // UVs and the back rotation are finished.
            if (geometry.IsDoubleSided)
            {
                geometry.UndoDoubleside();
                needToMakePrimitiveIsDoubleSided = true;
            }
            
            //выполняем поворот
            RotateCoordinates(geometry, rotationAngleX, rotationAngleY, rotationAngleZ);

            //отделяем в соответствии с расположением в геометрии. оси директа имеют разное направление (левосторонние) - это нужно обязательно учитывать.
            SeparateLogicallyTrianglesForBoxMapping(geometry);
            
            //непосредственно - вычисляем текстурные координаты (на основе box)
            CalculateBoxMapping(geometry, mapLenght, mapWidght, mapHeight, transformX, transformY, transformZ);
            
            //выполняем обратный поворот, чтобы получить изначальную геометрию назад.
            RotateCoordinatesInBackwardsOrder(geometry, -rotationAngleX, -rotationAngleY, -rotationAngleZ);

            if (needToMakePrimitiveIsDoubleSided)
            {
                geometry.MakeDoubleside();
            }
        }
        
        #region box mapping algorithm

        /// <summary>
        /// Only an empty coordinate list is rejected. CalculateMinimumAndMaximumCoordinates depends
        /// on this, because it reads coords[0].
        /// </summary>
        private static bool IsInputBoxMappingParametersValid(IndexedFaceSet geometry, double mapLenght,
            double mapWidght, double mapHeight, double rotationAngleX, double rotationAngleY, double rotationAngleZ,
            double transformX, double transformY, double transformZ)
        {
            // The remaining parameters are accepted as given.
            if (geometry.Coords.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cчитает текстурные координаты для введённой геометрии относительно куб мэпа. ВАЖНО: геометрия должна быть предварительно повернута на соответствующие углы.
        /// </summary>
        /// <param name="geometry">Геометрия, для которой нужно пересчитать текстурные координаты.</param>
        /// <param name="mapLenght">Длина ребра.</param>
        /// <param name="mapWidght">Ширина ребра.</param>
        /// <param name="mapHeight">Высота ребра.</param>
        /// <param name="transformX">Сдвиг вдоль оси OX.</param>
        /// <param name="transformY">Сдвиг вдоль оси OY.</param>
        /// <param name="transformZ">Сдвиг вдоль оси OZ.</param>
        private static void CalculateBoxMapping(IndexedFaceSet geometry, double mapLenght, double mapWidght,
            double mapHeight, double transformX, double transformY, double transformZ)
        {
            // There is one UV per vertex. A vertex that no triangle references keeps (0,0).
            var texCoords = new Point2DF[geometry.Coords.Count];
            Point3DF minimumCoordinates;
            Point3DF maximumCoordinates;
            // The offset moves the bounding box, not the vertices. Raising an offset by t lowers
            // the matching UV component by t divided by the size on faces that use (coord - min),
            // and raises it on faces that use (max - (coord - min)).
            var translateVector = new Vector3DF((float) transformX, (float) transformY, (float) transformZ);
            CalculateMinimumAndMaximumCoordinates(geometry.Coords, translateVector, out minimumCoordinates,
                out maximumCoordinates);

            for (int i = 0; i + 3 <= geometry.Indexes.Count; i = i + 3)
            {
                //вычисление текстурных координат
                float u1 = 0;
                float v1 = 0;
                float u2 = 0;
                float v2 = 0;
                float u3 = 0;
                float v3 = 0;

                int index1 = geometry.Indexes[i];
                int index2 = geometry.Indexes[i + 1];
                int index3 = geometry.Indexes[i + 2];

                Point3DF coord1 = geometry.Coords[index1];
                Point3DF coord2 = geometry.Coords[index2];
                Point3DF coord3 = geometry.Coords[index3];

                // The face is chosen the same way as in SeparateLogicallyTrianglesForBoxMapping,
                // so each vertex is projected on the plane it was split for.
                Vector3D vector = CalculateNormalOfTriangle(coord1, coord2, coord3);

                double ox = Vector3D.OrtX*vector;
                double nox = -Vector3D.OrtX*vector;
                double oz = -Vector3D.OrtZ*vector;
                double noz = Vector3D.OrtZ*vector;
                double oy = -Vector3D.OrtY*vector;
                double noy = Vector3D.OrtY*vector;

                var tmp = new List<double> {ox, nox, noy, oy, noz, oz};
                tmp.Sort();
                if (noy.Equals(tmp[0]))
                {
                    //значит к плоскости XOZ и проецируем на XOZ
                    CalculateTextureCoordinatesForTriangle(Vector3D.OrtY, maximumCoordinates,
                        minimumCoordinates, coord1, coord2, coord3, out u1, out v1, out u2, out v2, out u3, out v3,
                        mapLenght, mapWidght, mapHeight);
                }
                else if (oy.Equals(tmp[0]))
                {
                    //значит к плоскости XOZ и проецируем на XOZ
                    CalculateTextureCoordinatesForTriangle(-Vector3D.OrtY, maximumCoordinates,
                        minimumCoordinates, coord1, coord2, coord3, out u1, out v1, out u2, out v2, out u3, out v3,
                        mapLenght, mapWidght, mapHeight);
                }
                else if (ox.Equals(tmp[0]))
                {
                    //значит к плоскости YOZ и проецируем на YOZ
                    CalculateTextureCoordinatesForTriangle(Vector3D.OrtX, maximumCoordinates,
                        minimumCoordinates, coord1, coord2, coord3, out u1, out v1, out u2, out v2, out u3, out v3,
                        mapLenght, mapWidght, mapHeight);
                }
                else if (nox.Equals(tmp[0]))
                {
                    //значит к плоскости YOZ и проецируем на YOZ
                    CalculateTextureCoordinatesForTriangle(-Vector3D.OrtX, maximumCoordinates,
                        minimumCoordinates, coord1, coord2, coord3, out u1, out v1, out u2, out v2, out u3, out v3,
                        mapLenght, mapWidght, mapHeight);
                }
                else if (noz.Equals(tmp[0]))
                {
                    //значит к плоскости XOY и проецируем на XOY
                    CalculateTextureCoordinatesForTriangle(Vector3D.OrtZ, maximumCoordinates,
                        minimumCoordinates, coord1, coord2, coord3, out u1, out v1, out u2, out v2, out u3, out v3,
                        mapLenght, mapWidght, mapHeight);
                }
                else if (oz.Equals(tmp[0]))
                {
                    //значит к плоскости XOY и проецируем на XOY
                    CalculateTextureCoordinatesForTriangle(-Vector3D.OrtZ, maximumCoordinates,
                        minimumCoordinates, coord1, coord2, coord3, out u1, out v1, out u2, out v2, out u3, out v3,
                        mapLenght, mapWidght, mapHeight);
                }

                // Each corner writes to its own index. After the split, a shared index always
                // belongs to triangles on one plane, so repeated writes agree.
                texCoords[index1] = new Point2DF(u1, v1);
                texCoords[index2] = new Point2DF(u2, v2);
                texCoords[index3] = new Point2DF(u3, v3);
            }

            var texCoordinatesCollection = new Point2DFCollection();
            texCoordinatesCollection.AddRange(texCoords);
    
            geometry.SetTexCoords(texCoordinatesCollection);
        }

        /// <summary>
        /// Вычисляет текстурную координату для треугольника, который предварительно был повернут в нужную сторону.
        /// </summary>
        /// <param name="mappingPlaneVector">Вектор плоскости проецирования координат геометрии.</param>
        /// <param name="maxCoordinate">Правый верхний угол объекта в 3D пространстве (максимальное значение X, максимальное значение Y, максимальное значение Z).</param>
        /// <param name="minCoordinate">Левый нижний угол объекта в 3D пространстве (минимальное значение X, минимальное значение Y, минимальное значение Z).</param>
        /// <param name="coord1">Первая координата полигона.</param>
        /// <param name="coord2">Вторая координата полигона.</param>
        /// <param name="coord3">Третья координата полигона.</param>
        /// <param name="u1">Вычисленная Х координата для первой координаты полигона.</param>
        /// <param name="v1">Вычисленная Y координата для первой координаты полигона.</param>
        /// <param name="u2">Вычисленная Х координата для второй координаты полигона.</param>
        /// <param name="v2">Вычисленная Y координата для второй координаты полигона.</param>
        /// <param name="u3">Вычисленная Х координата для третьей координаты полигона.</param>
        /// <param name="v3">Вычисленная Y координата для третьей координаты полигона.</param>
        /// <param name="mapLenght">Параметр mapping, размер кубика вдоль Y, 800 - это размер куба.</param>
        /// <param name="mapWidght">Параметр mapping, размер кубика вдоль X,  800 - это размер куба.</param>
        /// <param name="mapHeight">Параметр mapping, размер кубика вдоль Z,  800 - это размер куба.</param>
        private static void CalculateTextureCoordinatesForTriangle(Vector3D mappingPlaneVector, Point3DF maxCoordinate,
            Point3DF minCoordinate, Point3DF coord1, Point3DF coord2, Point3DF coord3, out float u1,
            out float v1, out float u2, out float v2, out float u3, out float v3, double mapLenght,
            double mapWidght, double mapHeight)
        {
            u1 = default(float);
            v1 = default(float);
            u2 = default(float);
            v2 = default(float);
            u3 = default(float);
            v3 = default(float);
            // The sizes are applied per axis: Wight divides X, Lenght divides Y, and Height
            // divides Z. UVs are not clamped, so a box smaller than the mesh gives values beyond
            // 1.
            if (mappingPlaneVector == Vector3D.OrtY)
            {
                // This face runs mirrored along X. With min.X = 10, max.X = 110, X = 50 and Wight
                // = 100, the result is u = (110 - 40) / 100 = 0.7.
                u1 = (float)((maxCoordinate.X - (coord1.X - minCoordinate.X)) / mapWidght);
                v1 = (float)((maxCoordinate.Z - (coord1.Z - minCoordinate.Z)) / mapHeight);
                u2 = (float)((maxCoordinate.X - (coord2.X - minCoordinate.X)) / mapWidght);
                v2 = (float)((maxCoordinate.Z - (coord2.Z - minCoordinate.Z)) / mapHeight);
                u3 = (float)((maxCoordinate.X - (coord3.X - minCoordinate.X)) / mapWidght);
                v3 = (float)((maxCoordinate.Z - (coord3.Z - minCoordinate.Z)) / mapHeight);
            }
            else if (mappingPlaneVector == -Vector3D.OrtY)
            {
                // This face runs direct along X. With min.X = 10, X = 50 and Wight = 100, the
                // result is u = 0.4.
                u1 = (float)((coord1.X - minCoordinate.X) / mapWidght);
                v1 = (float)((maxCoordinate.Z - (coord1.Z - minCoordinate.Z)) / mapHeight);
                u2 = (float)((coord2.X - minCoordinate.X) / mapWidght);
                v2 = (float)((maxCoordinate.Z - (coord2.Z - minCoordinate.Z)) / mapHeight);
                u3 = (float)((coord3.X - minCoordinate.X) / mapWidght);
                v3 = (float)((maxCoordinate.Z - (coord3.Z - minCoordinate.Z)) / mapHeight);
            }
            else if (mappingPlaneVector == Vector3D.OrtX)
            {
                u1 = (float)((coord1.Y - minCoordinate.Y) / mapLenght);
                v1 = (float)((maxCoordinate.Z - (coord1.Z - minCoordinate.Z)) / mapHeight);
                u2 = (float)((coord2.Y - minCoordinate.Y) / mapLenght);
                v2 = (float)((maxCoordinate.Z - (coord2.Z - minCoordinate.Z)) / mapHeight);
                u3 = (float)((coord3.Y - minCoordinate.Y) / mapLenght);
                v3 = (float)((maxCoordinate.Z - (coord3.Z - minCoordinate.Z)) / mapHeight);
            }
            else if (mappingPlaneVector == -Vector3D.OrtX)
            {
                u1 = (float)((maxCoordinate.Y - (coord1.Y - minCoordinate.Y)) / mapLenght);
                v1 = (float)((maxCoordinate.Z - (coord1.Z - minCoordinate.Z)) / mapHeight);
                u2 = (float)((maxCoordinate.Y - (coord2.Y - minCoordinate.Y)) / mapLenght);
                v2 = (float)((maxCoordinate.Z - (coord2.Z - minCoordinate.Z)) / mapHeight);
                u3 = (float)((maxCoordinate.Y - (coord3.Y - minCoordinate.Y)) / mapLenght);
                v3 = (float)((maxCoordinate.Z - (coord3.Z - minCoordinate.Z)) / mapHeight);
            }
            else if (mappingPlaneVector == Vector3D.OrtZ)
            {
                u1 = (float)((coord1.X - minCoordinate.X) / mapWidght);
                v1 = (float)((maxCoordinate.Y - (coord1.Y - minCoordinate.Y)) / mapLenght);
                u2 = (float)((coord2.X - minCoordinate.X) / mapWidght);
                v2 = (float)((maxCoordinate.Y - (coord2.Y - minCoordinate.Y)) / mapLenght);
                u3 = (float)((coord3.X - minCoordinate.X) / mapWidght);
                v3 = (float)((maxCoordinate.Y - (coord3.Y - minCoordinate.Y)) / mapLenght);
            }
            else if (mappingPlaneVector == -Vector3D.OrtZ)
            {
                // This is the only face where v is not mirrored. It grows from min.Y.
                u1 = (float)((coord1.X - minCoordinate.X) / mapWidght);
                v1 = (float)((coord1.Y - minCoordinate.Y) / mapLenght);
                u2 = (float)((coord2.X - minCoordinate.X) / mapWidght);
                v2 = (float)((coord2.Y - minCoordinate.Y) / mapLenght);
                u3 = (float)((coord3.X - minCoordinate.X) / mapWidght);
                v3 = (float)((coord3.Y - minCoordinate.Y) / mapLenght);
            }
        }

        /// <summary>
        /// The edges are normalized before the cross product, so the length of the result is the
        /// sine of the corner angle. Only the direction matters to callers, and that direction
        /// follows the winding order of the corners.
        /// </summary>
        private static Vector3D CalculateNormalOfTriangle(Point3DF coord1, Point3DF coord2, Point3DF coord3)
        {
            var side1 = coord2 - coord1;
            side1.Normalize();
            var vect1 = new Vector3D(side1);
            var side2 = coord3 - coord1;
            side2.Normalize();
            var vect2 = new Vector3D(side2);
            Vector3D vector = Vector3D.Cross(vect1, vect2);
            return vector;
        }

        private static void CalculateMinimumAndMaximumCoordinates(Point3DFCollection coords,
            Vector3DF translateVector, out Point3DF minimumCoordinates, out Point3DF maximumCoordinates)
        {
            // The corners start from the first vertex, so the collection must not be empty.
            Point3DF lowerLeftMappingCorner = coords[0];
            Point3DF upperRightMappingCorner = coords[0];
            for (int i = 1; i < coords.Count; i++)
            {
                Point3DF coordinates = coords[i];
                if (lowerLeftMappingCorner.X > coordinates.X)
                    lowerLeftMappingCorner.X = coordinates.X;
                if (lowerLeftMappingCorner.Y > coordinates.Y)
                    lowerLeftMappingCorner.Y = coordinates.Y;
                if (lowerLeftMappingCorner.Z > coordinates.Z)
                    lowerLeftMappingCorner.Z = coordinates.Z;
                if (upperRightMappingCorner.X < coordinates.X)
                    upperRightMappingCorner.X = coordinates.X;
                if (upperRightMappingCorner.Y < coordinates.Y)
                    upperRightMappingCorner.Y = coordinates.Y;
                if (upperRightMappingCorner.Z < coordinates.Z)
                    upperRightMappingCorner.Z = coordinates.Z;
            }

            // The offset is added to both corners, so the size of the box does not change.
            minimumCoordinates = lowerLeftMappingCorner + translateVector;
            maximumCoordinates = upperRightMappingCorner + translateVector;
        }

        #endregion

        #endregion
    }
}

using GalmeRel;

namespace VeltaZa.Scene {
    internal class VerticesTreeNode {
        public VerticesTreeNode Left;
        /*
         *Left, Right - хранит ссылку на правый/левый дочерний узел
         *Vertex - хранит вершину
         * Index - хранит индекс для этой вершины
         */
        public VerticesTreeNode Right;
        public Vertex Vertex;
        public int Index;
        /// <summary>
        /// Compares to vertex.
        /// </summary>
        /// <param name="vertex">
        /// идет в порядке XYZ сначало проверка по X, затем Y и после Z
        /// для Position, Normal, TexCoord
        /// </param>
        public int CompareToVertex(Vertex vertex) {
            // Exact float comparison: vertices differing by any rounding error are kept as
            // separate entries.
            if (vertex.Position.X > Vertex.Position.X) {
                return 1;
            }
            if (vertex.Position.X < Vertex.Position.X) {
                return -1;
            }
            if (vertex.Position.Y > Vertex.Position.Y) {
                return 1;
            }
            if (vertex.Position.Y < Vertex.Position.Y) {
                return -1;
            }
            if (vertex.Position.Z > Vertex.Position.Z) {
                return 1;
            }
            if (vertex.Position.Z < Vertex.Position.Z) {
                return -1;
            }
            if (vertex.Normal.X > Vertex.Normal.X) {
                return 1;
            }
            if (vertex.Normal.X < Vertex.Normal.X) {
                return -1;
            }
            if (vertex.Normal.Y > Vertex.Normal.Y) {
                return 1;
            }
            if (vertex.Normal.Y < Vertex.Normal.Y) {
                return -1;
            }
            if (vertex.Normal.Z > Vertex.Normal.Z) {
                return 1;
            }
            if (vertex.Normal.Z < Vertex.Normal.Z) {
                return -1;
            }
            if (vertex.TexCoord.X > Vertex.TexCoord.X) {
                return 1;
            }
            if (vertex.TexCoord.X < Vertex.TexCoord.X) {
                return -1;
            }
            if (vertex.TexCoord.Y > Vertex.TexCoord.Y) {
                return 1;
            }
            if (vertex.TexCoord.Y < Vertex.TexCoord.Y) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Создание узла дерева.
        /// </summary>
        /// <param name="vertex"> Хранит вершину </param>
        /// <param name="index"> Хранит индекс вершины </param>
        public VerticesTreeNode(Vertex vertex, int index) {
            Vertex = vertex;
            Index = index;
        }
    }

    /// <summary>
    /// Unbalanced binary search tree; sorted input degrades lookups to a linear walk.
    /// </summary>
    internal class VerticesTree {
        public VerticesTree() {
            m_currentIndex = 0;
            m_root = null;
        }
        /// <summary>
        /// Вставляет вершину в дерево вершин.
        /// </summary>
        /// <param name="vertex"> Вставляемая вершина. </param>
        /// <returns> Индекс найденной или новой вершины. </returns>
        public int Insert(Vertex vertex) {
            if (m_root == null) {
                m_root = new VerticesTreeNode(vertex, m_currentIndex);
                // The root gets index 0; m_currentIndex is raised only when later nodes are added.
                return (m_currentIndex);
            }
            VerticesTreeNode treeNode = m_root;
            bool inserted = false;
            int index = -1;
            while (!inserted) {
                int cmpResult = treeNode.CompareToVertex(vertex);

                if (cmpResult == 0) {
                    //Такая вершина уже есть в дереве
                    inserted = true;
                    index = treeNode.Index;
                }
                else {
                    VerticesTreeNode vertTreeNext = cmpResult == 1 ? treeNode.Right : treeNode.Left;
                    if (vertTreeNext == null) {
                        // Pre-increment gives each new node the next free index, so indices stay
                        // dense from 0.
                        m_currentIndex++;
                        VerticesTreeNode newNode = new VerticesTreeNode(vertex, m_currentIndex);
                        index = m_currentIndex;
                        if (cmpResult == 1) {
                            treeNode.Right = newNode;
                        }
                        else {
                            treeNode.Left = newNode;
                        }
                        inserted = true;
                    }
                    else {
                        treeNode = vertTreeNext;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// индекс последней добавленной вершины
        /// </summary>
        private int m_currentIndex;

        /// <summary>
        /// верхний корень дерева
        /// </summary>
        private VerticesTreeNode m_root;
    }
}

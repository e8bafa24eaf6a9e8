/*
 * Holds a fixed table that links each palette colour ID to a list of similar IDs, and turns a
 * selected ID into matching tile colours. The single instance builds the table once, on first
 * access. GetSimilarColors finds the entry for the main ID and hands its similar IDs to
 * TileDBManager.GetSimilarColors. Links are one-way: each ID lists its own neighbours, and a
 * listed ID need not list it back.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB.Tile;

namespace Priteza.Framework.Skin.Controls.AdvancedPicker
{
    public class PritezaPaletteHelper
    {
        /// <summary>
        /// Created lazily by Instance and kept from then on as a static.
        /// </summary>
        private static PritezaPaletteHelper m_Instance;
        #region [ Init Colors ]
        /// <summary>
        /// One entry per AddColor call, in call order; lookups take the first entry whose MainColor
        /// matches.
        /// </summary>
        private readonly List<SimilarPritezaPaletteColor> _pritezaPaletteColors;
        private TileDBManager TileDBManager => Get.TileDBManager;
        
        private PritezaPaletteHelper()
        {
            _pritezaPaletteColors = new List<SimilarPritezaPaletteColor>();
            Initialize();
        }

        /// <summary>
        /// The first access runs the constructor, and with it Initialize, which fills the whole
        /// table; later accesses return the same object.
        /// </summary>
        public static PritezaPaletteHelper Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new PritezaPaletteHelper();

                return m_Instance;
            }
        }

        /// <summary>
        /// Each call passes a main ID followed by the IDs counted as similar to it. Most entries
        /// list their numeric neighbours, and some link across blocks, such as 10 listing 20 and 20
        /// listing 10.
        /// </summary>
        private void Initialize()
        {
            // IDs 10 to 19 form a chain in which each lists the ID before and after it. The ends
            // list only their single inner neighbour, except 10, which also lists 20.
            AddColor(10, 11, 20);
            AddColor(11, 10, 12);
            AddColor(12, 11, 13);
            AddColor(13, 12, 14);
            AddColor(14, 13, 15);
            AddColor(15, 14, 16);
            AddColor(16, 15, 17);
            AddColor(17, 16, 18);
            AddColor(18, 17, 19);
            AddColor(19, 18);

            // IDs 20 to 27 chain the same way, and 20 links back to 10.
            AddColor(20, 10, 21);
            AddColor(21, 20, 22);
            AddColor(22, 21, 23);
            AddColor(23, 22, 24);
            AddColor(24, 23, 25);
            AddColor(25, 24, 26);
            AddColor(26, 25, 27);
            AddColor(27, 26);

            // Short pairs and chains follow. 30 lists 20, but 20 does not list 30, which shows how
            // the links are one-way.
            AddColor(28, 29);
            AddColor(29, 28);
            AddColor(30, 20);
            AddColor(31, 32);
            AddColor(32, 31, 33);
            AddColor(33, 32, 34);
            AddColor(34, 33, 35);
            AddColor(35, 34, 36);
            AddColor(36, 35, 37);
            AddColor(37, 36);

            AddColor(38, 39);
            AddColor(39, 38);

            // IDs 40 to 48 chain, with 40 also listing 50 and 45 listing two IDs on each side. 49
            // has no similar IDs and gets an empty params array.
            AddColor(40, 41, 50);
            AddColor(41, 40, 42);
            AddColor(42, 41, 43);
            AddColor(43, 42, 44);
            AddColor(44, 43, 45);
            AddColor(45, 44, 46, 43, 47);
            AddColor(46, 45, 47);
            AddColor(47, 46, 48);
            AddColor(48, 47);
            AddColor(49);

            AddColor(50, 51);
            AddColor(51, 50, 52);
            AddColor(52, 51, 53);
            AddColor(53, 52, 54);
            // 54 also lists 63 and 65 from the 60 to 66 chain, and 55 lists 57 as well as its
            // direct neighbours.
            AddColor(54, 53, 55, 63, 65);
            AddColor(55, 54, 56, 57);
            AddColor(56, 55, 57);
            AddColor(57, 56);
            AddColor(58, 59);
            AddColor(59, 58);
            AddColor(60, 61);
            AddColor(61, 60, 62);
            AddColor(62, 61, 63);
            AddColor(63, 62, 64);
            AddColor(64, 63, 65);
            AddColor(65, 64, 66);
            AddColor(66, 65);

            AddColor(67, 68);
            AddColor(68, 67, 69);
            AddColor(69, 68);
            // IDs 70 to 89 form two rows of ten. Each ID lists its row neighbours and the ID ten
            // above or below it in the other row; 70 also lists 81, and 80 also lists 71.
            AddColor(70, 71, 80, 81);
            AddColor(71, 70, 72, 81);
            AddColor(72, 71, 73, 82);
            AddColor(73, 72, 74, 83);
            AddColor(74, 73, 75, 84);
            AddColor(75, 74, 76, 85);
            AddColor(76, 75, 77, 86);
            AddColor(77, 76, 78, 87);
            AddColor(78, 77, 79, 88);
            AddColor(79, 78, 89);
            AddColor(80, 70, 71, 81);
            AddColor(81, 80, 71, 82);
            AddColor(82, 81, 72, 83);
            AddColor(83, 82, 84, 73);
            AddColor(84, 83, 85, 74);
            AddColor(85, 84, 86, 75);
            AddColor(86, 85, 87, 76);
            AddColor(87, 86, 88, 77);
            AddColor(88, 87, 89, 78);
            AddColor(89, 88, 79);
            // 90 to 99, 100 to 109 and 110 to 118 are plain chains whose first IDs link to one
            // another: 90 lists 80 and 100, 100 lists 90 and 110, and 110 lists 100.
            AddColor(90, 91, 80, 100);
            AddColor(91, 90, 92);
            AddColor(92, 91, 93);
            AddColor(93, 92, 94);
            AddColor(94, 93, 95);
            AddColor(95, 94, 96);
            AddColor(96, 95, 97);
            AddColor(97, 96, 98);
            AddColor(98, 97, 99);
            AddColor(99, 98);
            AddColor(100, 101, 90, 110);
            AddColor(101, 102, 100);
            AddColor(102, 101, 103);
            AddColor(103, 102, 104);
            AddColor(104, 103, 105);
            AddColor(105, 104, 106);
            AddColor(106, 105, 107);
            AddColor(107, 106, 108);
            AddColor(108, 107, 109);
            AddColor(109, 108);
            AddColor(110, 111, 100);
            AddColor(111, 110, 112);
            AddColor(112, 111, 113);
            AddColor(113, 112, 114);
            AddColor(114, 113, 115);
            AddColor(115, 114, 116);
            AddColor(116, 115, 117);
            AddColor(117, 116, 118);
            AddColor(118, 117, 119);
            // 120 lists only 110, and 121 to 123, 124 to 129 and 130 to 139 are separate chains.
            AddColor(120, 110);
            AddColor(121, 122);
            AddColor(122, 121, 123);
            AddColor(123, 122);
            AddColor(124, 125);
            AddColor(125, 124, 126);
            AddColor(126, 125, 127);
            AddColor(127, 126, 128);
            AddColor(128, 127, 129);
            AddColor(129, 128);
            AddColor(130, 131);
            AddColor(131, 130, 132);
            AddColor(132, 131, 133);
            AddColor(133, 132, 134);
            AddColor(134, 133, 135);
            AddColor(135, 134, 136);
            AddColor(136, 135, 137);
            AddColor(137, 136, 138);
            AddColor(138, 137, 139);
            AddColor(139, 138);

            // IDs 140 to 159 are two linked rows like 70 to 89. In addition, 144 and 154 list the
            // IDs two places away in their own row.
            AddColor(140, 141, 150);
            AddColor(141, 140, 142, 151);
            AddColor(142, 141, 143, 152);
            AddColor(143, 142, 144, 153);
            AddColor(144, 143, 145, 154, 142, 146);
            AddColor(145, 144, 146, 155);
            AddColor(146, 145, 147, 156);
            AddColor(147, 146, 148, 157);
            AddColor(148, 147, 149, 158);
            AddColor(149, 148, 159);
            AddColor(150, 151, 140);
            AddColor(151, 150, 152, 141);
            AddColor(152, 151, 153, 142);
            AddColor(153, 152, 154, 143);
            AddColor(154, 153, 155, 144, 152, 156);
            AddColor(155, 154, 156, 145);
            AddColor(156, 155, 157, 146);
            AddColor(157, 156, 158, 147);
            AddColor(158, 157, 159, 148);
            AddColor(159, 158, 149);

            AddColor(160, 161);
            AddColor(161, 160, 162);
            AddColor(162, 161, 163);
            AddColor(163, 162, 164);
            AddColor(164, 163, 165);
            AddColor(165, 164, 166);
            AddColor(166, 165, 167);
            AddColor(167, 166, 168);
            AddColor(168, 167, 169);
            AddColor(169, 168);

            // 170 and 179 have no similar IDs, and 160 to 169 and 171 to 178 are plain chains.
            AddColor(170);

            AddColor(171, 172);
            AddColor(172, 171, 173);
            AddColor(173, 172, 174);
            AddColor(174, 173, 175);
            AddColor(175, 174, 176);
            AddColor(176, 175, 177);
            AddColor(177, 176, 178);
            AddColor(178, 177);
            AddColor(179);
        }

        /// <summary>
        /// Builds one entry from the main ID and its params list; when no similar IDs are given,
        /// the list is an empty array.
        /// </summary>
        private void AddColor(int mainColor, params int[] similarColors)
        {
            SimilarPritezaPaletteColor color = new SimilarPritezaPaletteColor(mainColor);
            color.AddSimilarColors(similarColors);
            _pritezaPaletteColors.Add(color);
        }
        #endregion

        #region [ Methods ]

        /// <summary>
        /// Looks up the main ID's similar IDs and queries TileDBManager with them. Example: 12
        /// finds the entry added as AddColor(12, 11, 13), and that entry's list goes to the query;
        /// an ID with no entry, such as 5, sends an empty list.
        /// </summary>
        public List<TileSelectedColor> GetSimilarColors(uint mainColor)
        {
            List<int> colorIds = GetSimilarColorsByPritezaColorID(mainColor);
            return TileDBManager.GetSimilarColors(colorIds);
        }

        private List<int> GetSimilarColorsByPritezaColorID(uint mainColor)
        {
            // FirstOrDefault returns null when no entry has this main ID, and that case becomes a
            // new empty list.
            SimilarPritezaPaletteColor palColor = _pritezaPaletteColors.FirstOrDefault(c => c.MainColor == mainColor);
            return palColor == null ? new List<int>() : palColor.GetSimilarColors();
        }

        #endregion
    }
}

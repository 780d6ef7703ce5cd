/*
 * Describes a save format and the user's current choices within it. A format may carry colour
 * depths, and each depth may carry kinds of compression; curDepth and curCompres hold the choices.
 * CloneList copies a depth list into new objects. VariantOptions stores the id fields, and the
 * save dialog turns them into engine format names.
 */
using System.Collections.Generic;
using System.Linq;

namespace VisualComponents
{
    /// <summary>
    /// Формат сохранения: графический (с глубиной цвета и сжатием), PDF или текстовый.
    /// </summary>
    public class ImageOption
    {
        public string id;
        public string name;
        /// <summary>Расширение файла без точки.</summary>
        public string ext;
        public VariantOptions.ExportType EType;
        /// <summary>Глубины цвета формата; null у форматов без выбора глубины.</summary>
        public List<DepthOption> MultyColorDepth;
        public DepthOption curDepth;

        public ImageOption(string _id, string _name, string _ext, VariantOptions.ExportType _eType, List<DepthOption> _depths)
        {
            id = _id;
            name = _name;
            ext = _ext;
            EType = _eType;
            MultyColorDepth = _depths;
            // The last depth in the list is the default choice; a format without depths has none.
            curDepth = _depths == null ? null : _depths.LastOrDefault();
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>Глубина цвета и её варианты сжатия.</summary>
        public class DepthOption
        {
            public string id;
            public string name;
            public CompressOption curCompres;
            List<CompressOption> compres;

            public DepthOption(string _id, string _name, List<CompressOption> _compres)
            {
                id = _id;
                name = _name;
                // Assigns through the setter so that curCompres starts as the first kind of
                // compression.
                Compres = _compres;
            }

            /// <summary>Варианты сжатия; выбранный остаётся, если он есть в новом списке, иначе первый.</summary>
            public List<CompressOption> Compres
            {
                get { return compres; }
                set
                {
                    // curCompres is kept only if the same object is in the new list.
                    // CompressOption doesn't override Equals, so a copy with an equal id doesn't
                    // count. With choice C2, the list [C1, C2] keeps C2, [C1, C3] chooses C1, and
                    // an empty list gives null.
                    compres = value;
                    if (compres == null)
                        curCompres = null;
                    else if (curCompres == null || !compres.Contains(curCompres))
                        curCompres = compres.FirstOrDefault();
                }
            }

            public static List<DepthOption> CloneList(List<DepthOption> list)
            {
                // Copied depths get new compression objects and, through the setter, the first
                // compression as their choice, not the original's choice.
                return list.Select(d => new DepthOption(d.id, d.name, d.Compres == null ? null : CompressOption.CloneList(d.Compres))).ToList();
            }

            /// <summary>Вид сжатия.</summary>
            public class CompressOption
            {
                public string id;
                public string name;

                public CompressOption(string _id, string _name)
                {
                    id = _id;
                    name = _name;
                }

                public static List<CompressOption> CloneList(List<CompressOption> list)
                {
                    return list.Select(c => new CompressOption(c.id, c.name)).ToList();
                }
            }
        }
    }
}

/*
 * Holds the list of save formats and the current choices, and keeps them in the file named by the
 * static FileName. Add registers formats in order and makes the first one current. Save writes the
 * choices as tab-separated lines. Load, called on an instance already filled with the same
 * formats, matches those lines back by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VisualComponents
{
    /// <summary>
    /// Варианты форматов сохранения и выбор пользователя: формат, а у графических - глубина цвета и
    /// сжатие. Выбор хранится в файле FileName между запусками.
    /// </summary>
    public class VariantOptions
    {
        public enum ExportType
        {
            image,
            pdf,
            text
        }

        /// <summary>
        /// The field is static, so every instance saves to and loads from the same file.
        /// </summary>
        public static string FileName;

        public List<ImageOption> imgOpts = new List<ImageOption>();
        public ImageOption curImageOpt;

        public void Add(ImageOption option)
        {
            imgOpts.Add(option);
            if (curImageOpt == null)
                curImageOpt = option;
        }

        /// <summary>
        /// Строки файла: "current id", "depth id глубина" и "compression id глубина сжатие",
        /// через табуляцию.
        /// </summary>
        public static void Save(VariantOptions options)
        {
            var lines = new List<string>();
            if (options.curImageOpt != null)
                lines.Add("current\t" + options.curImageOpt.id);
            // Only formats with depths get depth lines. A compression line is written for every
            // depth that has a chosen compression, not only for the current depth.
            foreach (var opt in options.imgOpts.Where(o => o.MultyColorDepth != null))
            {
                if (opt.curDepth != null)
                    lines.Add(string.Join("\t", "depth", opt.id, opt.curDepth.id));
                foreach (var depth in opt.MultyColorDepth.Where(d => d.curCompres != null))
                    lines.Add(string.Join("\t", "compression", opt.id, depth.id, depth.curCompres.id));
            }
            File.WriteAllLines(FileName, lines);
        }

        /// <summary>Восстанавливает выбор, сохранённый Save; неизвестные значения пропускаются.</summary>
        public void Load()
        {
            if (FileName == null || !File.Exists(FileName))
                return;
            foreach (var fields in File.ReadAllLines(FileName).Select(l => l.Split('\t')))
            {
                // A line with a single field or an unknown format id is skipped.
                var opt = fields.Length > 1 ? imgOpts.Find(o => o.id == fields[1]) : null;
                if (opt == null)
                    continue;
                if (fields[0] == "current")
                    curImageOpt = opt;
                // A "current" line has no third field and stops here; the depth and compression
                // steps apply only to lines that name a known depth.
                var depth = fields.Length > 2 && opt.MultyColorDepth != null ? opt.MultyColorDepth.Find(d => d.id == fields[2]) : null;
                if (depth == null)
                    continue;
                if (fields[0] == "depth")
                    opt.curDepth = depth;
                // Choices are set to objects from the existing lists, so the reference comparison
                // in the Compres setter still finds them.
                var compres = fields.Length > 3 && depth.Compres != null ? depth.Compres.Find(c => c.id == fields[3]) : null;
                if (fields[0] == "compression" && compres != null)
                    depth.curCompres = compres;
            }
        }
    }
}

// Stand-in for the FineReader Engine's interop types (FREngine), which can't be had here. Not the
// engine: no OCR and no rendering. Values set are kept, collections hold what is added, a document
// gets a page per image file, Process gives each page one section (its picture, no text), Export
// writes the target file from the pages' images, and the scan manager's sources are the sub-folders
// of $FRENGINE_SCAN_SOURCES (by default "frscan" in the temp folder), whose images Scan copies.
// The engine holds no licence: its Licenses collection is always empty.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace FREngine
{
    public enum MessagesLanguageEnum { ML_English, ML_Russian }
    public enum PageProcessingStageEnum { PPS_Preprocessed, PPS_Analyzed, PPS_Recognized, PPS_Synthesized }
    public enum ScanOptionsInterfaceTypeEnum { SOIT_Wizard = 0, SIT_ScanSourceSpecific = 1, SOIT_None = 2 }
    public enum ScanPictureModeEnum { SPM_BlackWhite = 0, SPM_Grayscale = 1, SPM_Color = 2, SPM_TextColor = 3 }
    public enum ScanPaperSizeEnum
    {
        SPS_Auto, SPS_A0, SPS_A1, SPS_A2, SPS_A3, SPS_A5, SPS_A6, SPS_B4, SPS_B5, SPS_B6,
        SPS_Letter, SPS_Legal, SPS_Executive, SPS_Tabloid, SPS_Statement, SPS_A4
    }
    public enum FileExportFormatEnum { FEF_RTF, FEF_HTML, FEF_XLS, FEF_TextUnicodeDefaults, FEF_XML, FEF_PDF, FEF_PDFImageOnly, FEF_DOCX, FEF_XLSX, FEF_PPTX, FEF_EPUB, FEF_DOC }
    public enum PDFExportModeEnum { PDFEM_ImageOnly, PDFEM_TextOnly, PDFEM_ImageWithText }
    public enum PDFMRCModeEnum { MRCM_Never = 0, MRCM_Auto = 1, MRCM_Always = 2, PDFMM_Always = 2 }
    public enum PDFResolutionTypeEnum { PDFRT_Auto, PDFRT_Resolution150, PDFRT_Resolution300 }
    public enum PDFExportScenarioEnum { PDFES_Balanced, PDFES_Archiving }
    public enum RTFPageSynthesisModeEnum { RPSM_ExactCopy, RPSM_EditableCopy, RPSM_AddPictureAndText }
    public enum ExportPictureFormatEnum { EPF_Auto, EPF_Jpeg, EPF_Png }

    /// <summary>Image file formats: the file format, the colour depth and, for TIFF, the compression.</summary>
    public enum ImageFileFormatEnum
    {
        IFF_BmpBw, IFF_BmpGray, IFF_BmpColor, IFF_TiffColorLZW, IFF_DcxBw, IFF_DcxGray, IFF_DcxColor,
        IFF_JpegGray, IFF_JpegColor, IFF_PcxBw, IFF_PcxGray, IFF_PcxColor, IFF_PngBw, IFF_PngGray, IFF_PngColor,
        IFF_TiffBwUncompressed, IFF_TiffBwPackbits, IFF_TiffBwLZW, IFF_TiffBwZip, IFF_TiffBwCcittGroup3,
        IFF_TiffBwCcittGroup3Fax, IFF_TiffBwCcittGroup4,
        IFF_TiffGrayUncompressed, IFF_TiffGrayPackbits, IFF_TiffGrayLZW, IFF_TiffGrayZip, IFF_TiffGrayJpegJfif, IFF_TiffGrayABBYYLossless,
        IFF_TiffColorUncompressed, IFF_TiffColorPackbits, IFF_TiffColorZip, IFF_TiffColorJpegJfif, IFF_TiffColorABBYYLossless,
        IFF_Jpeg2kGray, IFF_Jpeg2kColor, IFF_JBIG2
    }

    public delegate void DIFRDocumentEvents_OnPageProcessedEventHandler(FRDocument sender, int index, PageProcessingStageEnum stage);
    public delegate void DIFRDocumentEvents_OnProgressEventHandler(FRDocument sender, int percentage, ref bool cancel);

    public interface ILicense
    {
        string ProjectId { get; }
    }

    public class Licenses
    {
        readonly List<ILicense> _items = new List<ILicense>();
        public int Count { get { return _items.Count; } }
        public ILicense this[int index] { get { return _items[index]; } }
    }

    public class MultiProcessingParams
    {
        public bool SharedCPUCoresMode { get; set; }
    }

    public interface IEngine
    {
        Licenses Licenses { get; }
        MultiProcessingParams MultiProcessingParams { get; }
        MessagesLanguageEnum MessagesLanguage { get; set; }
        void SetCurrentLicense(ILicense license, string developerSN);
        void StartLogging(string fileName, bool overwrite);
        void LoadProfile(string fileName);
        void LoadPredefinedProfile(string profileName);
        LongsCollection CreateLongsCollection();
        ScanManager CreateScanManager();
        FRDocument CreateFRDocument();
        PDFExportParams CreatePDFExportParams();
        RTFExportParams CreateRTFExportParams();
        SynthesisParamsForPage CreateSynthesisParamsForPage();
        MultipageImageWriter CreateMultipageImageWriter(string fileName, ImageFileFormatEnum format);
        ImageModification CreateImageModification();
        PrepareImageMode CreatePrepareImageMode();
    }

    /// <summary>The engine object. Nothing here hands one out: the native GetEngineObject gives none.</summary>
    public class Engine : IEngine
    {
        readonly Licenses _licenses = new Licenses();
        readonly MultiProcessingParams _multiProcessing = new MultiProcessingParams();

        public Licenses Licenses { get { return _licenses; } }
        public MultiProcessingParams MultiProcessingParams { get { return _multiProcessing; } }
        public MessagesLanguageEnum MessagesLanguage { get; set; }
        public string Profile { get; private set; }

        public void SetCurrentLicense(ILicense license, string developerSN)
        {
            throw new InvalidOperationException("The engine holds no licence");
        }

        public void StartLogging(string fileName, bool overwrite)
        {
            // Only creates or empties the file, even when overwrite is false, and nothing is
            // written to it afterwards; the engine writes its log there.
            File.WriteAllText(fileName, "");
        }

        public void LoadProfile(string fileName)
        {
            // Only checks that the file exists and keeps its name; no setting changes, unlike the
            // engine, which applies the profile's settings.
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Profile not found", fileName);
            Profile = fileName;
        }

        public void LoadPredefinedProfile(string profileName)
        {
            // Keeps the name without checking it or changing any setting, whereas the engine
            // applies the named predefined profile.
            Profile = profileName;
        }

        public LongsCollection CreateLongsCollection() { return new LongsCollection(); }
        public ScanManager CreateScanManager() { return new ScanManager(); }
        public FRDocument CreateFRDocument() { return new FRDocument(this); }
        public PDFExportParams CreatePDFExportParams() { return new PDFExportParams(); }
        public RTFExportParams CreateRTFExportParams() { return new RTFExportParams(); }
        public SynthesisParamsForPage CreateSynthesisParamsForPage() { return new SynthesisParamsForPage(); }
        public MultipageImageWriter CreateMultipageImageWriter(string fileName, ImageFileFormatEnum format) { return new MultipageImageWriter(fileName, format); }
        public ImageModification CreateImageModification() { return new ImageModification(); }
        public PrepareImageMode CreatePrepareImageMode() { return new PrepareImageMode(); }
    }

    public class LongsCollection
    {
        readonly List<int> _items = new List<int>();
        public int Count { get { return _items.Count; } }
        public void Add(int value) { _items.Add(value); }
        public int Item(int index) { return _items[index]; }
        [System.Runtime.CompilerServices.IndexerName("Element")]
        public int this[int index] { get { return _items[index]; } }
    }

    public class StringsCollection
    {
        readonly List<string> _items = new List<string>();
        public int Count { get { return _items.Count; } }
        public void Add(string value) { _items.Add(value); }
        public string this[int index] { get { return _items[index]; } }
    }

    public class FRRectangle
    {
    }

    public class PDFExportParams
    {
        public PDFMRCModeEnum MRCMode { get; set; }
        public PDFResolutionTypeEnum ResolutionType { get; set; }
        public PDFExportScenarioEnum Scenario { get; set; }
        public PDFExportModeEnum TextExportMode { get; set; }
    }

    public class RTFExportParams
    {
        public bool KeepLines { get; set; }
        public bool KeepPages { get; set; }
        public RTFPageSynthesisModeEnum PageSynthesisMode { get; set; }
        public ExportPictureFormatEnum PictureFormat { get; set; }
        public int PictureJpegQuality { get; set; }
        public int PictureResolution { get; set; }
    }

    public class SynthesisParamsForPage
    {
        public bool AllowGrayBackgroundColor { get; set; }
        public bool CorrectDynamicRange { get; set; }
    }

    public class SynthesisParamsForDocument
    {
    }

    public class ImageModification
    {
    }

    public class PrepareImageMode
    {
    }

    /// <summary>A page's picture.</summary>
    public class FRImage
    {
        internal readonly Bitmap Bitmap;

        internal FRImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public void WriteToFile(string fileName, ImageFileFormatEnum format, ImageModification modification, object reserved)
        {
            // The modification is ignored, and of the format only the container counts. Every TIFF
            // variant gets the same codec, whatever its depth or compression. DCX, PCX, JPEG 2000
            // and JBIG2 throw in Codec, though the engine writes them.
            Bitmap.Save(fileName, Codec(format));
        }

        internal static ImageFormat Codec(ImageFileFormatEnum format)
        {
            string name = format.ToString();
            if (name.StartsWith("IFF_Bmp")) return ImageFormat.Bmp;
            if (name.StartsWith("IFF_Png")) return ImageFormat.Png;
            if (name.StartsWith("IFF_Tiff")) return ImageFormat.Tiff;
            if (name.StartsWith("IFF_JpegGray") || name.StartsWith("IFF_JpegColor")) return ImageFormat.Jpeg;
            throw new NotSupportedException("This engine stand-in does not write " + name);
        }
    }

    public class ImageDocument
    {
        public FRImage ColorImage { get; internal set; }
    }

    public class PageSections
    {
        internal int count;
        public int Count { get { return count; } }
    }

    public class PageStructure
    {
        readonly PageSections _sections = new PageSections();
        public PageSections PageSections { get { return _sections; } }
    }

    public class FRPage
    {
        readonly PageStructure _structure = new PageStructure();
        readonly ImageDocument _imageDocument = new ImageDocument();

        internal FRPage(string imageFile)
        {
            // Copying into a new Bitmap keeps only the file's first frame, so a multipage image
            // gives one page here, whereas the engine adds a page for each of its pages.
            using (var file = Image.FromFile(imageFile))
                _imageDocument.ColorImage = new FRImage(new Bitmap(file));
            PageStructureOutOfDate = true;
        }

        public bool PageStructureOutOfDate { get; internal set; }
        public PageStructure PageStructure { get { return _structure; } }
        public ImageDocument ImageDocument { get { return _imageDocument; } }

        public void Export(string fileName, FileExportFormatEnum format, object exportParams)
        {
            Exporter.Write(fileName, format, new[] { this });
        }
    }

    public class FRPages
    {
        internal readonly List<FRPage> Items = new List<FRPage>();
        public int Count { get { return Items.Count; } }
        public FRPage Item(int index) { return Items[index]; }
        [System.Runtime.CompilerServices.IndexerName("Element")]
        public FRPage this[int index] { get { return Items[index]; } }
    }

    public class FRDocument
    {
        readonly FRPages _pages = new FRPages();

        internal FRDocument(IEngine application)
        {
            Application = application;
        }

        public IEngine Application { get; private set; }
        public FRPages Pages { get { return _pages; } }
        public bool DocumentStructureOutOfDate { get; private set; }

        public event DIFRDocumentEvents_OnPageProcessedEventHandler OnPageProcessed;
        public event DIFRDocumentEvents_OnProgressEventHandler OnProgress;

        public void AddImageFile(string fileName, object preparationParams, object pageSplittingParams)
        {
            // Both parameter objects are ignored: no image preparation or page splitting is done.
            _pages.Items.Add(new FRPage(fileName));
            DocumentStructureOutOfDate = true;
        }

        /// <summary>Processes every page: each gets one section, its picture.</summary>
        public void Process(object processingParams, object synthesisParams, object reserved)
        {
            ProcessPages(Enumerable.Range(0, _pages.Count));
        }

        /// <summary>Processes the pages with the given indices.</summary>
        public void ProcessPages(LongsCollection indices, object processingParams, object synthesisParams)
        {
            ProcessPages(Enumerable.Range(0, indices.Count).Select(indices.Item));
        }

        void ProcessPages(IEnumerable<int> indices)
        {
            // No recognition happens: each page only gets one section, loses its out-of-date flag
            // and is reported once at PPS_Synthesized. The processing and synthesis parameters of
            // the public overloads are ignored.
            var list = indices.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                var page = _pages.Items[list[i]];
                page.PageStructure.PageSections.count = 1;
                page.PageStructureOutOfDate = false;
                if (OnPageProcessed != null)
                    OnPageProcessed(this, list[i], PageProcessingStageEnum.PPS_Synthesized);
                bool cancel = false;
                if (OnProgress != null)
                    OnProgress(this, (i + 1) * 100 / list.Count, ref cancel);
                if (cancel)
                    break;
            }
            DocumentStructureOutOfDate = false;
        }

        public void SynthesizePages(LongsCollection indices, SynthesisParamsForDocument synthesisParams)
        {
            // Only clears the out-of-date flags; no synthesis is done and the parameters are
            // ignored.
            for (int i = 0; i < indices.Count; i++)
                _pages.Items[indices.Item(i)].PageStructureOutOfDate = false;
            DocumentStructureOutOfDate = false;
        }

        public void Export(string fileName, FileExportFormatEnum format, object exportParams)
        {
            // The export parameters are ignored, and the output holds no recognized text: PDF gets
            // only the page pictures, DOCX only page breaks, and every other format blank pages
            // joined by form feeds.
            Exporter.Write(fileName, format, _pages.Items);
        }
    }

    /// <summary>Writes pages into a file: PDF of their pictures, DOCX and the text formats with no text.</summary>
    static class Exporter
    {
        public static void Write(string fileName, FileExportFormatEnum format, IList<FRPage> pages)
        {
            if (format == FileExportFormatEnum.FEF_PDF || format == FileExportFormatEnum.FEF_PDFImageOnly)
                WritePdf(fileName, pages);
            else if (format == FileExportFormatEnum.FEF_DOCX)
                WriteDocx(fileName, pages.Count);
            else
                File.WriteAllText(fileName, string.Join("\f", new string[pages.Count]));
        }

        static void WritePdf(string fileName, IList<FRPage> pages)
        {
            var objects = new List<byte[]>();
            var kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                var bitmap = pages[i].ImageDocument.ColorImage.Bitmap;
                byte[] jpeg;
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Jpeg);
                    jpeg = stream.ToArray();
                }
                int page = 3 + 3 * i;
                string content = string.Format("q {0} 0 0 {1} 0 0 cm /Im0 Do Q", bitmap.Width, bitmap.Height);
                kids.AppendFormat("{0} 0 R ", page);
                objects.Add(Encoding.ASCII.GetBytes(string.Format(
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /XObject << /Im0 {2} 0 R >> >> /Contents {3} 0 R >>",
                    bitmap.Width, bitmap.Height, page + 1, page + 2)));
                objects.Add(Encoding.ASCII.GetBytes(string.Format(
                    "<< /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {2} >>\nstream\n",
                    bitmap.Width, bitmap.Height, jpeg.Length)).Concat(jpeg).Concat(Encoding.ASCII.GetBytes("\nendstream")).ToArray());
                objects.Add(Encoding.ASCII.GetBytes(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", content.Length, content)));
            }
            objects.Insert(0, Encoding.ASCII.GetBytes("<< /Type /Catalog /Pages 2 0 R >>"));
            objects.Insert(1, Encoding.ASCII.GetBytes(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", kids, pages.Count)));

            using (var file = new FileStream(fileName, FileMode.Create))
            {
                var offsets = new List<long>();
                Action<string> write = s => { var b = Encoding.ASCII.GetBytes(s); file.Write(b, 0, b.Length); };
                write("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(file.Position);
                    write(string.Format("{0} 0 obj\n", i + 1));
                    file.Write(objects[i], 0, objects[i].Length);
                    write("\nendobj\n");
                }
                long xref = file.Position;
                write(string.Format("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1));
                foreach (long offset in offsets)
                    write(string.Format("{0:D10} 00000 n \n", offset));
                write(string.Format("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref));
            }
        }

        static void WriteDocx(string fileName, int pageCount)
        {
            const string wordNs = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            var body = string.Concat(Enumerable.Repeat("<w:p><w:r><w:br w:type=\"page\"/></w:r></w:p>", Math.Max(pageCount - 1, 0)));
            var parts = new Dictionary<string, string>
            {
                { "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>" },
                { "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>" },
                { "word/document.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><w:document xmlns:w=\"" + wordNs + "\"><w:body>" + body + "<w:p/></w:body></w:document>" },
            };
            using (var zip = ZipFile.Open(fileName, ZipArchiveMode.Create))
                foreach (var part in parts)
                    using (var writer = new StreamWriter(zip.CreateEntry(part.Key).Open()))
                        writer.Write(part.Value);
        }
    }

    /// <summary>
    /// Writes one multipage TIFF (uncompressed RGB, one strip a page); the file is rewritten with
    /// every page added, since nothing closes the writer.
    /// </summary>
    public class MultipageImageWriter
    {
        readonly string _fileName;
        readonly List<Bitmap> _pages = new List<Bitmap>();

        internal MultipageImageWriter(string fileName, ImageFileFormatEnum format)
        {
            // The format only decides whether Codec throws; the file is always an uncompressed RGB
            // TIFF, unlike the engine, which writes the format it is given.
            FRImage.Codec(format);
            _fileName = fileName;
        }

        public void AddPage(FRImage image)
        {
            _pages.Add(image.Bitmap);
            using (var writer = new BinaryWriter(File.Create(_fileName)))
            {
                writer.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
                writer.Write(8u);
                for (int p = 0; p < _pages.Count; p++)
                {
                    var page = _pages[p];
                    byte[] rgb = new byte[page.Width * page.Height * 3];
                    for (int y = 0, i = 0; y < page.Height; y++)
                        for (int x = 0; x < page.Width; x++)
                        {
                            var c = page.GetPixel(x, y);
                            rgb[i++] = c.R; rgb[i++] = c.G; rgb[i++] = c.B;
                        }
                    const int tags = 10;
                    long ifd = writer.BaseStream.Position, bits = ifd + 2 + tags * 12 + 4, data = bits + 6;
                    var entries = new[]
                    {
                        new[] { 256, 4, 1, page.Width }, new[] { 257, 4, 1, page.Height }, new[] { 258, 3, 3, (int)bits },
                        new[] { 259, 3, 1, 1 }, new[] { 262, 3, 1, 2 }, new[] { 273, 4, 1, (int)data }, new[] { 277, 3, 1, 3 },
                        new[] { 278, 4, 1, page.Height }, new[] { 279, 4, 1, rgb.Length }, new[] { 284, 3, 1, 1 },
                    };
                    writer.Write((ushort)tags);
                    foreach (var e in entries)
                    {
                        writer.Write((ushort)e[0]); writer.Write((ushort)e[1]); writer.Write(e[2]);
                        if (e[1] == 3 && e[2] == 1) { writer.Write((ushort)e[3]); writer.Write((ushort)0); }
                        else writer.Write(e[3]);
                    }
                    long next = data + rgb.Length + (rgb.Length & 1);
                    writer.Write(p + 1 < _pages.Count ? (uint)next : 0u);
                    writer.Write(new ushort[] { 8, 8, 8 }.SelectMany(BitConverter.GetBytes).ToArray());
                    writer.Write(rgb);
                    if ((rgb.Length & 1) == 1) writer.Write((byte)0);
                }
            }
        }
    }

    public interface IScanSourceSettings
    {
        ScanPictureModeEnum PictureMode { get; set; }
        int Resolution { get; set; }
        int Brightness { get; set; }
        ScanPaperSizeEnum PaperSize { get; set; }
        bool DuplexMode { get; set; }
        bool UseFeeder { get; set; }
        bool PauseBetweenPages { get; set; }
        int Delay { get; set; }
    }

    public class ScanSourceSettings : IScanSourceSettings
    {
        public ScanPictureModeEnum PictureMode { get; set; }
        public int Resolution { get; set; }
        public int Brightness { get; set; }
        public ScanPaperSizeEnum PaperSize { get; set; }
        public bool DuplexMode { get; set; }
        public bool UseFeeder { get; set; }
        public bool PauseBetweenPages { get; set; }
        public int Delay { get; set; }

        internal ScanSourceSettings Copy()
        {
            return (ScanSourceSettings)MemberwiseClone();
        }
    }

    /// <summary>Scan sources: the sub-folders of $FRENGINE_SCAN_SOURCES, each a folder of page images.</summary>
    public class ScanManager
    {
        readonly Dictionary<string, ScanSourceSettings> _settings = new Dictionary<string, ScanSourceSettings>();

        static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("FRENGINE_SCAN_SOURCES");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "frscan") : root;
            }
        }

        public ScanOptionsInterfaceTypeEnum ScanOptionsInterfaceType { get; set; }

        public StringsCollection ScanSources
        {
            get
            {
                var sources = new StringsCollection();
                if (Directory.Exists(Root))
                    foreach (var folder in Directory.GetDirectories(Root).OrderBy(f => f, StringComparer.Ordinal))
                        sources.Add(Path.GetFileName(folder));
                return sources;
            }
        }

        public ScanSourceSettings get_ScanSourceSettings(string source)
        {
            if (!Directory.Exists(Path.Combine(Root, source ?? "")) || string.IsNullOrEmpty(source))
                throw new ArgumentException("No scan source " + source);
            ScanSourceSettings settings;
            if (!_settings.TryGetValue(source, out settings))
                _settings[source] = settings = new ScanSourceSettings { PictureMode = ScanPictureModeEnum.SPM_Color, Resolution = 300, Brightness = 50, PaperSize = ScanPaperSizeEnum.SPS_A4 };
            return settings.Copy();
        }

        public void set_ScanSourceSettings(string source, ScanSourceSettings settings)
        {
            get_ScanSourceSettings(source);
            _settings[source] = settings.Copy();
        }

        /// <summary>Copies the source's images into the folder, in name order; gives the copies.</summary>
        public StringsCollection Scan(string source, string folder, bool reserved)
        {
            // Nothing is scanned from a device: the images already in the source's folder are
            // copied, and the settings stored for the source, the ScanOptionsInterfaceType and
            // reserved have no effect on them.
            get_ScanSourceSettings(source);
            var files = new StringsCollection();
            foreach (var image in Directory.GetFiles(Path.Combine(Root, source)).OrderBy(f => f, StringComparer.Ordinal))
            {
                string copy = Path.Combine(folder, Path.GetFileName(image));
                File.Copy(image, copy, true);
                files.Add(copy);
            }
            return files;
        }
    }
}

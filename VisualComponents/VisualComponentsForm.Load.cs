using System;
using System.Windows.Forms;
using Briraria.Logging;
using FineReaderVisualComponents;
using FREngine;
using IxroRix;
using IxroRix.Properties;

namespace VisualComponents
{
    public partial class VisualComponentsForm
    {
        /// <summary>
        /// Loads the settings and the format choices, joins the viewers to the engine through the
        /// synchronizer and creates an empty document. formload is set only when all of it worked,
        /// so a failed load saves nothing on close.
        /// </summary>
        private void VisualComponentsForm_Load(object sender, EventArgs e)
        {
            try
            {
                iniSettings.Load();
                InitImageTypes();
                InitTypesWithoutDepths();
                variantOptions.Load();
                loadProfile();

                Synchronizer = new ComponentSynchronizer();
                Synchronizer.Engine = engineLoader.Engine;
                Synchronizer.ImageViewer = imageViewer.GetOcx();
                Synchronizer.DocumentViewer = documentViewer.GetOcx();
                Synchronizer.TextEditor = textEditor.GetOcx();
                Synchronizer.ZoomViewer = zoomViewer.GetOcx();

                imageViewerProgressEventHandler = new DIImageViewerEvents_OnProgressEventHandler(viewers_onProgress);
                Synchronizer.ImageViewer.OnProgress += imageViewerProgressEventHandler;
                documentViewerProgressEventHandler = new DIDocumentViewerEvents_OnProgressEventHandler(viewers_onProgress);
                Synchronizer.DocumentViewer.OnProgress += documentViewerProgressEventHandler;
                Application.ApplicationExit += new EventHandler(application_onExit);

                CreateDocument();
                formload = true;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                showError(ex);
            }
        }

        /// <summary>
        /// A new empty document, joined to the synchronizer, whose processing drives the progress bar.
        /// </summary>
        private void CreateDocument()
        {
            Document = engineLoader.Engine.CreateFRDocument();
            pageProcessedHandler = new DIFRDocumentEvents_OnPageProcessedEventHandler(document_pageProcessedHandler);
            Document.OnPageProcessed += pageProcessedHandler;
            Document.OnProgress += document_OnProgress;
            Synchronizer.Document = Document;
        }

        /// <summary>
        /// Recognizes every page, or only the pages selected in the document viewer.
        /// </summary>
        private void AllPageRecognize(bool all)
        {
            if (currentProccess.TypeCurrentProcess != ProccessType.ProccessEnum.No) return;
            if (NoDocumentNoPages()) return;
            if (!all && documentViewer.SelectedPagesIndexes.Count == 0)
            {
                MessageBox.Show(this, Resources.NoSelectedPages, Resources.WarningMB);
                return;
            }
            LongsCollection indexes = engineLoader.Engine.CreateLongsCollection();
            for (int i = 0; i < (all ? Document.Pages.Count : documentViewer.SelectedPagesIndexes.Count); i++)
                indexes.Add(all ? i : documentViewer.SelectedPagesIndexes.Item(i));
            RecognizePages(indexes);
        }

        /// <summary>
        /// Recognizes the pages from index from up to, not including, index to.
        /// </summary>
        private void RecognizeIndexPages(int from, int to)
        {
            LongsCollection indexes = engineLoader.Engine.CreateLongsCollection();
            for (int i = from; i < to; i++)
                indexes.Add(i);
            if (indexes.Count > 0)
                RecognizePages(indexes);
        }

        /// <summary>
        /// The form is busy while the pages are processed; the document's progress moves the bar.
        /// </summary>
        private void RecognizePages(LongsCollection indexes)
        {
            doCancel = false;
            StartProccess(ProccessType.ProccessEnum.Recognize);
            try
            {
                Document.ProcessPages(indexes, null, null);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                showError(ex);
            }
            finally
            {
                StopProccess();
            }
        }
    }
}

/*
 * Renders a map tile off the UI thread by drawing its layers into a WriteableBitmap on a
 * BackgroundWorker. DrawCore creates a fresh bitmap, hands it to the pixels renderer through
 * BeginTransition and starts the worker. The worker draws each layer into that renderer while
 * holding a monitor lock on the layer, then returns the bitmap as its result. On success the
 * completion handler commits the transition, shows the bitmap as the tile's Source and raises
 * ImageOpened. Dispose requests cancellation, and the worker checks for it between layers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HDataTile : HTile
    {
        public HDataTile()
        {
            m_DrawingLayers = new HKeyedCollection<HLayer>();

            m_BackgroundWorker = new BackgroundWorker();
            m_BackgroundWorker.WorkerSupportsCancellation = true;
            m_BackgroundWorker.DoWork += DrawBackgroundWorkerCore;
            m_BackgroundWorker.RunWorkerCompleted += DrawBackgroundWorkerCompletedCore;

            m_PixelsRenderer = new HPixelsRenderer();
        }

        public HKeyedCollection<HLayer> DrawingLayers
        {
            get { return m_DrawingLayers; }
        }

        protected override void DrawCore()
        {
            // A draw request that arrives while the worker is still busy is dropped, not queued,
            // so the tile keeps showing the previous result until a later DrawCore call.
            if (!m_BackgroundWorker.IsBusy)
            {
                // Width and Height are truncated to int, so a 256.7-wide tile gets a 256-pixel
                // bitmap.
                m_WriteableBitmap = new WriteableBitmap((int)this.Width, (int)this.Height);
                m_PixelsRenderer.BeginTransition(
                    m_WriteableBitmap, this.DrawingExtent, this.DrawingUnit, this.Width, this.Height);

                m_BackgroundWorker.RunWorkerAsync();
            }
        }

        protected override HTile CloneCore()
        {
            // Only placement and source properties are copied; the clone builds its own empty
            // DrawingLayers collection in its constructor and has no layers until some are added.
            var result = new HDataTile
            {
                DrawingUnit = this.DrawingUnit,
                DrawingExtent = this.DrawingExtent,
                DrawingLevelIndex = this.DrawingLevelIndex,
                RowIndex = this.RowIndex,
                ColumnIndex = this.ColumnIndex,
                Source = this.Source
            };

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // CancelAsync only sets CancellationPending, so a layer already being drawn finishes,
            // and the loop stops before the next layer.
            if (disposing && m_BackgroundWorker != null && m_BackgroundWorker.IsBusy)
            {
                m_BackgroundWorker.CancelAsync();
            }
        }

        private void DrawBackgroundWorkerCompletedCore(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_BackgroundWorker == null) { return; }

            // A result is shown only if the run had no error, was not cancelled, produced the
            // bitmap, and no cancel was requested after it ended, so a disposed tile never gets a
            // Source.
            if (e.Error == null && !e.Cancelled && e.Result != null && !m_BackgroundWorker.CancellationPending)
            {
                m_PixelsRenderer.CommitTransition();

                try
                {
                    m_WriteableBitmap.Invalidate();
                }
                catch
                {
                    // protect for "unknown error" exception.
                    m_WriteableBitmap = new WriteableBitmap((int)this.Width, (int)this.Height);
                }
                finally
                {
                    // set source when image is complete
                    this.Source = m_WriteableBitmap;
                }

                this.OnImageOpened(new RoutedEventArgs());
            }
        }

        private void DrawBackgroundWorkerCore(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; each layer is drawn in collection order into the same
            // renderer.
            foreach (var layer in this.DrawingLayers)
            {
                if (m_BackgroundWorker == null || m_BackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                // "drawing" state lock.
                System.Threading.Monitor.Enter(layer);
                try
                {
                    // The flag makes sure the layer is closed only if this method opened it, and a
                    // layer that was already open stays open.
                    bool openedFlag = false;
                    if (!layer.IsOpened)
                    {
                        layer.Open();
                        openedFlag = true;
                    }

                    layer.Draw(this.m_PixelsRenderer);

                    if (openedFlag)
                    {
                        layer.Close();
                    }
                }
                finally
                {
                    // Exit sits in finally so that an exception from Open, Draw or Close does not
                    // leave the layer locked; that exception then reaches the completion handler
                    // as e.Error, and nothing is committed.
                    System.Threading.Monitor.Exit(layer);
                }
            }

            // This non-null result is what the completion handler's e.Result check tests for.
            e.Result = m_WriteableBitmap;
        }

        private BackgroundWorker m_BackgroundWorker;
        private HPixelsRenderer m_PixelsRenderer;
        private WriteableBitmap m_WriteableBitmap;
        private HKeyedCollection<HLayer> m_DrawingLayers;
    }
}

/*
 * Wraps a DirectShow video capture device, through AForge, in a WinForms user control that streams
 * frames into a target PictureBox. The first call to targetPictureBox connects: Connect picks the
 * first device that reports both video and snapshot capabilities and starts it. Each NewFrame
 * callback then clones the frame, scales it to the box and hands it to the UI thread. There it
 * becomes currentFrame, is shown and raises newFrame, so grabFrame returns whatever was last
 * displayed. Disposing, finalizing, removing a child control and closeConnection all stop capture
 * through CloseVideoSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;
using AForge.Video.DirectShow;

namespace ZenraTix
{
    [Designer("Sytem.Windows.Forms.Design.ParentControlDesigner,System.Design", typeof(System.ComponentModel.Design.IDesigner)),
    ToolboxBitmap(typeof(ZenraTix), "CAMERA.ICO")]
    public class ZenraTix : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public delegate void newFrameAvaiable();
        /// <summary>
        /// Raised on the UI thread after currentFrame and the displayed image are updated, so a
        /// handler can read grabFrame() directly.
        /// </summary>
        public event newFrameAvaiable newFrame;

        private FilterInfoCollection videoDevices;
        private bool DeviceExist = false;
        private VideoCaptureDevice videoSource = null;
        /// <summary>
        /// Set to true only after Connect has started a source; targetPictureBox checks it so the
        /// device is not opened twice.
        /// </summary>
        public bool connected = false;

        public Bitmap currentFrame;
        private PictureBox targetPB;

        public ZenraTix()
        {
            InitializeComponent();
        }

        ~ZenraTix()
        {
            CloseVideoSource();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                CloseVideoSource();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ZenraTix";
            this.Size = new System.Drawing.Size(201, 165);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.ZenraTix_ControlRemoved);
            this.ResumeLayout(false);
        }

        public void targetPictureBox(PictureBox pb)
        {
            targetPictureBox(pb, 0);
        }

        public void targetPictureBox(PictureBox pb, int index)
        {
            // Connection happens before targetPB is replaced, so a failed Connect throws and
            // leaves the previous target in place.
            if (!connected) { Connect(); }

            targetPB = pb;

        }

        private void CloseVideoSource()
        {
            if ((videoSource != null))
            {
                if (videoSource.IsRunning)
                {
                    // SignalToStop asks the capture thread to stop without waiting for it;
                    // DoEvents afterwards lets queued UI messages, such as pending frame updates,
                    // run.
                    videoSource.SignalToStop();
                    videoSource = null;
                }
            }
            connected = false;
            Application.DoEvents();
        }

        private void Connect()
        {

            try
            {
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                List<FilterInfo> usableDevices = new List<FilterInfo>();

                // Each device is opened once only to read its capability arrays; it qualifies only
                // if it reports at least one video and one snapshot capability.
                foreach (FilterInfo videoDevice in videoDevices)
                {
                    VideoCaptureDevice testDevice = new VideoCaptureDevice(videoDevice.MonikerString);
                    if ((testDevice.VideoCapabilities.GetLength(0) > 0) && (testDevice.SnapshotCapabilities.GetLength(0) > 0))
                        usableDevices.Add(videoDevice);

                    testDevice = null;
                    GC.Collect();
                }

                // This exception is caught below and replaced, so callers see the catch block's
                // message rather than this one.
                if (!(usableDevices.Count > 0))
                    throw new ApplicationException("Por favor conecte algun dispositivo de video!");

                DeviceExist = true;

                videoSource = new VideoCaptureDevice(usableDevices[0].MonikerString);
                videoSource.DesiredFrameSize = new System.Drawing.Size();
                // RefreshPictureBox runs on the capture thread, which is why it marshals the
                // display update with BeginInvoke.
                videoSource.NewFrame += new NewFrameEventHandler(RefreshPictureBox);
                videoSource.Start();

                connected = true;
            }
            catch (ApplicationException)
            {
                DeviceExist = false;
                throw new ApplicationException("Falha ao inicializar dispositivo de video!");
            }
        }

        private void RefreshPictureBox(object sender, NewFrameEventArgs eventArgs)
        {

            // The event's frame belongs to the capture source and is only valid during the
            // callback, hence the clone, which is disposed once the scaled copy exists.
            Bitmap frame = (Bitmap)eventArgs.Frame.Clone();
            PictureBox pb = targetPB;
            Bitmap b = ResizeBitmap(frame, pb.Width, pb.Height);
            frame.Dispose();
            // currentFrame and targetPB.Image share one bitmap, so a caller that disposes the
            // result of grabFrame() also disposes the image on screen. Both are set on the UI thread,
            // where the previous frame is disposed once replaced.
            pb.BeginInvoke(new MethodInvoker(delegate
            {
                Bitmap old = currentFrame;
                currentFrame = b;
                pb.Image = b;
                if (old != null)
                    old.Dispose();
                newFrameAvaiable handler = newFrame;
                if (handler != null)
                    handler();
            }));
        }

        /// <summary>
        /// Stretches to exactly nWidth by nHeight without keeping aspect ratio, so a 640x480 frame
        /// in a 201x165 box becomes 201x165; the caller owns the result.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
        {
            Bitmap result = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(b, 0, 0, nWidth, nHeight);
            }
            return result;
        }

        public Bitmap grabFrame()
        {
            return currentFrame;
        }

        public void grabFrame(PictureBox pb)
        {
            // Draws a separate scaled copy, so pb does not share currentFrame; at least one frame
            // must have arrived first.
            Bitmap visualBitmap = ResizeBitmap(currentFrame, pb.Width, pb.Height);
            pb.Image = visualBitmap;
        }

        public void closeConnection()
        {
            CloseVideoSource();
        }

        public void saveFile(PictureBox pb)
        {

        }

        public void saveFile(string Path)
        {

        }

        private void ZenraTix_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Any child control being removed stops capture.
            CloseVideoSource();
        }
    }
}

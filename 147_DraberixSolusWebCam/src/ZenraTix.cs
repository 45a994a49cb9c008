/*
 * A WinForms user control that opens the first DirectShow video input device reporting any video
 * or snapshot capability and shows its frames stretched to a target picture box. Calling
 * targetPictureBox connects when not connected and records the box. Each frame arrives on the
 * capture thread, is copied and resized there, and is then handed to the UI thread through
 * BeginInvoke. On the UI thread it replaces currentFrame and the box image and notifies newFrame2
 * subscribers. CloseVideoSource ends capture and clears connected, reached from closeConnection,
 * Dispose, the finalizer and removal of a child control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;
using AForge.Video.DirectShow;
using System.Collections.Generic;

namespace Draberix.Solus.WebCam
{
    public class ZenraTix : System.Windows.Forms.UserControl
    {
        public Bitmap currentFrame;
        private newFrameAvaiable newFrame;
        private PictureBox targetPB;
        private FilterInfoCollection videoDevices;

        /// <summary>
        /// Each accessor retries its combine or remove until the compare-exchange finds newFrame
        /// unchanged since it was read, so two threads subscribing at once cannot overwrite each
        /// other's handler.
        /// </summary>
        public event newFrameAvaiable newFrame2
        {
            add
            {
                newFrameAvaiable newAvaiable;
                newFrameAvaiable old;

                do
                {
                    old = newFrame;
                    newAvaiable = (newFrameAvaiable)Delegate.Combine(old, value);
                }
                while (old != System.Threading.Interlocked.CompareExchange(ref newFrame, newAvaiable, old));
            }
            remove
            {
                newFrameAvaiable oldFrame;
                newFrameAvaiable old;

                do
                {
                    old = newFrame;
                    oldFrame = (newFrameAvaiable)Delegate.Remove(old, value);
                }
                while (old != System.Threading.Interlocked.CompareExchange(ref newFrame, oldFrame, old));
            }
        }

        /// <summary>
        /// Handlers get no arguments; they read the new frame through currentFrame or grabFrame.
        /// </summary>
        public delegate void newFrameAvaiable();

        private System.ComponentModel.IContainer components = null;

        public bool connected = false;
        private bool DeviceExist = false;
        private VideoCaptureDevice videoSource = null;

        public ZenraTix()
        {
            InitializeComponent();
        }

        public void closeConnection()
        {
            CloseVideoSource();
        }

        /// <summary>
        /// videoSource is only cleared when it is still running, and SignalToStop does not wait for
        /// the capture thread, so a frame handler may still run afterwards. DoEvents processes
        /// pending UI messages such as queued frame updates.
        /// </summary>
        private void CloseVideoSource()
        {
            if (videoSource != null)
                if (videoSource.IsRunning)
                {
                    videoSource.SignalToStop();
                    videoSource = null;
                }
            this.connected = false;

            Application.DoEvents();
        }

        /// <summary>
        /// Builds a fresh device list on every call and skips devices whose video and snapshot
        /// capability arrays are both empty; with two devices where only the second reports
        /// capabilities, the second is opened. Only ApplicationException is caught, and its message
        /// is replaced with a generic failure message.
        /// </summary>
        private void Connect()
        {
            try
            {
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

                List<FilterInfo> devices = new List<FilterInfo>();

                foreach (FilterInfo device in videoDevices)
                {
                    VideoCaptureDevice VideoSource = new VideoCaptureDevice(device.MonikerString);
                    int framesizes = VideoSource.VideoCapabilities.GetLength(0);
                    int snapshotsizes = VideoSource.SnapshotCapabilities.GetLength(0);

                    if (framesizes > 0 || snapshotsizes > 0)
                    {
                        devices.Add(device);
                    }

                    VideoSource = null;
                    GC.Collect();
                }

                if (0 == devices.Count)
                {
                    throw new ApplicationException("Por favor conecte algum dispositivo de video!");
                }

                this.DeviceExist = true;

                videoSource = new VideoCaptureDevice(devices[0].MonikerString);

                this.videoSource.DesiredFrameSize = new Size();

                // The frame handler is attached before Start, so the first delivered frame is
                // handled.
                this.videoSource.NewFrame += new NewFrameEventHandler(RefreshPictureBox);
                this.videoSource.Start();

                this.connected = true;
            }
            catch (ApplicationException)
            {
                this.DeviceExist = false;
                throw new ApplicationException("Falha ao inicializar dispositivo de video!");
            }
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


        /// <summary>
        /// The finalizer stops capture the same way as Dispose and closeConnection.
        /// </summary>
        ~ZenraTix()
        {
            CloseVideoSource();
        }

        /// <summary>
        /// Returns the bitmap currently shown in the box, not a copy; the next frame disposes it.
        /// </summary>
        public Bitmap grabFrame()
        {
            return currentFrame;
        }
        /// <summary>
        /// Does nothing until a first frame has arrived; otherwise gives pb its own new bitmap
        /// sized to pb.
        /// </summary>
        public void grabFrame(System.Windows.Forms.PictureBox pb)
        {
            Bitmap bitPB = null;
            Bitmap frame = this.currentFrame;
            if (frame == null)
                return;
            bitPB = ResizeBitmap(frame, pb.Width, pb.Height);
            pb.Image = bitPB;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ZenraTix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ZenraTix";
            this.Size = new System.Drawing.Size(201, 165);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.ZenraTix_ControlRemoved);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs on the capture thread, not the UI thread; currentFrame and the picture box image
        /// are set on the UI thread.
        /// </summary>
        private void RefreshPictureBox(object sender, NewFrameEventArgs eventArgs)
        {
            // Copying the frame gives this handler a bitmap it owns; the copy is disposed once the
            // resized bitmap exists.
            Bitmap frame = (Bitmap)eventArgs.Frame.Clone();
            PictureBox pb = this.targetPB;
            Bitmap b = ResizeBitmap(frame, pb.Width, pb.Height);
            frame.Dispose();
            // The previous frame is disposed once replaced.
            pb.BeginInvoke(new MethodInvoker(delegate
            {
                // The swap runs on the UI thread, so the old bitmap is disposed only after the box
                // has been given the new one.
                Bitmap old = this.currentFrame;
                this.currentFrame = b;
                pb.Image = b;
                if (old != null)
                    old.Dispose();
                newFrameAvaiable handler = this.newFrame;
                if (handler != null)
                    handler();
            }));
        }

        /// <summary>
        /// Stretches without keeping aspect ratio, for example 640x480 drawn into 201x165; the
        /// caller owns the returned bitmap.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
        {
            Bitmap result = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(b, 0, 0, nWidth, nHeight);
            return result;
        }

        public void saveFile(string Path)
        {

        }

        public void saveFile(System.Windows.Forms.PictureBox pb)
        {

        }

        /// <summary>
        /// Removing any child control from this control stops capture.
        /// </summary>
        private void ZenraTix_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            CloseVideoSource();
        }

        public void targetPictureBox(System.Windows.Forms.PictureBox pb)
        {
            // The overload without an index passes 0.
            targetPictureBox(pb, 0);
        }
        public void targetPictureBox(System.Windows.Forms.PictureBox pb, int index)
        {

            // connected is reset when the video source closes, so a call after closeConnection
            // connects again; otherwise later calls only change the target box.
            if (!this.connected)
            {
                this.Connect();
            }

            // If Connect throws, the exception leaves before this line, so the previous target
            // stays.
            this.targetPB = pb;
        }
    }
}

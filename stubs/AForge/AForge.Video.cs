// Stand-in for AForge.Video / AForge.Video.DirectShow (webcam capture, not served): one generated camera whose frames are drawn images.
using System;
using System.Collections;
using System.Drawing;
using System.Threading;

namespace AForge.Video
{
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame) { Frame = frame; }
        public Bitmap Frame { get; private set; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}

namespace AForge.Video.DirectShow
{
    using AForge.Video;

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string moniker) { Name = name; MonikerString = moniker; }
        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    public class FilterInfoCollection : CollectionBase
    {
        /// <summary>
        /// Only the video input category gets a device, one generated camera whatever is installed;
        /// AForge lists the real DirectShow devices of the category.
        /// </summary>
        public FilterInfoCollection(Guid category)
        {
            if (category == FilterCategory.VideoInputDevice)
                InnerList.Add(new FilterInfo("Generated camera", "@device:standin:camera0"));
        }
        public FilterInfo this[int index] { get { return (FilterInfo)InnerList[index]; } }
    }

    public class VideoCapabilities
    {
        public VideoCapabilities(Size frameSize) { FrameSize = frameSize; }
        public Size FrameSize { get; private set; }
    }

    public class VideoCaptureDevice
    {
        private Thread thread;
        private volatile bool stop;

        public VideoCaptureDevice(string deviceMoniker) { Source = deviceMoniker; }
        public string Source { get; private set; }
        public VideoCapabilities[] VideoCapabilities { get { return new[] { new VideoCapabilities(new Size(320, 240)) }; } }
        public VideoCapabilities[] SnapshotCapabilities { get { return new[] { new VideoCapabilities(new Size(320, 240)) }; } }
        /// <summary>
        /// Stored but never read: frames stay 320×240, whereas AForge asks the device for this size
        /// when it starts.
        /// </summary>
        public Size DesiredFrameSize { get; set; }
        public event NewFrameEventHandler NewFrame;
        public bool IsRunning { get { return thread != null && thread.IsAlive; } }

        public void Start()
        {
            if (IsRunning) return;
            stop = false;
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        public void SignalToStop() { stop = true; }

        private void Run()
        {
            int n = 0;
            // As a camera does, the first frame comes one frame interval after the start.
            Thread.Sleep(100);
            while (!stop)
            {
                using (Bitmap frame = new Bitmap(320, 240))
                {
                    using (Graphics g = Graphics.FromImage(frame))
                    {
                        g.Clear(Color.FromArgb(40, 80 + (n * 7) % 150, 120));
                        g.FillEllipse(Brushes.Bisque, 110, 50, 100, 130);
                        g.DrawString(DateTime.Now.ToString("HH:mm:ss") + " #" + n, SystemFonts.DefaultFont, Brushes.White, 5, 5);
                    }
                    NewFrameEventHandler h = NewFrame;
                    if (h != null) h(this, new NewFrameEventArgs(frame));
                }
                n++;
                Thread.Sleep(100);
            }
        }
    }
}

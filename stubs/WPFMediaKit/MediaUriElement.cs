// Stands in for WPFMediaKit (DirectShow player controls): MediaUriElement, MediaState, VideoRendererType, called members only.
using System;

namespace WPFMediaKit.DirectShow.MediaPlayers
{
    public enum MediaState { Manual, Play, Stop, Close, Pause }
    public enum VideoRendererType { VideoMixingRenderer9, EnhancedVideoRenderer }
}

namespace WPFMediaKit.DirectShow.Controls
{
    using WPFMediaKit.DirectShow.MediaPlayers;

    /// <summary>A video element played through WPF's MediaElement.</summary>
    public class MediaUriElement : System.Windows.Controls.MediaElement
    {
        /// <summary>
        /// Only stored here, so playback always goes through WPF's MediaElement; WPFMediaKit builds
        /// its DirectShow graph with the chosen renderer.
        /// </summary>
        public VideoRendererType VideoRenderer { get; set; }
        public new MediaState LoadedBehavior
        {
            get { return (MediaState)Enum.Parse(typeof(MediaState), base.LoadedBehavior.ToString()); }
            set { base.LoadedBehavior = (System.Windows.Controls.MediaState)Enum.Parse(typeof(System.Windows.Controls.MediaState), value.ToString()); }
        }
        public new MediaState UnloadedBehavior
        {
            get { return (MediaState)Enum.Parse(typeof(MediaState), base.UnloadedBehavior.ToString()); }
            set { base.UnloadedBehavior = (System.Windows.Controls.MediaState)Enum.Parse(typeof(System.Windows.Controls.MediaState), value.ToString()); }
        }
    }
}

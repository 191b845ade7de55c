// Stand-in for UnityEngine.Video (Unity engine): VideoPlayer, VideoClip and their enums; playback state kept as set, no video is decoded.
namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1
    }

    public enum VideoAudioOutputMode
    {
        None = 0,
        AudioSource = 1,
        Direct = 2,
        APIOnly = 3
    }

    public class VideoClip : Object
    {
        // A placeholder clip holds no frames.
        public double length { get { return 0d; } }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer aSource);

        public event EventHandler prepareCompleted;

        public VideoSource source { get; set; } = VideoSource.VideoClip;
        public string url { get; set; }
        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public double time { get; set; }
        public long frame { get; set; } = -1;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isPrepared { get; private set; }

        public double length { get { return source == VideoSource.VideoClip && clip != null ? clip.length : 0d; } }

        /// <summary>
        /// Preparing finishes at once, and prepareCompleted fires inside this call; Unity prepares
        /// in the background and raises the event later.
        /// </summary>
        public void Prepare()
        {
            if (!isPrepared)
            {
                isPrepared = true;
                prepareCompleted?.Invoke(this);
            }
        }

        public void Play()
        {
            Prepare();
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            isPlaying = false;
            isPaused = true;
        }

        // Stops, rewinds and releases the prepared video.
        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
            isPrepared = false;
            time = 0d;
            frame = -1;
        }
    }
}

/*
 * Streams a booth's looping video onto a mesh while the local player stands in this object's
 * trigger. Init must run before any trigger event, since both handlers use the stored video object
 * and renderer. On enter it adds or reuses an AudioSource and VideoPlayer, seeks to the saved time
 * and shows the mesh. On exit it saves the time, destroys both components and hides the mesh.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class BoothVideo : MonoBehaviour
{
    public GameObject videoPlayerObject;
    public MeshRenderer meshRenderer;
    /// <summary>
    /// The player currently inside; comparing against it keeps a repeated enter event from
    /// rebuilding playback.
    /// </summary>
    private GameObject occupant;
    /// <summary>
    /// Position in seconds saved on exit; it starts at 0, so a first visit plays from the start and
    /// later visits resume.
    /// </summary>
    private double videoTime;
    private string videoURL;

    public void Init(int _boothID, int _videoID, GameObject _video)
    {
        // For booth 4 and video 2 the path ends in /Booth/4/Video2.mp4.
        videoURL = "https://media.example/Content/Conference/1/Booth/" + _boothID + "/Video" + _videoID + ".mp4";
        videoPlayerObject = _video;
        meshRenderer = videoPlayerObject.GetComponent<MeshRenderer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            // Without a local player there is no name to look up, so the event is ignored.
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() == null){ return; }
            
            Transform player = Utilities.SearchUp(other.gameObject.transform, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer().name);
            
            if (player != null && player.gameObject != occupant)
            {
                occupant = player.gameObject;

                AudioSource audioSource = videoPlayerObject.GetComponent<AudioSource>();
                if (audioSource == null) { audioSource = videoPlayerObject.AddComponent<AudioSource>(); }
                // This AudioSource is fully 3D and fades linearly from full volume at distance 0
                // to silence at 1.55 units.
                audioSource.spatialBlend = 1.0f;
                audioSource.rolloffMode = AudioRolloffMode.Linear;
                audioSource.minDistance = 0.0f;
                audioSource.maxDistance = 1.55f;
                audioSource.volume = .75f;

                VideoPlayer videoPlayer = videoPlayerObject.GetComponent<VideoPlayer>();
                if (videoPlayer == null) { videoPlayer = videoPlayerObject.AddComponent<VideoPlayer>(); }

                videoPlayer.source = VideoSource.Url;
                videoPlayer.url = videoURL;
                videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
                videoPlayer.isLooping = true;

                if (!videoPlayer.isPlaying)
                {
                    videoPlayer.Play();
                    videoPlayer.time = videoTime;
                }
                meshRenderer.enabled = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (occupant != null && other.gameObject.name == "IXTELIXPlayerCenterCollider" && Utilities.SearchUp(other.gameObject.transform, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer().name) != null)
        {
            VideoPlayer _videoPlayer = videoPlayerObject.GetComponent<VideoPlayer>();
            // Read before Destroy so that the next enter can resume from this point.
            videoTime = _videoPlayer.time;
            Destroy(_videoPlayer);
            Destroy(videoPlayerObject.GetComponent<AudioSource>());
            meshRenderer.enabled = false;
            occupant = null;
        }
    }
}

/*
 * Plays a video by URL. Execute runs the base step, finds the job site object named by Parent,
 * takes the first VideoPlayer on it or its children, sets its url and starts playback.
 */
using UnityEngine;
using UnityEngine.Video;

public class LoadMovieCommand : AbstractCommand
{
    private LoadMovieParameter mSettings;

    public LoadMovieCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as LoadMovieParameter;
    }

    public override void Execute()
    {
        base.Execute();
        LoadMovie();
    }

    private void LoadMovie()
    {
        VideoPlayer lPlayer = Jobsite.Instance.FindGameObjectInJobSite(mSettings.Parent).GetComponentInChildren<VideoPlayer>();
        lPlayer.url = mSettings.URL;
        lPlayer.Play();
    }
}

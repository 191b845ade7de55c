using UnityEngine;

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
    }
}

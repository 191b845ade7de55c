/// <summary>
/// Hands its SkyboxParameter to the SkyboxHandler singleton on Execute; mParam is null when another
/// parameter type is passed in. Undo only runs the base undo and leaves the loaded skybox in place.
/// </summary>
public class AddSkyboxCommand : AbstractCommand
{
    private SkyboxParameter mParam = null;

    public AddSkyboxCommand(AbstractParameter aSkyboxParameter)
        : base(aSkyboxParameter)
    {
        mParam = aSkyboxParameter as SkyboxParameter;
    }

    public override void Execute()
    {
        base.Execute();
        IXTELIXSingleton<SkyboxHandler>.Instance.LoadSkybox(mParam);
    }

    private void OnBundleLoaded(string aURL, UnityEngine.AssetBundle aBundle)
    {
    }

    public override void Undo()
    {
        base.Undo();
    }
}

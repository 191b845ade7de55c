/*
 * Places the scene's sun light. The light is found by name in a field initializer when the command
 * is created. Execute moves it to (PositionX, 0, PositionZ), aims it at the origin, then replaces
 * the pitch with Angle and keeps the yaw from the aim.
 */
using UnityEngine;

/// <summary>
/// Interpretation of Command Pattern
/// This Command sets the sun's position.
/// </summary>
internal class SetSunPositionCommand : AbstractCommand
{

    Light mSun = GameObject.Find("Sun_LightObject").GetComponent<Light>();
    private Vector3 mRelativePosition;
    private SunPositionParameter mSunParam;


    public SetSunPositionCommand(AbstractParameter aParam) : base(aParam)
    {
        mSunParam = aParam as SunPositionParameter;
    }
    public override void Execute()
    {
        base.Execute();
        mSun.transform.position = new Vector3(mSunParam.PositionX, 0f, mSunParam.PositionZ);
        mRelativePosition = new Vector3(0, 0, 0) - mSun.transform.position;
        // At position (10, 0, 0) the direction to the origin is (-10, 0, 0), which gives yaw 270
        // and pitch 0 before Angle overwrites the pitch.
        mSun.transform.rotation = Quaternion.LookRotation(mRelativePosition);
        mSun.transform.eulerAngles = new Vector3(mSunParam.Angle, mSun.transform.eulerAngles.y, mSun.transform.eulerAngles.z);
    }


    public override void Undo()
    {
        base.Undo();
    }


}

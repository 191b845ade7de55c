/*
 * Applies changes to every SupportLinesLogic in the loaded scenes, found fresh on each call:
 * either refreshing all line ends, or, for lines at or above the Load coupling level, raising each
 * line's first point by a vertical amount and rebuilding its cylinder.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SupportLinesManager : IXTELIXSingleton<SupportLinesManager>
{

    public void UpdateAllLineEnds()
    {
        SupportLinesLogic[] supportLines = FindObjectsOfType<SupportLinesLogic>();


        foreach (SupportLinesLogic line in supportLines)
        {
            line.UpdateAllLineEnds();
        }
    }

    public void UpdateLinesOnLoad(float amount)
    {
        SupportLinesLogic[] supportLines = FindObjectsOfType<SupportLinesLogic>();

        for (int j = 0; j < supportLines.Length; j++)
        {
            if (supportLines[j].GetLevel() >= (int)CranePartLogic.CraneCouplingType.Load)
            {
                for (int i = 0; i < supportLines[j].Lines.Count; i++)
                {
                    // Only y changes: with amount 0.5, a first point at (1, 2, 3) moves to (1,
                    // 2.5, 3).
                    Vector3 oldPos = supportLines[j].Lines[i].GetPosition1();
                    supportLines[j].Lines[i].SetPosition1(new Vector3(oldPos.x, oldPos.y + amount, oldPos.z));

                    supportLines[j].Lines[i].UpdateCylinderBetweenPoints(true, amount);
                }
            }
        }
    }
}

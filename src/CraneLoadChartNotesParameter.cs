/*
 * Parameter with no fields beyond the inherited ClassType and CommandType.
 */
using UnityEngine;

public class CraneLoadChartNotesParameter : AbstractParameter
{
    public CraneLoadChartNotesParameter() 
    {   
    }
}

/*
 * Plain data for an AddBoomConfig line: crane ID, index, description, boom length and eight
 * section values, each left at its type default unless set.
 */
using System;
using UnityEngine;

public class AddBoomConfigParameter : AbstractParameter
{
    public string CraneID;
    public int Index;
    public string Description;
    public float BoomLength;
    public float Section1;
    public float Section2;
    public float Section3;
    public float Section4;
    public float Section5;
    public float Section6;
    public float Section7;
    public float Section8;

    public AddBoomConfigParameter() 
    {   
    }
}

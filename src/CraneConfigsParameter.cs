/*
 * Parameter holding twenty string fields named _1 through _20; the constructor adds nothing to the
 * base, which records the runtime type name, so every field stays null unless deserialization
 * assigns it.
 */
using UnityEngine;

public class CraneConfigsParameter : AbstractParameter
{
    #region common
    public string _1;
    public string _2;
    public string _3;
    public string _4;
    public string _5;
    public string _6;
    public string _7;
    public string _8;
    public string _9;
    public string _10;
    public string _11;
    public string _12;
    public string _13;
    public string _14;
    public string _15;
    public string _16;
    public string _17;
    public string _18;
    public string _19;
    public string _20;
    #endregion

    public CraneConfigsParameter() 
    {   
    }
}

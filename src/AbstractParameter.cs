/*
 * Base for command parameters; each constructor call records the runtime type name in ClassType.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AbstractParameter
{
	public string ClassType;
	public string CommandType;

	public AbstractParameter ()
	{
		ClassType = this.GetType ().ToString ();
	}

}

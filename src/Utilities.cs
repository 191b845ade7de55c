using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System;
using System.Globalization;


public static class Utilities
{
	public static int uniqueID = 0;	// IDs needed when copying items to add to scene traffic

	// Search node and its parents for an object of the given name
	public static Transform SearchUp(this Transform child, string name)
	{
		if(child.gameObject.name == name)
			return child;
		else if(child.parent != null)
			return SearchUp(child.parent, name);
		else
			return null;
	}

	// Search node and its parents for the child of an object of the given name
	public static Transform SearchUpForChildofParent(Transform child, string name)
	{
		if (child.parent != null && child.parent.gameObject.name == name)
			return child;
		else if(child.parent != null)
			return SearchUpForChildofParent(child.parent, name);
		else
			return null;
	}
	// Search node and its children for an object of the given name
	public static GameObject SearchDownForChild(this Transform parent, string name, bool contains = false)
	{
		int i;
		for(i=0; i < parent.childCount; i++)
		{
			if(parent.GetChild(i).name == name || (contains && parent.GetChild(i).name.Contains(name)))
			{
				return parent.GetChild(i).gameObject;
			}
			GameObject found = SearchDownForChild(parent.GetChild(i), name, contains);
			if(found != null)
			{
				return found;
			}
		}
		return null;
	}


	// Search crane and its childen for an object of the given name
	public static GameObject SearchDownInCrane(string craneID, string name)
	{
		return SearchDownForChild(GetCraneGameObject(craneID).transform, name);
	}


	// Search node and its first level children for an object of the given name
	public static GameObject SearchAtLevel(Transform parent, string name)
	{
		int i;
		for(i=0; i < parent.childCount; i++)
		{
			if(parent.GetChild(i).name == name)
			{
				return parent.GetChild(i).gameObject;
			}
		}
		return null;
	}

	// Retrieves the crane ID from a string that has the form C[ID] or C[ID]_L[Level]
	public static int GetCraneID(string objectName)
	{
		if(objectName.Contains("_L") && objectName[0] == 'C')
		{
			string[] parts = objectName.Split('_');
			parts[0] = parts[0].Replace("C", "");
			int id = int.Parse(parts[0]);
			return id;
		}
		else
		{
			return int.Parse(objectName.Replace("C", ""));
		}
	}

	// Finds the parent crane of the child object by recursively search up its parents
	public static int FindCraneParent(Transform child)
	{
		if(child.gameObject.name.Contains("_L") && child.gameObject.name[0] == 'C')
		{
			string[] parts = child.gameObject.name.Split('_');
			parts[0] = parts[0].Replace("C", "");
			
			if(IsAllDigits(parts[0]))
			{
				int id = int.Parse(parts[0]);
				return id;
			}
			else if(child.parent != null && !child.parent.gameObject.name.Contains("Jobsite"))
			{
				return FindCraneParent(child.parent);
			}
		}
		else if(child.parent != null && !child.parent.gameObject.name.Contains("Jobsite"))
		{
			return FindCraneParent(child.parent);
		}
		if(child.gameObject.name.Contains("C"))
		{
			string id = child.gameObject.name.Replace("C", "");
			
			if(IsAllDigits(id))
			{
				int intID = int.Parse(id);
				return intID;
			}
		}
		return 0; //0 is not a valid ID, so this could be used to signal no crane id trace
	}

	// Checks if a string is all numbers
	public static bool IsAllDigits(string s)
	{
		foreach (char c in s)
		{
			if (!Char.IsDigit(c))
				return false;
		}
		return true;
	}

	// Finds the parent level of the child object by recursively search up its parents
	public static string FindLevelParent(Transform child)
	{
		if(child.gameObject.name.Contains("_L"))
		{
			return child.gameObject.name;
		}
		else if(child.parent != null)
		{
			return FindLevelParent(child.parent);
		}
		return "";
	}

	// Finds the parent load of the child object by recursively search up its parents
	public static string FindLoadParent(Transform child)
	{
		if(child.gameObject.name.Contains("_L18"))
		{
			return child.gameObject.name;
		}
		else if(child.parent != null)
		{
			return FindLoadParent(child.parent);
		}
		return "";
	}

	// Finds the level ID of the child object by recursively search up its parents
	public static int FindLevelParentID(Transform child)
	{
		if(child.gameObject.name.Contains("_L"))
		{
			string[] splitName = child.gameObject.name.Split('_');
			int id = int.Parse(System.Text.RegularExpressions.Regex.Replace(splitName[1], "[^0-9]", ""));
			return id;
		}
		else if(child.parent != null)
		{
			return FindLevelParentID(child.parent);
		}
		return -1;
	}

	// Determines if collisions between this object and other objects are ignored
	public static bool ShouldIgnoreCollisions(Transform child)
	{
		if(child.gameObject.tag == "IgnoreCollisions")
			return true;
		else if(child.parent.gameObject.tag == "IgnoreCollisions")	// Col rear/front
			return true;
		else
			return false;
	}

	// Finds the crane of given name (C[ID] or C[ID]_L[Level])
	public static GameObject GetCraneGameObject(string craneID)
	{
		return GameObject.Find(craneID);
	}

	// Destroys the given object
	public static void DestroyObject(GameObject obj)
	{
		if(obj != null)
			MonoBehaviour.Destroy(obj);
	}

	// Destroys the given object immediately
	public static void DestroyObjectImmediate(GameObject obj)
	{
		if(obj != null)
			MonoBehaviour.DestroyImmediate(obj);
	}

	// Destroys all the objects in the given list
	public static void DestroyObjectList(List<GameObject> objs)
	{
		for(int i=0; i < objs.Count; i++)
		{
			DestroyObject(objs[i]);
		}
		objs.Clear();
	}

	// Destroys all the children of the given object
	public static void DestroyChildren(Transform parent)
	{
		List<GameObject> objectList = new List<GameObject>();

		foreach(Transform child in parent)
		{
			objectList.Add(child.gameObject);
		}

		for(int i=0; i < objectList.Count; i++)
		{
			DestroyObject(objectList[i]);
		}
	}

	// Gets a copy of all the fields of the current component
	public static T GetCopyOf<T>(this Component comp, T other) where T : Component
	{
		Type type = comp.GetType();
		if (type != other.GetType()) return null; // type mis-match
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Default | BindingFlags.DeclaredOnly;
		PropertyInfo[] pinfos = type.GetProperties(flags);
		foreach (var pinfo in pinfos)
		{
			if (pinfo.CanWrite)
			{
				try
				{
					pinfo.SetValue(comp, pinfo.GetValue(other, null), null);
				}
				catch { } // In case of NotImplementedException being thrown. For some reason specifying that exception didn't seem to catch it, so I didn't catch anything specific.
			}
		}
		FieldInfo[] finfos = type.GetFields(flags);
		foreach (var finfo in finfos)
		{
			finfo.SetValue(comp, finfo.GetValue(other));
		}
		return comp as T;
	}


	// Adds a copy of the extentions' component
	public static T AddComponent<T>(this GameObject go, T toAdd) where T : Component
	{
		// Ensure it doesn't add multiple of the same
		// component, simply returns the object
		T comp = go.GetComponent<T>();
		if (comp != null) return comp;
		// Apply
		return go.AddComponent<T>().GetCopyOf(toAdd);
	}

	// Finds the object with the given description attached, with the given crane id.
	public static GameObject FindObjectByDescription(string description, string craneID)
	{
		int id = GetCraneID(craneID);
		return FindObjectByDescription(description, id);
	}

	// Finds the object with the given description attached, with the given crane id.
	public static GameObject FindObjectByDescription(string description, int craneID)
	{
		Description[] descriptions = GameObject.FindObjectsOfType<Description>();
		for(int i=0; i < descriptions.Length; i++)
		{
			if(descriptions[i].description == description && Utilities.FindCraneParent(descriptions[i].gameObject.transform) == craneID)
			{
				return descriptions[i].gameObject;
			}
		}
		return null;
	}

	// Finds the object with the given description attached
	public static GameObject FindObjectByDescription(string description)
	{
		Description[] descriptions = GameObject.FindObjectsOfType<Description>();
		for(int i = 0; i < descriptions.Length; i++)
		{
			if(descriptions[i].description == description)
			{
				return descriptions[i].gameObject;
			}
		}
		return null;
	}

	// Finds the object with the given description attached, with the given crane id, where all items have the desired description (finds highest level parent
	//  that has the same description as the current object)
	//! Returns null if a description component does not exist in the crane attached to
	public static GameObject FindObjectByDescriptionHighestLevel(string description, int craneID)
	{
		Description[] descriptions = GameObject.FindObjectsOfType<Description>();
		GameObject obj = null;
		for (int i = 0; i < descriptions.Length; i++)
		{
			if (descriptions[i].description == description && Utilities.FindCraneParent(descriptions[i].gameObject.transform) == craneID)
			{
				obj = descriptions[i].gameObject;
				break;
			}
		}

		if(obj != null && obj.transform.parent != null && Utilities.HasDescription(obj.transform.parent.gameObject, description))
			obj = obj.transform.parent.gameObject;

		return obj;
	}

	// Finds the object with the given description attached, within the given objects
	public static GameObject FindObjectByDescription(GameObject[] objs, string description)
	{
		for (int i = 0; i < objs.Length; i++)
		{
			//Find all the entries with the descripton there
			Description levelTag = objs[i].GetComponent(typeof(Description)) as Description;
			if(levelTag.description == description)
			{
				return levelTag.gameObject;
			}
		}

		return null;
	}

	// Finds all objects with the given description attached
	public static List<GameObject> FindAllObjectsByDescription(string description)
	{
		List<GameObject> allObjects = new List<GameObject>();

		//Gets all the objects of the given type, which in our case is the description component.
		Description[] descriptions = GameObject.FindObjectsOfType<Description>();
		for (int i = 0; i < descriptions.Length; i++)
		{
			if(descriptions[i].description == description)
			{
				allObjects.Add(descriptions[i].gameObject);
			}
		}
		
		return allObjects;
	}

	// Finds all objects with the given description attached, within the given objects
	public static List<GameObject> FindAllObjectsByDescription(GameObject[] objs, string description)
	{
		List<GameObject> levelEntries = new List<GameObject>();
		for (int i = 0; i < objs.Length; i++)
		{
			//Find all the entries with the descripton there
			Description levelTag = objs[i].GetComponent(typeof(Description)) as Description;
			if(levelTag.description == description)
			{
				levelEntries.Add(levelTag.gameObject);
			}
		}
		
		return levelEntries;
	}

	// Finds all objects whose description contains the given text, within the given objects
	public static List<GameObject> FindAllObjectsContainDescription(GameObject[] objs, string description)
	{
		List<GameObject> levelEntries = new List<GameObject>();
		for (int i = 0; i < objs.Length; i++)
		{
			//Find all the entries with the descripton there
			Description levelTag = objs[i].GetComponent(typeof(Description)) as Description;
			if(levelTag.description.Contains(description))
			{
				levelEntries.Add(levelTag.gameObject);
			}
		}
		
		return levelEntries;
	}

	// Finds the child at first level which has the given description
	public static GameObject FindObjectByDescriptionAtLevel(GameObject obj, string description)
	{
		for(int i=0; i < obj.transform.childCount; i++)
		{
			if(HasDescription(obj.transform.GetChild(i).gameObject, description))
			{
				return obj.transform.GetChild(i).gameObject;
			}
		}
		return null;
	}

	// Checks if the object has a Description component of the given description
	public static bool HasDescription(GameObject obj, string _description)
	{
		Description description = obj.GetComponent<Description>();
		if(description == null)
			return false;
		if(description.description != _description)
			return false;
		return true;
	}


	// Gets the rigidbody of the given object, adding it if it doesn't yet exist. Freezes all rotation/position if specified
	public static Rigidbody GetRigidBody(GameObject obj, bool bFreezeAll = false)
	{
		Rigidbody rbody = obj.GetComponent<Rigidbody>();
		if(rbody == null)
		{
			rbody = obj.AddComponent<Rigidbody>();
		}

		if(bFreezeAll)
		{
			rbody.constraints = RigidbodyConstraints.FreezeAll;
		}

		return rbody;
	}

	// Freezes the position of the rigidbody of the given object
	public static void FreezeRigidbody(GameObject obj)
	{
		Rigidbody rbody = obj.GetComponent<Rigidbody>();
		if(rbody != null)
		{
			rbody.constraints = RigidbodyConstraints.FreezeAll;
		}
	}

	// Unfreezes the position of the rigidbody of the given object
	public static Rigidbody UnfreezeRigidbody(GameObject obj)
	{
		Rigidbody rbody = obj.GetComponent<Rigidbody>();
		if(rbody != null)
		{
			rbody.constraints = RigidbodyConstraints.None;
		}

		return rbody;
	}

	// Checks if the object has a rigidbody
	public static bool HasRigidBody(GameObject obj)
	{
		Rigidbody rbody = obj.GetComponent<Rigidbody>();
		if (rbody != null)
		{
			return true;
		}
		return false;
	}

	// Sets the position, rotation and scale of the given object based on the given data
	public static void FindAndSetObjectLocation(string objName, Vector3 pos, Vector3 rot, Vector3 scale)
	{
		GameObject obj = GameObject.Find(objName);
		obj.transform.localPosition = pos;
		obj.transform.localEulerAngles = rot;
		obj.transform.localScale = scale;
	}

	// Sets the position, rotation and scale of the given object based on the given data
	public static void SetObjectLocation(GameObject obj, Vector3 pos, Vector3 rot, Vector3 scale)
	{
		obj.transform.localPosition = pos;
		obj.transform.localEulerAngles = rot;
		obj.transform.localScale = scale;
	}

	// Creates an object with the given data
	public static GameObject CreateObject(string objName, Vector3 pos, Vector3 rot, Vector3 scale, Transform parent = null)
	{
		GameObject obj = new GameObject(objName);
		if(parent != null)
		{
			obj.transform.parent = parent;
		}
		obj.transform.localPosition = pos;
		obj.transform.localEulerAngles = rot;
		obj.transform.localScale = scale;
		
		return obj;
	}

	// Sets the position, rotation and scale of the given object based on the given data
	public static void SetObjectTransform(GameObject obj, Vector3 pos, Vector3 rot, Vector3 scale, Transform parent = null, bool bAssignParentLast = false)
	{
		SetObjectTransform(obj.transform, pos, rot, scale, parent, bAssignParentLast);
	}

	// Sets the position, rotation and scale of the given object based on the given data
	public static void SetObjectTransform(Transform obj, Vector3 pos, Vector3 rot, Vector3 scale, Transform parent = null, bool bAssignParentLast = false)
	{
		if(parent != null && !bAssignParentLast)
		{
			obj.transform.parent = parent;
		}

		obj.transform.localPosition = pos;
		obj.transform.localEulerAngles = rot;
		obj.transform.localScale = scale;

		if(parent != null & bAssignParentLast)
		{
			obj.transform.parent = parent;
		}
	}

	// Sets position, rotation, scale of the transform to be at the same location as the given parent
	public static void SetAtOriginOfParent(Transform obj, Transform parent)
	{
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
	}

	// Copys the transform from one object to the other
	public static void CopyTransform(Transform cloneTo, Transform cloneFrom, bool bKeepParent = true)
	{
		if(bKeepParent == true)
		{
			cloneTo.transform.parent = cloneFrom.transform.parent;
		}
		cloneTo.transform.localPosition = cloneFrom.transform.localPosition;
		cloneTo.transform.localEulerAngles = cloneFrom.transform.localEulerAngles;
		cloneTo.transform.localScale = cloneFrom.transform.localScale;
	}

	// Copys the transform from one object to the other
	public static void CopyWorldTransform(Transform cloneTo, Transform cloneFrom, bool bKeepScale = false)
	{
		cloneTo.transform.position = cloneFrom.transform.position;
		cloneTo.transform.rotation = cloneFrom.transform.rotation;
		if(bKeepScale == false)
		{
			cloneTo.transform.localScale = cloneFrom.transform.localScale;
		}
	}

	// Gets the name of the member of the class from the expression
	public static string GetMemberName<T>(System.Linq.Expressions.Expression<Func<T>> memberExpression)
	{
		System.Linq.Expressions.MemberExpression expressionBody = (System.Linq.Expressions.MemberExpression)memberExpression.Body;
		return expressionBody.Member.Name;
	}

	// Goes through all children until finds the child with the given name in the parent heirarchy,
	// and tags it.
	public static void TagChildren(Transform parent, string name)
	{
		foreach(Transform child in parent)
		{
			if(child.name == name)
				child.gameObject.tag = child.gameObject.name;
			TagChildren(child, name);
		}
	}

	// Finds the booth object with the given id
	public static GameObject GetBooth(int id)
	{
		if(id < 10)
		{
			return GameObject.Find("Booth_Reference00" + id);
		}
		else
		{
			return GameObject.Find("Booth_Reference0" + id);
		}
	}


	// Finds the booth object with the given name in the given booth
	public static GameObject GetBoothObject(Transform booth, string boothObjectName)
	{
		return SearchDownForChild(booth, boothObjectName);
	}

	// Constructs a color from a color string (RGBA(1,0,0,1))
	public static Color GetColorFromString(string colorString)
	{
		// RGBA(1,0.1216712881,0.1024119789,1)
		colorString = colorString.Replace("RGBA(", "");
		colorString = colorString.Replace(")", "");

		string[] parts = colorString.Split(',');
		float red = float.Parse(parts[0], CultureInfo.InvariantCulture);
		float green = float.Parse(parts[1], CultureInfo.InvariantCulture);
		float blue = float.Parse(parts[2], CultureInfo.InvariantCulture);
		float alpha = float.Parse(parts[3], CultureInfo.InvariantCulture);
		return new Color(red, green, blue, alpha);
	}
}

/*
 * Extension helpers shared across the scene code: list popping, interface lookup over components,
 * vector and bounds arithmetic, unit and text formatting, hierarchy searches, UI event wiring and
 * zoom clamping. Most are independent one-liners. The bounds group is the exception: ComputeBounds
 * and ComputeRotatedComplexObjectBounds both recurse through ComputeBoundsRecursive, and each
 * child there is filtered by the "Remove From Bounds" tag and by GetResultForConditionList. The
 * crane checks walk up the parents through GetCrane, GetClosestCranePart and
 * BrowseHierarchyForCraneLevel, reading CraneLogic and CranePartLogic components and each part's
 * Parameter.Level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;


public static class ExtensionMethods {

    /// <summary>
    /// A filter for the bounds methods; a child is kept only when every supplied delegate returns
    /// true for it.
    /// </summary>
    public delegate Boolean ComputeConditionDelegate(GameObject aObj);

    //Gave Pop Ability to Generic Types        
    public static T Pop<T>(this List<T> aList) {
        // Removes and returns the last element, so the list works as a stack; an empty list throws
        // from the indexer before anything is removed.
        T result = aList[aList.Count - 1];
        aList.RemoveAt(aList.Count - 1);
        return result;
    }

    /// <summary>
    /// Returns every MonoBehaviour on the object whose type implements T, cast to T; a
    /// non-interface T throws SystemException.
    /// </summary>
    public static T[] GetInterfaces<T>(this GameObject gObj) {
        if (!typeof(T).IsInterface) {
            throw new SystemException("Specified type is not an interface!");
        }

        // Null components are skipped before reflection; Type.GetInterfaces also lists interfaces
        // inherited from base types, so those match too.
        return (from a in gObj.GetComponents<MonoBehaviour>()
                where a != null && a.GetType().GetInterfaces().Any(k => k == typeof(T))
                select (T)(object)a).ToArray();
    }

    public static T GetInterface<T>(this GameObject gObj) {
        // Returns the first match in component order, or the default of T (null for an interface)
        // when none implements it.
        return gObj.GetInterfaces<T>().FirstOrDefault();
    }

    public static SerializableVector2 ToSerializable(this Vector2 aVector) {
        SerializableVector2 objToUpdate = new SerializableVector2();
        objToUpdate.x = aVector.x;
        objToUpdate.y = aVector.y;
        return objToUpdate;
    }

    public static SerializableVector3 ToSerializable(this Vector3 aVector) {
        SerializableVector3 objToUpdate = new SerializableVector3();
        objToUpdate.X = aVector.x;
        objToUpdate.Y = aVector.y;
        objToUpdate.Z = aVector.z;
        return objToUpdate;
    }

    public static SerializableQuaternion ToSerializable(this Quaternion aQuaternion) {
        SerializableQuaternion objToUpdate = new SerializableQuaternion();
        objToUpdate.X = aQuaternion.x;
        objToUpdate.Y = aQuaternion.y;
        objToUpdate.Z = aQuaternion.z;
        // The quaternion's w is stored in MatrixNum, so reading it back must map MatrixNum to w.
        objToUpdate.MatrixNum = aQuaternion.w;
        return objToUpdate;
    }

    /// <summary>
    /// Component-wise division on a copy of the caller's struct; a zero divisor gives infinity or
    /// NaN by float rules, not an exception.
    /// </summary>
    public static Vector3 DivideValuesBy(this Vector3 aVec, float x, float y, float z) {
        aVec.x /= x;
        aVec.y /= y;
        aVec.z /= z;
        return aVec;
    }

    public static Vector3 DivideValuesBy(this Vector3 aVec, Vector3 aOtherVec) {
        return aVec.DivideValuesBy(aOtherVec.x, aOtherVec.y, aOtherVec.z);
    }

    /// <summary>
    /// Component-wise product: (2,3,4) with (1,0.5,2) gives (2,1.5,8).
    /// </summary>
    public static Vector3 MultiplyValuesBy(this Vector3 aVec, float x, float y, float z) {
        aVec.x *= x;
        aVec.y *= y;
        aVec.z *= z;
        return aVec;
    }

    public static Vector3 MultiplyValuesBy(this Vector3 aVec, Vector3 aOtherVec) {
        return aVec.MultiplyValuesBy(aOtherVec.x, aOtherVec.y, aOtherVec.z);
    }

    public static float HighestValue(this Vector3 aVec) {
        return aVec.HighestValue(false);
    }

    /// <summary>
    /// Largest component, optionally of absolute values: (-5,2,3) gives 3, or 5 with aAbs true.
    /// </summary>
    public static float HighestValue(this Vector3 aVec, bool aAbs) {
        return aAbs ? Mathf.Max(Mathf.Abs(aVec.x), Mathf.Abs(aVec.y), Mathf.Abs(aVec.z)) : Mathf.Max(aVec.x, aVec.y, aVec.z);
    }

    /// <summary>
    /// Adds T to this object and then, depth first, to every descendant; the child count is read
    /// once before the loop.
    /// </summary>
    public static void AddComponentToAll<T>(this GameObject aObject) where T : Component {
        aObject.AddComponent<T>();
        for (int i = aObject.transform.childCount, j = 0; j < i; j++) {
            AddComponentToAll<T>(aObject.transform.GetChild(j).gameObject);
        }
    }


    /// <summary>
    /// Returns Vector3.zero unless the object itself has CraneLogic; otherwise the world position
    /// of the first CranePartLogic in its hierarchy, the object included, whose level is 0 or 1.
    /// </summary>
    public static Vector3 GetBoundsOffsetForObject(this GameObject aObject) {
        CraneLogic wCranePart = aObject.GetComponent<CraneLogic>();
        if (wCranePart == null) {
            return Vector3.zero;
        }

        CranePartLogic wBottomPart = Array.Find(aObject.GetComponentsInChildren<CranePartLogic>(), obj => obj.Parameter.Level == 1 || obj.Parameter.Level == 0);
        return wBottomPart.transform.position;
    }

    
    /// <summary>
    /// Seeds the box at the object's position; the other overload shifts that seed by aStartOffset.
    /// </summary>
    public static Bounds ComputeBounds(this GameObject aGO, params ComputeConditionDelegate[] aConditions) {
       return ComputeBoundsRecursive(aGO, aGO.transform.position, aConditions);
    }

    public static Bounds ComputeBounds(this GameObject aGO, Vector3 aStartOffset, params ComputeConditionDelegate[] aConditions) {
        return ComputeBoundsRecursive(aGO, aGO.transform.position + aStartOffset, aConditions);
    }

    /// <summary>
    /// Builds a world-space box from the renderers in the subtree. The largest child box by size
    /// magnitude becomes the base. Other child boxes are added only when they reach out sideways,
    /// and the object's own renderer is tested the same way. Children that are tagged or that fail
    /// a condition are skipped with their whole subtree.
    /// </summary>
    private static Bounds ComputeBoundsRecursive(GameObject aGo, Vector3 aBoundsStartPos, ComputeConditionDelegate[] aConditions) {
		
        Transform wTransform            = aGo.transform;
        List<Bounds> wBoundsList        = new List<Bounds>();   

        int wChildCount                 = wTransform.childCount;

        // A zero-size seed; any child box larger than it replaces it outright, so the start
        // position is then no longer included.
        Bounds wBounds                  = new Bounds(aBoundsStartPos, Vector3.zero);
		
        for (int i = 0; i < wChildCount; i++) {
			GameObject child = wTransform.GetChild(i).gameObject;

            if(child.CompareTag("Remove From Bounds") == false && GetResultForConditionList(child, aConditions)) {
                // Each recursion passes the same start position, so every seed sits at the root's
                // position, not the child's.
                wBoundsList.Add(ComputeBoundsRecursive(child, aBoundsStartPos, aConditions));
            }
        }

        // Picks the base box; on equal magnitude the earlier child wins.
        foreach(Bounds tempBounds in wBoundsList) {
            if(tempBounds.size.magnitude > wBounds.size.magnitude) {
                wBounds = tempBounds;
            }
        }

        foreach(Bounds tempBounds in wBoundsList) {
            Vector3 wBoundsMax = tempBounds.max;
            Vector3 wBoundsMin = tempBounds.min;
            // Flattens the child's corners onto the base's center height, so only horizontal
            // overhang counts. Example: with a base spanning x -2..2 and a child spanning x 1..3,
            // the projected max lies outside, and the whole child box, height included, is
            // encapsulated. A child that is only taller than the base is not added.
            wBoundsMax.y = wBounds.center.y;
            wBoundsMin.y = wBounds.center.y;
            if(wBounds.Contains(wBoundsMax) == false || wBounds.Contains(wBoundsMin) == false) {
                wBounds.Encapsulate(tempBounds);
            }
        }

        // The object's own renderer corners are flattened onto the start position's height, not
        // the base center, and the whole renderer box is added when it sticks out sideways.
        if (aGo.GetComponent<Renderer>() != null && !aGo.CompareTag("Remove From Bounds") && GetResultForConditionList(aGo, aConditions)) {
            Vector3 wBoundsMax = aGo.GetComponent<Renderer>().bounds.max;
            Vector3 wBoundsMin = aGo.GetComponent<Renderer>().bounds.min;
            wBoundsMax.y = aBoundsStartPos.y;
            wBoundsMin.y = aBoundsStartPos.y;
            if (wBounds.Contains(wBoundsMax) == false || wBounds.Contains(wBoundsMin) == false) {
                wBounds.Encapsulate(aGo.GetComponent<Renderer>().bounds);
            }
        }

        return wBounds;
    }

    /// <summary>
    /// Like ComputeBounds, but for an object made of a low ground piece and a raised top piece. It
    /// keeps the lowest large child box, the single widest same-height overhang and the top box;
    /// the root's own renderer is not included.
    /// </summary>
    public static Bounds ComputeRotatedComplexObjectBounds(this GameObject aGO, params ComputeConditionDelegate[] aConditions) {
        return ComputeComplexBounds(aGO, aGO.transform.position, aConditions);
    }

    private static Bounds ComputeComplexBounds(GameObject aGo, Vector3 aBoundsStartPos, ComputeConditionDelegate[] aConditions) {

        Transform wTransform            = aGo.transform;
        List<Bounds> wBoundsList        = new List<Bounds>();
        int wChildCount                 = wTransform.childCount;
        Bounds wBounds                  = new Bounds(aBoundsStartPos, Vector3.zero);
        // Stays the zero-size box at the start position if no child qualifies; it is encapsulated
        // at the end regardless, which then pulls the start position into the result.
        Bounds wTopPartBounds           = new Bounds(aBoundsStartPos, Vector3.zero);

        for (int i = 0; i < wChildCount; i++) {
            Transform child = wTransform.GetChild(i);

            if (child.CompareTag("Remove From Bounds") == false && GetResultForConditionList(child.gameObject, aConditions)) {
                wBoundsList.Add(ComputeBoundsRecursive(child.gameObject, aBoundsStartPos, aConditions));
            }
        }

        //Assume Most Complicated Shape is Ground Occupation shape
        //         | \____| Like this)

        foreach(Bounds tempBounds in wBoundsList) {
            // A child becomes the ground box only if it is both larger and lower-centered than the
            // current one, so the first candidate must lie below the start position. Otherwise it
            // can become the top box when at least as large and higher-centered. Results depend on
            // child order.
            if(tempBounds.size.magnitude > wBounds.size.magnitude && tempBounds.center.y < wBounds.center.y) {
                wBounds = tempBounds;
            } else if(tempBounds.size.magnitude >= wTopPartBounds.size.magnitude && tempBounds.center.y > wTopPartBounds.center.y) {
                wTopPartBounds = tempBounds;
            }
        }

        // Removes the ground box by value so it is not compared with itself below.
        wBoundsList.Remove(wBounds);

        //First check if max or min crosses the bounds and if so add the specific part that does over the top
        //Second apply all other parts that are at the same height with greatest overhang
        Vector3 wBoundPart              = new Vector3();
        Vector3 wBiggestBoundPart       = new Vector3();

        var wBoundsOfRotationDimension  = wBounds;

        foreach(Bounds tempBounds in wBoundsList) {

            Vector3 wBoundsMax = tempBounds.max;
            Vector3 wBoundsMin = tempBounds.min;

            if (wBounds.Contains(wBoundsMax) == false || wBounds.Contains(wBoundsMin) == false) {
                // Only boxes whose center height exactly equals the ground box's are candidates;
                // this is an exact float comparison.
                if(tempBounds.center.y == wBounds.center.y) {
                    
                    if (!wBounds.Contains(wBoundsMax) && wBoundsMax.y > wBounds.min.y) {
                        // Overhang is measured from the matching corner: ground max (2,1,2) and
                        // part max (3,1,2.5) give (1,0,0.5), about 1.12 long once y is zeroed.
                        wBoundPart = wBoundsMax - wBounds.max;
                    } else if (!wBounds.Contains(wBoundsMin) && wBoundsMin.y > wBounds.min.y) {
                        wBoundPart = wBoundsMin - wBounds.min;
                    } else {
                        continue;
                    }

                    wBoundPart.y = 0;
                    // Keeps the single box with the greatest horizontal overhang; on a tie the
                    // earlier one stays.
                    if(wBoundPart.magnitude > wBiggestBoundPart.magnitude) {
                        wBiggestBoundPart = wBoundPart;
                        wBoundsOfRotationDimension = tempBounds;
                    }
                }
            }
        }

        // Bounds compare by value, so this is skipped when no overhanging box was chosen.
        if(wBoundsOfRotationDimension != wBounds) {
            wBounds.Encapsulate(wBoundsOfRotationDimension);
        }
        wBounds.Encapsulate(wTopPartBounds);

        return wBounds;
    }

    /// <summary>
    /// Combines with &amp;= rather than &amp;&amp;, so every delegate runs even after one fails; an
    /// empty list yields true.
    /// </summary>
    private static Boolean GetResultForConditionList(GameObject aObj, params ComputeConditionDelegate[] aConditions) {
        Boolean wValue = true;
        foreach(ComputeConditionDelegate wConditions in aConditions) {
            wValue &= wConditions(aObj);
        }
        return wValue;
    }

    public static string FormatLength(this float aLength) {
        // Snaps to a whole number when within 0.1 of one: 3.05 and 2.95 both give "3", and 2.5
        // gives "2.5". The one-decimal format follows the current culture.
        if (aLength - Mathf.Floor(aLength) < 0.1f) {
            return Mathf.FloorToInt(aLength).ToString();
        }
        else if (Mathf.Ceil(aLength) - aLength < 0.1f) {
            return Mathf.CeilToInt(aLength).ToString();
        }

        return aLength.ToString("0.0");
    }

    /// <summary>
    /// Shifts the point into pivot-relative space, rotates it and shifts it back: point (2,0,0)
    /// around pivot (1,0,0) by 90 degrees about y gives (1,0,-1).
    /// </summary>
    public static Vector3 RotateAround(this Vector3 aPoint, Vector3 aPivot, Quaternion aAngle) {
        var wDirVector = aPoint - aPivot;
        wDirVector = aAngle * wDirVector;
        wDirVector += aPivot;
        return wDirVector;
    }

    /// <summary>
    /// Pre-order depth-first search: the object itself is checked first, then each child subtree in
    /// order; the first match wins, or null if none.
    /// </summary>
    public static GameObject GetChildByName(this GameObject aGo, string aName) {
        if(aGo.name == aName) {
            return aGo;
        }
        Transform wTransform = aGo.transform;
        for(int i=0;i< wTransform.childCount; i++) {
            GameObject wFind = wTransform.GetChild(i).gameObject.GetChildByName(aName);
            if(wFind != null) {
                return wFind;
            }
        }
        return null;
    }

    public static void ClearAllChildren(this GameObject aGO) {
        Transform wTransform = aGO.transform;
        // Destroy takes effect at the end of the frame, so the children stay countable until then;
        // counting down keeps each GetChild index valid.
        for (int i = wTransform.childCount - 1; i >= 0; i--) {
            UnityEngine.Object.Destroy(wTransform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Converts each component through UnitConversion; ToFeet below does the reverse.
    /// </summary>
    public static Vector3 ToMeters(this Vector3 aVector) {
        Vector3 objToUpdate = new Vector3();
        objToUpdate.x = UnitConversion.FeetToMeters(aVector.x);
        objToUpdate.y = UnitConversion.FeetToMeters(aVector.y);
        objToUpdate.z = UnitConversion.FeetToMeters(aVector.z);
        return objToUpdate;
    }

    public static Vector3 ToFeet(this Vector3 aVector) {
        Vector3 objToUpdate = new Vector3();
        objToUpdate.x = UnitConversion.MetersToFeet(aVector.x);
        objToUpdate.y = UnitConversion.MetersToFeet(aVector.y);
        objToUpdate.z = UnitConversion.MetersToFeet(aVector.z);
        return objToUpdate;
    }    

    public static string ToHex(this Color aColor) {
        // Converts the color to 0–255 bytes and prints two hex digits per channel; alpha is
        // dropped, so pure red gives "FF0000".
        Color32 wColor = aColor;
        return wColor.r.ToString("X2") + wColor.g.ToString("X2") + wColor.b.ToString("X2");
    }

    /// <summary>
    /// Corner naming: Bottom is -y, Left is -x and Front is -z from the center; the opposite words
    /// use +.
    /// </summary>
    public static Vector3 BottomFrontLeft(this Bounds aBounds) {
        return aBounds.center - aBounds.extents;
    }

    public static Vector3 BottomFrontRight(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.y -= aBounds.extents.y;
        wPos.x += aBounds.extents.x;
        wPos.z -= aBounds.extents.z;
        return wPos;
    }

    public static Vector3 BottomBackLeft(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.y -= aBounds.extents.y;
        wPos.x -= aBounds.extents.x;
        wPos.z += aBounds.extents.z;
        return wPos;
    }

    public static Vector3 BottomBackRight(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.y -= aBounds.extents.y;
        wPos.x += aBounds.extents.x;
        wPos.z += aBounds.extents.z;
        return wPos;
    }

    public static Vector3 TopFrontLeft(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.y += aBounds.extents.y;
        wPos.x -= aBounds.extents.x;
        wPos.z -= aBounds.extents.z;
        return wPos;
    }

    public static Vector3 TopFrontRight(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.y += aBounds.extents.y;
        wPos.x += aBounds.extents.x;
        wPos.z -= aBounds.extents.z;
        return wPos;
    }

    public static Vector3 TopBackLeft(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.y += aBounds.extents.y;
        wPos.x -= aBounds.extents.x;
        wPos.z += aBounds.extents.z;
        return wPos;
    }

    public static Vector3 TopBackRight(this Bounds aBounds) {
        return aBounds.center + aBounds.extents;
    }

    /// <summary>
    /// Middle points keep the center's y and z and move only along x.
    /// </summary>
    public static Vector3 MiddleLeft(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.x -= aBounds.extents.x;
        return wPos;
    }

    public static Vector3 MiddleRight(this Bounds aBounds) {
        Vector3 wPos = aBounds.center;
        wPos.x += aBounds.extents.x;
        return wPos;
    }

    public static Boolean IsPartOfCrane(this GameObject aPart) {
        return GetCrane(aPart) != null;
    }

    public static Boolean IsPartOfRiggingOrLoad(this GameObject aPart) {
        // Rigging and load parts are recognized by a crane part of level 16 at or above the
        // object.
        return BrowseHierarchyForCraneLevel(16, aPart) != null;
    }

    /// <summary>
    /// Climbs from the object to the nearest crane part at or above it and returns that part if its
    /// level matches; otherwise it continues from the part's parent, and returns null once no crane
    /// part remains above.
    /// </summary>
    private static GameObject BrowseHierarchyForCraneLevel(Int32 aCraneLevel, GameObject aStarter) {
        GameObject wObj = aStarter;
        while(wObj != null) {
            GameObject wCranePart = GetClosestCranePart(wObj);
            if (wCranePart == null) {
                return null;
            }

            if (wCranePart.GetComponent<CranePartLogic>().Parameter.Level == aCraneLevel) {
                return wCranePart;
            }

            wObj = wCranePart.transform.parent.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Inclusive upward search for the nearest object with CranePartLogic; GetCrane below does the
    /// same for CraneLogic.
    /// </summary>
    private static GameObject GetClosestCranePart(GameObject aParent) {
        if(aParent == null) {
            return null;
        }

        if(aParent.GetComponent<CranePartLogic>() != null) {
            return aParent;
        }

        if(aParent.transform.parent == null) {
            return null;
        }

        return GetClosestCranePart(aParent.transform.parent.gameObject);
    }

    private static GameObject GetCrane(GameObject aParent) {
        if (aParent == null) {
            return null;
        }

        if (aParent.GetComponent<CraneLogic>() != null) {
            return aParent;
        }

        if (aParent.transform.parent == null) {
            return null;
        }

        return GetCrane(aParent.transform.parent.gameObject);
    }

    /// <summary>
    /// Replaces decimal numeric entities with their characters, then "&amp;apos;" with an
    /// apostrophe: "A&amp;#66;C" splits into "A" and "66;C", the second becomes "BC", and the
    /// result is "ABC".
    /// </summary>
    public static string DecodeHtmlChars(this string aText) {
        string[] substrings = aText.Split(new string[] { "&#" }, StringSplitOptions.None);

        for (int i = 1; i < substrings.Length; i++)
        {
            // extracting number
            int indexOfSemi = substrings[i].IndexOf(';');
            // A piece with no ';', or with a number that fails to parse, keeps its text, but the
            // join does not restore the "&#" that came before it.
            if (indexOfSemi < 0)
            {
                continue;
            }
            string numText = substrings[i].Substring(0, indexOfSemi);
            try
            {
                int num = Convert.ToInt32(numText);
                substrings[i] = ((char)num).ToString() + substrings[i].Substring(indexOfSemi + 1);
            }
            catch { }
        }

        return string.Join("", substrings).Replace("&apos;", "'");
    }

    /// <summary>
    /// Copies the set into a new array in the set's enumeration order.
    /// </summary>
    public static T[] ToArray<T>(this HashSet<T> hashSet)
    {
        var data = new T[hashSet.Count];
        hashSet.CopyTo(data);
        return data;
    }

    /// <summary>
    /// Invokes the action only when it is non-null.
    /// </summary>
    public static void Call(this Action action)
    {
        if (action == null) return;
        action();
    }

    /// <summary>
    /// Merges list2 into list1 in place, matching items by the key from func under default
    /// equality. Unmatched items are appended, so later list2 items are also matched against them.
    /// On a match, merge gets the first matching list1 item and the list2 item. Returns list1
    /// itself.
    /// </summary>
    public static List<T> MergeDistinct<T, V>(this List<T> list1, List<T> list2, Func<T, V> func, Action<T, T> merge = null)
    {
        foreach (var l in list2)
        {
            List<T> samePartInToList = list1.Where(p => EqualityComparer<V>.Default.Equals(func(l), func(p))).ToList();

            if (samePartInToList.Count() == 0)
            {
                list1.Add(l);
                continue;
            }

            if (merge != null)
                merge(samePartInToList[0], l);
        }

        return list1;
    }

    /// <summary>
    /// Reads T from direct children only, adding null where a child lacks it, so the count always
    /// equals the child count.
    /// </summary>
    public static List<T> GetFirstLevelChildren<T>(this GameObject go) where T : Component
    {
        List<T> list = new List<T>();

        for (int index = 0; index < go.transform.childCount; index++)
        {
            T values = go.transform.GetChild(index).GetComponent<T>();
            list.Add(values);
        }

        return list;
    }

    /// <summary>
    /// The object's transform must be a RectTransform; position, size, offsets, anchors and scale
    /// are copied in that order, with the anchors set after the offsets.
    /// </summary>
    public static void CopyRectTransform(this GameObject go, RectTransform rt)
    {
        RectTransform object_RT = go.transform as RectTransform;

        object_RT.position = rt.position;
        object_RT.sizeDelta = rt.sizeDelta;
        object_RT.anchoredPosition = rt.anchoredPosition;

        object_RT.offsetMax = rt.offsetMax;
        object_RT.offsetMin = rt.offsetMin;
        object_RT.anchorMax = rt.anchorMax;
        object_RT.anchorMin = rt.anchorMin;
        object_RT.localScale = rt.localScale;
    }

    public static void SetAnchoredPositionZ(this GameObject go, float z)
    {
        // Changes only z of the anchored 3D position, keeping x and y.
        Vector3 curValue = (go.transform as RectTransform).anchoredPosition3D;
        curValue.z = z;

        (go.transform as RectTransform).anchoredPosition3D = curValue;
    }

    /// <summary>
    /// Keeps one entry per event type: the list and the entry are created on first use, and later
    /// listeners join that entry's callback.
    /// </summary>
    public static void AddListener(this EventTrigger eventTrigger, EventTriggerType type, UnityAction<BaseEventData> action)
    {
        if (eventTrigger.triggers == null)
        {
            eventTrigger.triggers = new List<EventTrigger.Entry>();
        }

        EventTrigger.Entry _event = eventTrigger.triggers.Find(e => e.eventID == type);
        if (_event == null)
        {
            _event = new EventTrigger.Entry() { callback = new EventTrigger.TriggerEvent(), eventID = type };
            eventTrigger.triggers.Add(_event);
        }
        _event.callback.AddListener(action);
    }

    public static void RemoveListener(this EventTrigger eventTrigger, EventTriggerType type, UnityAction<BaseEventData> action)
    {
        if (eventTrigger.triggers != null)
        {
            EventTrigger.Entry _event = eventTrigger.triggers.Find(e => e.eventID == type);
            if (_event != null)
            {
                // A null action removes the whole first entry of that type, listeners included;
                // otherwise only that listener is removed and the entry stays.
                if (action == null)
                {
                    _event.callback.RemoveAllListeners();
                    eventTrigger.triggers.Remove(_event);
                }
                else
                {
                    _event.callback.RemoveListener(action);
                }
            }
        }

    }

    /// <summary>
    /// Invokes every entry of the type and returns true if at least one exists, even when its
    /// callback has no listeners.
    /// </summary>
    public static Boolean InvokeEvent(this EventTrigger eventTrigger, EventTriggerType type, BaseEventData data)
    {
        var processed = false;

        if (eventTrigger.triggers != null)
        {
            eventTrigger.triggers.FindAll(e => e.eventID == type).ForEach(_event =>
            {
                _event.callback.Invoke(data);
                processed = true;
            });
        }
        return processed;
    }

    /// EVENTSYSTEM
    public static void SetSelected(this EventSystem eventSystem, MonoBehaviour selected)
    {
        // Wraps the selection in a new BaseEventData for this event system.
        BaseEventData baseEventData = new BaseEventData(eventSystem);
        // GameObjects can be selected
        eventSystem.SetSelectedGameObject(selected.gameObject, baseEventData);
    }

    public static void SetSelected(this EventSystem eventSystem, GameObject selected)
    {
        BaseEventData baseEventData = new BaseEventData(eventSystem);
        // GameObjects can be selected
        eventSystem.SetSelectedGameObject(selected, baseEventData);
    }

    /// ENUMS
    public static void SetZoom(this Transform t, Single min, Single max, Single speed, ZoomDirection direction = ZoomDirection.Out)
    {
        // Reads only localScale.x and writes the result to all three axes, giving a uniform scale.
        t.localScale = UpdateZoom(t.localScale.x, min, max, speed, direction) * Vector3.one;
    }

    public static void SetZoom(this Camera c, Single min, Single max, Single speed, ZoomDirection direction = ZoomDirection.Out)
    {
        c.fieldOfView = UpdateZoom(c.fieldOfView, min, max, speed, direction);
    }

    /// <summary>
    /// Steps the value by the enum's integer value times speed times frame time, then clamps it to
    /// [min, max]: with a value of 1, speed 10 and a 0.02 s frame, 1.5 becomes 1.7.
    /// </summary>
    static private Single UpdateZoom(Single zoom, Single min, Single max, Single speed, ZoomDirection direction)
    {
        zoom += (Int32)direction * (Time.deltaTime * speed);
        if (zoom < min)
        {
            return min;
        }
        else if (zoom > max)
        {
            return max;
        }
        return zoom;
    }

    public static float GetSizeOfWord(this Text text, string word)
    {
        // Each call builds a new dynamic font from the OS font of the same name and size, then
        // sums each character's advance; kerning between characters is not counted.
        var font = Font.CreateDynamicFontFromOSFont(text.font.name, text.fontSize);
        font.RequestCharactersInTexture(word);

        CharacterInfo characterInfo;
        var totalLength = 0f;

        foreach (var character in word)
        {
            font.GetCharacterInfo(character, out characterInfo, text.fontSize);
            totalLength += characterInfo.advance;
        }

        return totalLength;
    }

    /// LAYERS
    public static void ChangeLayersRecursively(this Transform trans, Int32 layer)
    {
        // Sets the layer on this object and every descendant, depth first.
        trans.gameObject.layer = layer;

        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, layer);
        }
    }
}

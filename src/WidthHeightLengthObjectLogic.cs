using System.Collections.Generic;
using UnityEngine;

public class WidthHeightLengthObjectLogic : BasicObjectLogic
{
    // offset so that lines are drawn a distance away from anchor points
    protected readonly Vector3 offset = Vector3.down * 0.1f;

    protected const float DIMENSION_OFFSET = 2f;
    protected const string WIDTH = "width";
    protected const string DEPTH = "depth";
    protected const string LENGTH = "length";

    protected Vector3 widthPoint;
    protected Vector3 depthPoint;
    protected Vector3 lengthPoint;

    protected Vector3[] depthPoints = new Vector3[2];
    protected Vector3[] widthPoints = new Vector3[2];
    protected Vector3[] lengthPoints = new Vector3[2];
    protected List<Vector3> sideList = new List<Vector3>();
    protected List<Vector3> boxSides = new List<Vector3>();
    protected List<float> distances = new List<float>();
    protected ObjectSide widthSide;
    protected ObjectSide depthSide;
    protected ObjectSide lengthSide;

    // by default the dimensions don't show
    public virtual bool ShowDepth { get { return false; } }

    public virtual bool ShowLength { get { return false; } }

    public virtual bool ShowWidth { get { return false; } }

    // if the rigging gear lock is on lock the sides
    protected bool lockSides;
    public bool LockSides
    {
        get { return lockSides; }
        set
        {
            lockSides = value;
        }
    }

    protected enum ObjectSide
    {
        Front, Back, Left, Right,

        FrontRight, FrontLeft, BackRight, BackLeft
    }

    // determines whether the shortest distance is the height for a specific point
    // usually used for width and length since the nearest shortest distance could possibly be height if the camera is directly above the object
    // this determines that if there is a height drawn it filters out the heights for comparison
    protected virtual bool HeightIntersect(Vector3 point)
    {
        if (lengthPoints[0] == point || lengthPoints[1] == point)
            if (depthPoints[0] == point || depthPoints[1] == point)
                return true;
        return false;
    }

    // used to determine whether a particular dimension is the most visible to the camera (has the shortest distance)
    // more specifically it determines whether the line for the dimension is to be drawn (aPoint)
    protected virtual bool IsClosestPoint(string aDimension, Vector3 aPoint)
    {
        sideList.Clear();

        Vector3 cameraPosition = IXTELIXSingleton<ViewManager>.Instance.currentCamera.transform.position;
        Vector3 v = new Vector3();

        // since the position is changed when the object is rotated a variable was used to hold the object's rotation
        // and later set it back at the end; "mGoodRotation" distinguishes it from mDefaultRotation
        mGoodRotation = this.gameObject.transform.rotation;

        // the point list comparison is based on the default rotation of the object while this object isn't set to it's default rotation
        // there will be a false positive for length and width when the rotation is changed
        this.gameObject.transform.rotation = mDefaultRotation;

        if (aDimension == WIDTH)
        {
            v = ComputeMiddleOfVectors(widthPoints[0], widthPoints[1]);

            if (!HeightIntersect(mObjectBounds.BottomBackRight()))
            {

                // there's four sides on which the width may reside.
                // why 4 instead of 2 to compare? well if you get the shortest side from the middle point that you accessed (only two sides)
                // it doesn't take into consideration the center point AND the POSITION OF THE WIDTH in relation to the center.
                // so if there is an object that is directly on top of the width point the distance will give a false result comparing a width
                // point that is center-left and the width point that is center-right.
                // so basically the algorithm gets the middle of the two sides that width is on and gets the two sides
                // that are parallel to each other then computes the distance which gives the correct result
                sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomBackRight(), mObjectBounds.TopBackRight()).RotateAround(this.transform.position, mGoodRotation));
            }
            if (!HeightIntersect(mObjectBounds.BottomBackLeft()))
            {
                sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomBackLeft(), mObjectBounds.TopBackLeft()).RotateAround(this.transform.position, mGoodRotation));
            }
            if (!HeightIntersect(mObjectBounds.BottomFrontLeft()))
            {
                sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomFrontLeft(), mObjectBounds.TopFrontLeft()).RotateAround(this.transform.position, mGoodRotation));
            }
            if (!HeightIntersect(mObjectBounds.BottomFrontRight()))
            {
                sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomFrontRight(), mObjectBounds.TopFrontRight()).RotateAround(this.transform.position, mGoodRotation));
            }
        }
        else if (aDimension == LENGTH)
        {
            v = ComputeMiddleOfVectors(lengthPoints[0], lengthPoints[1]);
            sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomFrontRight(), mObjectBounds.BottomFrontLeft()).RotateAround(this.transform.position, mGoodRotation));
            sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomBackRight(), mObjectBounds.BottomBackLeft()).RotateAround(this.transform.position, mGoodRotation));
        }
        else if (aDimension == DEPTH)
        {
            v = ComputeMiddleOfVectors(depthPoints[0], depthPoints[1]);
            sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomBackRight(), mObjectBounds.BottomFrontRight()).RotateAround(this.transform.position, mGoodRotation));
            sideList.Add(ComputeMiddleOfVectors(mObjectBounds.BottomBackLeft(), mObjectBounds.BottomFrontLeft()).RotateAround(this.transform.position, mGoodRotation));
        }

        float distanceToBase = Vector3.Distance(cameraPosition, v.RotateAround(this.transform.position, mGoodRotation));
        float currentDistance;
        float compareDistance = distanceToBase;
        foreach (Vector3 point in sideList)
        {
            currentDistance = Vector3.Distance(cameraPosition, point);
            
            if (currentDistance < compareDistance && point != v)
            {
                compareDistance = currentDistance;
            }
        }

        // reset the rotation back to original
        this.gameObject.transform.rotation = mGoodRotation;

        // this checks if the first point is closest
        if (compareDistance == distanceToBase)
        {
            return true;
        }
        return false;
    }

    // nearest dimensional side of the view - based on center of these 4 points
    // used for the height since there's no other way of determining which height to draw except finding the closest point
    // the bool in the parameter list means whether this is used by height or not
    protected virtual Vector3 FindClosestPoint(bool checkHeight)
    {
        distances.Clear();
        Vector3 cameraPosition = IXTELIXSingleton<ViewManager>.Instance.currentCamera.transform.position;

        /* remove the sides that have width, depth and length comparisons */
        if (checkHeight)
        {
            if (HeightIntersect(mObjectBounds.BottomBackRight()) && boxSides.Count > 0)
                boxSides.RemoveAt(0);
            if (HeightIntersect(mObjectBounds.BottomBackLeft()) && boxSides.Count > 1)
                boxSides.RemoveAt(1);
            if (HeightIntersect(mObjectBounds.BottomFrontLeft()) && boxSides.Count > 2)
                boxSides.RemoveAt(2);
            if (HeightIntersect(mObjectBounds.BottomFrontRight()) && boxSides.Count > 3)
                boxSides.RemoveAt(3);
        }

        foreach (Vector3 point in boxSides)
        {
            distances.Add(Vector3.Distance(cameraPosition, point));
        }

        float minDistance = distances[0];
        foreach (float distance in distances)
        {
            if (distance < minDistance)
            {
                minDistance = distance;
            }
        }

        int minDistanceIndex = distances.IndexOf(minDistance);
        return boxSides[minDistanceIndex];
    }
    
}

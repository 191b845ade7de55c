/*
 * Builds and draws the wire segments of a support line that runs between two sheaves mounted on
 * two level objects. ApplySettings reads the SupportLinesParameter, finds both level transforms by
 * name and destroys any earlier segments. It then calls CreateWires, which turns PartsOfLine into
 * one or more SupportLine segments spread across the sheave widths. Each SupportLine keeps its
 * sheave points in its level's local space; on UpdateEnds it converts them to world space, can
 * shift them onto the sheave rim, and stretches a CylinderLine instance between them. Segment
 * world positions only change when UpdateAllLineEnds runs again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SupportLinesLogic : BasicObjectLogic
{

    public int GetLevel()
    {
        // Level2 is stored as text; int.Parse throws a FormatException if it is not a plain
        // integer.
        return int.Parse(mSupportParam.Level2);
    }

    protected override void ApplySettings()
    {
        base.ApplySettings();

        // Reapplying settings would otherwise stack a second set of segment objects under this
        // object.
        if ( mLines != null && mLines.Count > 0 )
        {
            mLines.ForEach((SupportLine line) => {
                line.Destroy();
            });
            mLines.Clear();
        }

        mLines = new List<SupportLine>();

        mSupportParam = mParam as SupportLinesParameter;

        // Level objects are looked up by the name Parent + "_L" + level, so Parent "A" with Level1
        // "2" looks for "A_L2"; if the name is not found, reading .transform fails.
        mLevel1 = Jobsite.Instance.FindGameObjectInJobSite(
            mSupportParam.Parent + "_L" + mSupportParam.Level1).transform;
        mLevel2 = Jobsite.Instance.FindGameObjectInJobSite(
            mSupportParam.Parent + "_L" + mSupportParam.Level2).transform;

        // Z is negated before ToMeters, the same sign flip MoveToTangent applies to the sheave
        // coordinates.
        mSheave1VecPos = new Vector3( 
            mSupportParam.X1 , 
            mSupportParam.Y1 , 
           -mSupportParam.Z1 ).ToMeters();

        mSheave2VecPos = new Vector3( 
            mSupportParam.X2 , 
            mSupportParam.Y2 , 
           -mSupportParam.Z2 ).ToMeters();

        CreateWires();
        SettingsManager.Instance.InitSingleObject(gameObject, Settings);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Registration here is paired with the unregister in OnDisable, so the job site only lists
        // enabled support lines.
        Jobsite.Instance.RegisterSupportLine(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Jobsite.Instance.UnregisterSupportLine(this);
    }
   
    private void CreateWires() {

        // Start and end points are local to mLevel1 and mLevel2; SupportLine converts them to
        // world space later.
        Vector3 oStart = mSheave1VecPos;
        Vector3 oEnd = mSheave2VecPos;
        int iCount = 1;

        // A single part gets one segment offset to the top of both sheaves.
        if ( mSupportParam.PartsOfLine == 1)
        {
            CreateSupportLine(
                oStart , oEnd, 
                mSupportParam.ID.ToString() + "_" + iCount.ToString() , true, true);

        }
        else if ( mSupportParam.PartsOfLine == 2)
        {
            // Two parts share the same sheave centres: the first segment is offset to the top
            // tangent and the second to the bottom.
            CreateSupportLine( 
                oStart , oEnd , 
                mSupportParam.ID.ToString () + "_" + (iCount++).ToString () , true, true );
            CreateSupportLine( 
                oStart , oEnd , 
                mSupportParam.ID.ToString () + "_" + (iCount++).ToString () , false, true);
   
        }
        else if( mSupportParam.PartsOfLine == -2 )
        {
            oStart.z -= UnitConversion.FeetToMeters (mSupportParam.Sheave1Width / 2);
            oEnd.z -= UnitConversion.FeetToMeters (mSupportParam.Sheave2Width / 2);
            CreateSupportLine(
                oStart, oEnd,
                mSupportParam.ID.ToString () + "_" + (iCount++).ToString () , false, false);

            oStart.z += UnitConversion.FeetToMeters (mSupportParam.Sheave1Width);
            oEnd.z += UnitConversion.FeetToMeters (mSupportParam.Sheave2Width);

            CreateSupportLine(
                oStart, oEnd,
                mSupportParam.ID.ToString () + "_" + (iCount++).ToString () , false, false);
        }
        else if( mSupportParam.PartsOfLine > 2 )
        {
            // The parts are split into ceil(parts/2) parallel pairs spread evenly across the
            // sheave width. For example, 5 parts give 3 positions stepped by Width/2 from -Width/2
            // to +Width/2. Each position gets a top segment, and a bottom segment while (i+1)*2 <=
            // 5, so positions 0 and 1 get two segments and position 2 gets one, 5 in total.
            // PartsOfLine > 2 always gives at least 2 positions, so the divisor is never zero.
            int iParallelLines = Mathf.CeilToInt( mSupportParam.PartsOfLine / 2.0f );
            float fSheaveOffsetWidth = UnitConversion.FeetToMeters(
                mSupportParam.Sheave1Width / ( iParallelLines - 1 ) );
            float fSheaveEndOffsetWidth = UnitConversion.FeetToMeters(
                mSupportParam.Sheave2Width / ( iParallelLines - 1 ) );

            oStart.z -= UnitConversion.FeetToMeters (mSupportParam.Sheave1Width/2 );
            oEnd.z -= UnitConversion.FeetToMeters (mSupportParam.Sheave2Width/2);
            for( int i=0; i < iParallelLines ; i++ )
            {
                Vector3 oStartPos = oStart;
                Vector3 oEndPos = oEnd;

                oStartPos.z +=  i * fSheaveOffsetWidth;
                oEndPos.z += i * fSheaveEndOffsetWidth;

                CreateSupportLine(
                    oStartPos, oEndPos, 
                    mSupportParam.ID.ToString () + "_" + (iCount++).ToString () , true, true );
                if( ( i + 1 ) * 2 <= mSupportParam.PartsOfLine )
                {
                    
                    CreateSupportLine(
                        oStartPos, oEndPos,
                        mSupportParam.ID.ToString () + "_" + (iCount++).ToString () , false, true ); 
                }

            }
        }
    }

    private void CreateSupportLine( Vector3 aStartPos, Vector3 aEndPos, string aID , bool aTop, bool aTangentOffset )
    {
        GameObject obj = new GameObject();
        // The flags map to 1 for a top tangent, -1 for a bottom tangent, and 0 for no tangent
        // offset, whatever aTop says.
        int sheaveTangent = aTangentOffset & aTop ? 1 : ( aTangentOffset && aTop == false ) ? -1 : 0;
        obj.name = aID;
        // Parenting under this object lets VREnabledSetup find this SupportLinesLogic from the
        // segment's own object.
        obj.transform.SetParent (transform);

        SupportLine oLine = new SupportLine( obj ,
            aStartPos, aEndPos, sheaveTangent, 
            mLevel1, mLevel2, mSupportParam );
        // The first UpdateEnds computes world positions and creates the cylinder, so every segment
        // has one before it enters mLines.
        oLine.UpdateEnds ();

        mLines.Add (oLine);
    
    }   
    /// <summary>
    /// Searches every GameObject in the scene for an exact name match and returns null if none
    /// matches.
    /// </summary>
    private GameObject FindObject (string aName)
    {
        GameObject[] aObjects = FindObjectsOfType (typeof( GameObject )) as GameObject[];
        return Array.Find (aObjects, ( GameObject obj ) => {
            return obj.name.Equals (aName);
        }); 
    }
    protected override void Start ()
    {
        base.Start ();
        mIsSelectable = false;
        // Level transforms may have moved since ApplySettings, so the segment ends are recomputed
        // once on Start.
        UpdateAllLineEnds ();
    }

    public void UpdateAllLineEnds()
    {
        if( mLines != null)
        {
            foreach ( SupportLine line in mLines)
            {
                line.UpdateEnds ();
            }
        }
    }
    /// <summary>
    /// Returns the live list, so callers see segments rebuilt by later ApplySettings calls.
    /// </summary>
    public List<SupportLine> Lines { get { return mLines; } }

    public class SupportLine
    {
        /// <summary>
        /// parent is the segment's own holder object. aStartParent and aEndParent are the level
        /// transforms that give the local sheave points their world placement.
        /// </summary>
        public SupportLine( GameObject parent,
            Vector3 aStartPos,
            Vector3 aEndPos,
            int aSheaveTangent,
            Transform aStartParent,
            Transform aEndParent,
            SupportLinesParameter aParams )
        {
            mParent = parent;
            mStartPos = aStartPos;
            mEndPos = aEndPos;
            mSheaveTangent = aSheaveTangent;
            mStartParent = aStartParent;
            mEndParent = aEndParent;
            mParameters = aParams;
            mLineColor = ColorUtil.ColorFromHex( mParameters.strColor );
        }
        public void UpdateEnds()
        {
            PositionSupportLine ();
        }

        /// <summary>
        /// Destroying mParent also removes the marker objects created under it.
        /// </summary>
        public void Destroy()
        {
            GameObject.Destroy( mCylinderLine );
            GameObject.Destroy( mParent );
            mParameters = null;
            mStartParent = null;
            mEndParent = null;
            mCylinderLine = null;
        }
        public Vector3 StartPosition { get { return mTransformedStartPos; } } 
        public Vector3 EndPosition { get { return mTransformedEndPos; } } 
        public Color LineColor { get { return mLineColor; } }
        /// <summary>
        /// Tangent offsets are computed in world axes and added after the centre points are
        /// transformed, so level rotation turns the centres but not the offsets.
        /// </summary>
        private void PositionSupportLine()
        {
            Vector3 vStartSheavePos = mStartPos;
            Vector3 vEndSheavePos = mEndPos;
            Vector3 vSheaveStartOffset = new Vector3 ();
            Vector3 vSheaveEndOffset = new Vector3 ();

            if( mSheaveTangent != 0)
            {
                // Both ends receive the same flag, so a top segment is lifted on both sheaves and
                // a bottom segment lowered on both.
                MoveToTangent (ref vSheaveStartOffset, ref vSheaveEndOffset, 
                    mSheaveTangent==1 , 
                    mSheaveTangent==1 );
            }

            Vector3 vTSPos = mStartParent.TransformPoint (vStartSheavePos);
            Vector3 vTEPos = mEndParent.TransformPoint (vEndSheavePos);
            mTransformedStartPos = vTSPos + vSheaveStartOffset;
            mTransformedEndPos = vTEPos + vSheaveEndOffset;

            // The diameter is twice the radius, with a floor of 0.09 m. For example, LineRadius
            // 0.1 ft gives about 0.061 m, which is raised to 0.09.
            mLineSize = UnitConversion.FeetToMeters( mParameters.LineRadius ) * 2;
            mLineSize = mLineSize < 0.09f ? 0.09f : mLineSize;
            UpdateCylinderBetweenPoints (false);

            // Setting .material gives this renderer its own material instance, so each segment can
            // have its own colour.
            mCylinderLine.GetComponent<Renderer>().material.color = mLineColor;
            mCylinderLine.GetComponent<Renderer>().material.SetColor("_ReflectColor", mLineColor);
        }

        public void UpdateCylinderBetweenPoints(bool bFromLoad = false, float amount = 0)
        {

            // vPos points from end to start, and the cylinder sits at the midpoint with Y scale
            // equal to half the span; ends 10 m apart give position end+5 m and Y scale 5.
            Vector3 vPos = mTransformedStartPos - mTransformedEndPos;
            Vector3 vTransformedScale = new Vector3( mLineSize, vPos.magnitude/2, mLineSize );
            Vector3 v3Center = mTransformedEndPos + vPos / 2;

            // The first call creates the markers and the cylinder, and later calls only move them.
            if ( mCylinderLine == null )
            {
                VREnabledSetup(v3Center);
            }
            else
            {
                mCylinderLine.transform.position = v3Center;
                // Rotation is reset before transform.up is assigned, so the new orientation does
                // not build on the previous one.
                mCylinderLine.transform.rotation = Quaternion.identity;

                if (startPointObj == null)
                {
                    startPointObj = Utilities.CreateObject ("startPoint", mTransformedStartPos, Vector3.zero, Vector3.one, mParent.transform );

                }
                startPointObj.transform.position = mTransformedStartPos;
                endPointObj.transform.position = mTransformedEndPos;

            }
            

            mCylinderLine.transform.up = vPos;
            mCylinderLine.transform.localScale = vTransformedScale;
        }

        /// <summary>
        /// Creates an active CylinderLine named after the holder plus "_line", with plain start and
        /// end marker objects under the holder.
        /// </summary>
        private void NormalSetup(Vector3 position)
        {
            mCylinderLine = GameObject.Instantiate( Resources.Load("CylinderLine"), position, Quaternion.identity, mParent.transform) as GameObject;
            mCylinderLine.name = mParent.name + "_line";

            startPointObj = new GameObject("startPoint");
            startPointObj.transform.parent = mParent.transform;
            startPointObj.transform.position = mTransformedStartPos;

            endPointObj = new GameObject ("endPoint");
            endPointObj.transform.parent = mParent.transform;
            endPointObj.transform.position = mTransformedEndPos;
        }

        private void BoomLines(Vector3 position)
        {
            mCylinderLine = GameObject.Instantiate(Resources.Load("CylinderLine"), position, Quaternion.identity, mParent.transform) as GameObject;
            mCylinderLine.name = mParent.name + "_line";

            startPointObj = new GameObject("startPoint");
            startPointObj.transform.parent = mParent.transform;
            startPointObj.transform.position = mTransformedStartPos;

            endPointObj = new GameObject("endPoint");
            endPointObj.transform.parent = mParent.transform;
            endPointObj.transform.position = mTransformedEndPos;
        }

        private void VREnabledSetup(Vector3 position)
        {
            //if the boom lines is a hoist line 
            SupportLinesLogic supportParameters = mParent.transform.parent.gameObject.GetComponent<SupportLinesLogic>();
            // The holder's parent is the owning SupportLinesLogic; as a nested class, SupportLine
            // can read its private mSupportParam.
            if (supportParameters != null && supportParameters.mSupportParam.Description == "Hoist Line")
            {
				/* Destroy the start point object*/
				Utilities.DestroyObject (startPointObj);

                /* Create new objects*/
                startPointObj = Utilities.CreateObject("startPoint", mTransformedStartPos, Vector3.zero, Vector3.one, mParent.transform);
                // Markers are recreated at the current world ends, and the cylinder, if new, is
                // instantiated inactive.
                endPointObj = Utilities.CreateObject("endPoint", mTransformedEndPos, Vector3.zero, Vector3.one, mParent.transform);
                if (mCylinderLine == null)
                {
                    mCylinderLine = GameObject.Instantiate(Resources.Load("CylinderLine"), position, Quaternion.identity, mParent.transform) as GameObject;
                    mCylinderLine.SetActive(false);
                }
            }
            else {

				/* Destroy the start Point object */
					Utilities.DestroyObject (startPointObj);

                /* Create new objects*/
                startPointObj = Utilities.CreateObject("startPoint", mTransformedStartPos, Vector3.zero, Vector3.one, mParent.transform);
                endPointObj = Utilities.CreateObject("endPoint", mTransformedEndPos, Vector3.zero, Vector3.one, mParent.transform);

                if (mCylinderLine == null)
                {
                    mCylinderLine = GameObject.Instantiate(Resources.Load("CylinderLine"), position, Quaternion.identity, mParent.transform) as GameObject;
                    mCylinderLine.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Computes world-space offsets that move each end from a sheave centre to the rim,
        /// perpendicular to the line in its vertical plane. The offsets are written through the ref
        /// parameters and left untouched when a sheave radius is zero.
        /// </summary>
        private void MoveToTangent( ref Vector3 aStartPos, ref Vector3 aEndPos, bool aTop1, bool aTop2 )
        {
            //for these two points that you are tangenting.
            Vector3 A = mStartParent.TransformPoint(UnitConversion.FeetToMeters(mParameters.X1), UnitConversion.FeetToMeters(mParameters.Y1), UnitConversion.FeetToMeters(-mParameters.Z1));
            // A and B are the sheave centres in world space, and the pitch and yaw below are taken
            // from the segment direction A to B.
            Vector3 B = mEndParent.TransformPoint(UnitConversion.FeetToMeters(mParameters.X2), UnitConversion.FeetToMeters(mParameters.Y2), UnitConversion.FeetToMeters(-mParameters.Z2));

            //calculate the pitch and yaw for each of those points.
            float fAngleStart = Mathf.Rad2Deg * Mathf.Atan2(B.y - A.y, Mathf.Sqrt(Mathf.Pow(B.x - A.x, 2) + Mathf.Pow(B.z - A.z, 2)));
            // Both ends use the same pitch, taken from the single A-to-B direction.
            float fAngleEnd = Mathf.Rad2Deg * Mathf.Atan2(B.y - A.y, Mathf.Sqrt(Mathf.Pow(B.x - A.x, 2) + Mathf.Pow(B.z - A.z, 2)));
            float fYaw = Mathf.Rad2Deg * Mathf.Atan2(B.z - A.z, B.x - A.x);

            // Mathf.Repeat wraps each angle into [0, 360).
            fAngleStart = Mathf.Repeat(fAngleStart, 360);
            fAngleEnd = Mathf.Repeat(fAngleEnd, 360);
            fYaw = Mathf.Repeat(fYaw, 360) * Mathf.Deg2Rad;

            //set the tangent point angle, based on whether you want the start point or the end point.
            float tanRadStart = Mathf.Deg2Rad * Mathf.Repeat(aTop1 ? fAngleStart + 90 : fAngleStart - 90, 360);
            // Adding 90 degrees to the pitch points above the line and subtracting 90 points below
            // it. For a level line along +x, the top case gives 90 degrees: cos 0 and sin 1 lift
            // the end straight up by the radius.
            float tanRadEnd = Mathf.Deg2Rad * Mathf.Repeat(aTop2 ? fAngleEnd + 90 : fAngleEnd - 90, 360);
            // Rotation is added in degrees on top of the segment yaw before converting to radians.
            float tanYaw = Mathf.Deg2Rad * Mathf.Repeat(fYaw * Mathf.Rad2Deg + mParameters.Rotation, 360);


            if (!mStart)
            {
                mStart = true;
            }

            //X = cos(angleInRadians) * Radius
            //Z = sin(angleInRadians) * Radius

            if (mParameters.Sheave1Radius != 0)
            {
                // The distance from the sheave centre is the sheave radius minus the line radius,
                // so the line's centre lies one line radius inside the rim.
                aStartPos.x = UnitConversion.FeetToMeters((mParameters.Sheave1Radius - mParameters.LineRadius) * Mathf.Cos(tanRadStart) * Mathf.Cos(tanYaw));
                aStartPos.y = UnitConversion.FeetToMeters((mParameters.Sheave1Radius - mParameters.LineRadius) * Mathf.Sin(tanRadStart));
                aStartPos.z = UnitConversion.FeetToMeters((mParameters.Sheave1Radius - mParameters.LineRadius) * Mathf.Cos(tanRadStart) * Mathf.Sin(tanYaw));
            }

            if (mParameters.Sheave2Radius != 0)
            {
                // The end offset is built from fYaw and tanRadEnd.
                aEndPos.x = UnitConversion.FeetToMeters((mParameters.Sheave2Radius - mParameters.LineRadius) * Mathf.Cos(tanRadEnd) * Mathf.Cos(fYaw));
                aEndPos.y = UnitConversion.FeetToMeters((mParameters.Sheave2Radius - mParameters.LineRadius) * Mathf.Sin(tanRadEnd));
                aEndPos.z = UnitConversion.FeetToMeters((mParameters.Sheave2Radius - mParameters.LineRadius) * Mathf.Cos(tanRadEnd) * Mathf.Sin(fYaw));
            }
        }
        public Vector3 GetPosition0() { return mTransformedStartPos; }
        public Vector3 GetPosition1() { return mTransformedEndPos; }
        /// <summary>
        /// Changes only the stored end; the cylinder does not move until
        /// UpdateCylinderBetweenPoints runs.
        /// </summary>
        public void SetPosition1( Vector3 newPos )
        {
            mTransformedEndPos = newPos;
        }
        public Collider GetCollider() { return mCylinderLine.GetComponent<Collider>(); }

        private GameObject mParent;
        private GameObject mCylinderLine;
        private GameObject startPointObj;
        private GameObject endPointObj;

        private float mLineSize;
        /// <summary>
        /// Sheave centres in the local space of mStartParent and mEndParent.
        /// </summary>
        private Vector3 mStartPos;
        private Vector3 mEndPos;
        private int mSheaveTangent;
        /// <summary>
        /// World-space ends, including any tangent offset.
        /// </summary>
        private Vector3 mTransformedStartPos;
        private Vector3 mTransformedEndPos;
        private bool mStart;
        private Color mLineColor;
        
        private Transform mStartParent;
        private Transform mEndParent;
        private SupportLinesParameter mParameters;

        private GameObject ropeParent;

    }

    private SupportLinesParameter mSupportParam;
    /// <summary>
    /// Transforms of the level objects found by name in ApplySettings.
    /// </summary>
    private Transform mLevel1;
    private Transform mLevel2;
    private Vector3 mSheave1VecPos;
    private Vector3 mSheave2VecPos;
    private Material mLineMaterial;
    private static GameObject mSupportLinePrefab;
    private List<SupportLine> mLines;
}

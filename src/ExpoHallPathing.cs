/*
 * Builds and walks a route through an expo hall for the humanoid cached in Awake. StartWalking
 * maps a clicked UI node to a node in one of four row lists. FindPath then fills activePath with
 * up to three nodes: the node nearest the humanoid, the node of the destination row nearest that
 * one, and the destination. Each node is sent to the humanoid by message. WalkingOnPath waits
 * until IXTELIX_OvrInputUtility.isAutomatedWalking turns false, then drops that node and sends the
 * next. A node's row is read from the name of its parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpoHallPathing : MonoBehaviour
{
    /// <summary>
    /// Row of a node as parsed from its parent's name. ROW1 to ROW4 equal the number after Row, so
    /// a parsed int casts straight in. NONE, which takes the value 5, marks booth nodes.
    /// </summary>
    private enum NodeRow
    {
        ROW1 = 1,
        ROW2 = 2,
        ROW3 = 3,
        ROW4 = 4,
        NONE
    }
    /// <summary>
    /// Nodes still to walk, in order. Index 0 is the node the humanoid is heading to now, and it is
    /// removed when that leg ends.
    /// </summary>
    private List<GameObject> activePath = new List<GameObject>();
    private GameObject target;
    /// <summary>
    /// Row node the route ends at. It must be set before FindPath runs, because FindPath compares
    /// against it.
    /// </summary>
    private GameObject destinationNode;

    /// <summary>
    /// Each row list must be ordered like the children of the matching UI row parent, since
    /// ConvertToDestinationNode picks by sibling index.
    /// </summary>
    public List<GameObject> row1 = new List<GameObject>();
    public List<GameObject> row2 = new List<GameObject>();
    public List<GameObject> row3 = new List<GameObject>();
    public List<GameObject> row4 = new List<GameObject>();
    public List<GameObject> boothNodes = new List<GameObject>();

    /// <summary>
    /// Running walker coroutine, kept so a new StartWalking can stop the route in progress.
    /// </summary>
    private Coroutine walkingCo;

    private void Awake()
    {
        target = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid();
    }

    private void StartWalking(GameObject _uiDestinationNode)
    {
        IXTELIX_OvrInputUtility.isAutomatedWalking = false;

        if (walkingCo != null)
        {
            StopCoroutine(walkingCo);
            walkingCo = null;
        }

        // Clearing first makes activePath[0] the start node that FindPath adds.
        // ConvertToDestinationNode must run before FindPath, because FindPath reads
        // destinationNode.
        activePath.Clear();
        ConvertToDestinationNode(_uiDestinationNode);
        FindPath();
        SendMessage(activePath[0]);
        walkingCo = StartCoroutine(WalkingOnPath());
    }

    /// <summary>
    /// Maps a clicked UI node to the row node at the same sibling index. For example, the third
    /// child under a parent named Row2 becomes row2[2]. The parent must be named Row plus 1 to 4;
    /// for any other parent the list stays empty.
    /// </summary>
    private void ConvertToDestinationNode(GameObject _uiDestinationNode)
    {
        var nodeRow = GetRow(_uiDestinationNode);
        List<GameObject> list = new List<GameObject>();
        switch (nodeRow)
        {
            case NodeRow.ROW1:
                {
                    list = row1;
                    break;
                }
            case NodeRow.ROW2:
                {
                    list = row2;
                    break;
                }
            case NodeRow.ROW3:
                {
                    list = row3;
                    break;
                }
            case NodeRow.ROW4:
                {
                    list = row4;
                    break;
                }
        }
        // Counts the siblings before the node. The loop always stops on it, because the node is a
        // child of that same parent.
        int myIndex = 0;
        for (int i = 0; i < _uiDestinationNode.transform.parent.childCount; i++)
        {
            if (_uiDestinationNode.transform.parent.GetChild(i) == _uiDestinationNode.transform)
            {
                break;
            }
            myIndex++;
        }
        destinationNode = list[myIndex];
    }

    /// <summary>
    /// Handles one leg per run: it waits for the leg to end, drops its node, sends the next node
    /// and starts a fresh copy of itself. The chain ends once activePath is empty.
    /// </summary>
    private IEnumerator WalkingOnPath()
    {
        // Skipping a frame keeps the flag check off the frame the leg was sent on.
        yield return null;
        while (IXTELIX_OvrInputUtility.isAutomatedWalking)
        {
            yield return null;
        }

        activePath.RemoveAt(0);
        if (activePath.Count > 0)
        {
            SendMessage(activePath[0]);
            walkingCo = StartCoroutine(WalkingOnPath());
        }
    }

    /// <summary>
    /// Calls StartAutomatedPathWalking with the node on the humanoid's components.
    /// DontRequireReceiver lets the call pass silently if none of them has that method.
    /// </summary>
    private void SendMessage(GameObject _pathNode)
    {
        target.SendMessage("StartAutomatedPathWalking", _pathNode, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Example: the humanoid stands near a booth, the destination is row3[5], and row3[1] is the
    /// row3 node nearest that booth. The path becomes booth, row3[1], row3[5]. The early returns
    /// keep the destination from being added twice.
    /// </summary>
    private void FindPath()
    {
        FindClosestNode();

        if (activePath[activePath.Count - 1] == destinationNode)
        {
            return;
        }

        FindClosestRowNode();

        if (activePath[activePath.Count - 1] == destinationNode)
        {
            return;
        }

        activePath.Add(destinationNode);
    }

    /// <summary>
    /// Searches all rows and booths, pooled in that order, for the node nearest the humanoid. The
    /// strict comparison keeps the first of equally near nodes. If every list is empty, null is
    /// added.
    /// </summary>
    private void FindClosestNode()
    {
        var temp = target.transform;
        float dist = int.MaxValue;
        GameObject closestNode = null;
        List<GameObject> list = new List<GameObject>();
        list.AddRange(row1);
        list.AddRange(row2);
        list.AddRange(row3);
        list.AddRange(row4);
        list.AddRange(boothNodes);
        for (int x = 0; x < list.Count; x++)
        {
            float newDist = Vector3.Distance(temp.position, list[x].transform.position);

            if (dist > newDist)
            {
                dist = newDist;
                closestNode = list[x];
            }
        }
        activePath.Add(closestNode);
    }

    /// <summary>
    /// For rows 1 to 3 only, finds each row's node nearest the humanoid, then adds whichever of
    /// these three is nearest the destination. A row wins only when it is strictly nearer than both
    /// others, so on a tie nothing is added.
    /// </summary>
    private void FindClosestRowToStartNode()
    {
        var temp = target.transform;
        float dist = int.MaxValue;
        int theirIndex1 = 0;
        int theirIndex2 = 0;
        int theirIndex3 = 0;

        for (int x = 0; x < row1.Count; x++)
        {
            float newDist = Vector3.Distance(temp.position, row1[x].transform.position);

            if (dist > newDist)
            {
                dist = newDist;
                theirIndex1 = x;
            }
        }

        dist = int.MaxValue;
        for (int x = 0; x < row2.Count; x++)
        {
            float newDist = Vector3.Distance(temp.position, row2[x].transform.position);

            if (dist > newDist)
            {
                dist = newDist;
                theirIndex2 = x;
            }
        }

        dist = int.MaxValue;
        for (int x = 0; x < row3.Count; x++)
        {
            float newDist = Vector3.Distance(temp.position, row3[x].transform.position);

            if (dist > newDist)
            {
                dist = newDist;
                theirIndex3 = x;
            }
        }

        float row1dist = Vector3.Distance(destinationNode.transform.position, row1[theirIndex1].transform.position);
        float row2dist = Vector3.Distance(destinationNode.transform.position, row2[theirIndex2].transform.position);
        float row3dist = Vector3.Distance(destinationNode.transform.position, row3[theirIndex3].transform.position);

        if (row1dist < row2dist && row1dist < row3dist)
        {
            activePath.Add(row1[theirIndex1]);
            return;
        }

        if (row2dist < row1dist && row2dist < row3dist)
        {
            activePath.Add(row2[theirIndex2]);
            return;
        }

        if (row3dist < row1dist && row3dist < row2dist)
        {
            activePath.Add(row3[theirIndex3]);
            return;
        }
    }

    /// <summary>
    /// Adds the node of the destination's row that is nearest the last path node, unless both are
    /// already in the same row. A booth start counts as NONE, so it always differs.
    /// </summary>
    private void FindClosestRowNode()
    {
        var activeRow = GetRow(activePath[activePath.Count - 1]);
        var destRow = GetRow(destinationNode);
        if (activeRow != destRow)
        {
            float dist = int.MaxValue;
            int theirIndex = 0;
            var temp = activePath[activePath.Count - 1].transform;
            List<GameObject> list = new List<GameObject>();
            switch (destRow)
            {
                case NodeRow.ROW1:
                    {
                        list = row1;
                        break;
                    }
                case NodeRow.ROW2:
                    {
                        list = row2;
                        break;
                    }
                case NodeRow.ROW3:
                    {
                        list = row3;
                        break;
                    }
                case NodeRow.ROW4:
                    {
                        list = row4;
                        break;
                    }
            }
            for (int x = 0; x < list.Count; x++)
            {
                float newDist = Vector3.Distance(temp.position, list[x].transform.position);

                if (dist > newDist)
                {
                    dist = newDist;
                    theirIndex = x;
                }
            }
            activePath.Add(list[theirIndex]);
        }
    }

    /// <summary>
    /// Reads the row from the parent's name. A name containing Booth gives NONE; otherwise Row is
    /// removed and the rest is parsed, so Row3 gives 3 and then ROW3. Any other name makes
    /// int.Parse throw.
    /// </summary>
    private NodeRow GetRow(GameObject node)
    {
        var rowName = node.transform.parent.gameObject.name;
        if (rowName.Contains("Booth"))
        {
            return NodeRow.NONE;
        }
        int rowNum = int.Parse(rowName.Replace("Row", ""));
        NodeRow result = (NodeRow)rowNum;
        return result;
    }
}

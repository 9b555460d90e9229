/*
 * Node for an A*-style grid path search. G cost is the parent's plus 10, or 10 for a node with no
 * parent. H is ten times the x/z Manhattan distance to the destination, or 0 when there is none,
 * and CostToReach is their sum. Equals compares only coordinates, so the same case reached through
 * different parents counts as equal. Following the Parent links rebuilds the path from the root to
 * this node.
 */
using UnityEngine;
using System.Collections.Generic;
public class PathNode {
    // Parent Node, Coordinates, Destination Node
    public PathNode Parent;
    public int X, Y, Z;

    public int CostToReach;
    public int G_MovementCost;
    public int H_HeuristicCost;

    public PathNode Destination;

    public PathNode(PathNode _parent, int _x, int _y, int _z, PathNode _destination)
    {
        Parent = _parent;
        X = _x; Y = _y; Z = _z; Destination = _destination;

        // Calcul des couts
        if (_parent != null)
        {
            G_MovementCost = _parent.G_MovementCost + 10; 
        }
        else
        {
            G_MovementCost = 10; 
        }

        // Cherche la distance depuis le node jusqu'a la destination en ignorant les obstacles
        if (_destination != null)
        {
            H_HeuristicCost = GetHeuristicCost(_destination);
        }
        else
        {
            H_HeuristicCost = 0;
        }

        CostToReach = G_MovementCost + H_HeuristicCost;

    }
    // Only compares coordinates of the nodes
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        PathNode other = obj as PathNode;
        if (other == null)
        {
            return false;
        }
        else
        {
            return (X == other.X) && (Y == other.Y) && (Z == other.Z);
        }
    }
    // Distance from node to target by ignoring obstacles

    public int GetHeuristicCost( PathNode destination)
    {
        // Y is ignored: from (1,0,2) to (4,3,0) the distance is 3+2=5, which gives 50.
        int distance = Mathf.Abs(X - destination.X) + Mathf.Abs(Z - destination.Z);
        return distance * 10;
    }

    public void PrintFullPath()
    {
        List<PathNode> pList = GetFullPathFromNode();

        for (int i = 0; i<pList.Count; i++)
        {
            Debug.Log("Step " + (i + 1) + " : " + pList[i].X + " " + pList[i].Y + " " + pList[i].Z);
        }
    }

    public List<PathNode> GetFullPathFromNode()
    {
        List<PathNode> result = new List<PathNode>();

        result.Insert(0, this);

        if (this.Parent != null)
        {
            // Recursion puts the ancestors in front, so the list runs from the root to this node.
            result.InsertRange(0, Parent.GetFullPathFromNode());
        }
        return result;
    }
    public override string ToString()
    {
        return X + " " + Y + " " + Z;
    }
}

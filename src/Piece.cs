/*
 * A piece shape as grid positions, plus a starting quantity; blocks_ starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Piece
{
    public int initialQuantity_;
    public List<GridPosition> blocks_;

    public Piece()
    {
        blocks_ = new List<GridPosition>();
    }
}

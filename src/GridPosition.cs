/*
 * An integer x/y pair; Same compares by value and returns false for null.
 */
using UnityEngine;

public class GridPosition
{
    public int x_, y_;

    public GridPosition()
    {
    }

    public GridPosition(int _x, int _y)
    {
        x_ = _x;
        y_ = _y;
    }

    public bool Same(GridPosition _obj)
    {
        if (_obj == null) return false;
        return x_ == _obj.x_ && y_ == _obj.y_;
    }
}

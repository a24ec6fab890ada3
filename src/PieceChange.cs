/*
 * Pairs a piece index with a quantity, both stored as given.
 */
using UnityEngine;

public class PieceChange
{
    public int index_;
    public int quantity_;

    public PieceChange(int _index, int _quantity)
    {
        index_ = _index;
        quantity_ = _quantity;
    }
}

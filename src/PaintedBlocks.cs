/*
 * Groups grid positions with a color and its integer color value. Each constructor sets only the
 * fields it takes. positions_ stays null with the color-only constructor, and the color fields
 * keep their defaults with the positions-only one.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaintedBlocks
{
    public List<GridPosition> positions_;
    public Color color_;
    public int colorValue_;

    public PaintedBlocks(List<GridPosition> _positions)
    {
        positions_ = _positions;
    }

    public PaintedBlocks(List<GridPosition> _positions, Color _color, int _colorValue)
    {
        positions_ = _positions;
        color_ = _color;
        colorValue_ = _colorValue;
    }

    public PaintedBlocks(Color _color, int _colorValue)
    {
        color_ = _color;
        colorValue_ = _colorValue;
    }
}

/*
 * Holds one parsed level: grid size, messages, a color palette, per-cell colors with their palette
 * indices in parallel lists, pieces and steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level
{
    public int gridSize_;
    public List<string> messages_;
    public List<Color> colorTypes_;
    public List<Color> colors_;
    public List<int> colorsValues_;
    public List<Piece> pieces_;
    public List<Step> steps_;

    /// <summary>
    /// Every list starts empty, so the parser can append to them without null checks.
    /// </summary>
    public Level()
    {
        messages_ = new List<string>();
        colorTypes_ = new List<Color>();
        colorsValues_ = new List<int>();
        colors_ = new List<Color>();
        pieces_ = new List<Piece>();
        steps_ = new List<Step>();
    }
}

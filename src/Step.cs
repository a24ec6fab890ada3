/*
 * Plain mutable data holder with three public integers, unvalidated, each defaulting to zero.
 */
using UnityEngine;
using DG.Tweening;

public class Step
{
    public int pieceNumber_;
    public int gridPositionNumber_;
    public int colorNumber_;
}

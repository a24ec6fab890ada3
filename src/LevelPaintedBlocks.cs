/*
 * A MonoBehaviour with an empty constructor, Start and Update; it holds no state.
 */
using UnityEngine;

public class LevelPaintedBlocks : MonoBehaviour 
{
	public LevelPaintedBlocks()
    {}

	void Start () 
	{
	}
	
	void Update ()
    {
	}
}

/*
 * A MonoBehaviour with an empty constructor, Start and Update; it holds no state.
 */
using UnityEngine;

public class Block : MonoBehaviour 
{
    public Block()
    { }

    void Start()
    {

    }

    void Update()
    {
    }
}

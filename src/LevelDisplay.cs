/*
 * Builds a square grid of colored blocks for the level preview. It scales the grid so the overall
 * size stays the same for any grid size.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDisplay : MonoBehaviour {

	public GameObject blockPrefab_;
	private List<GameObject> listBlocks_;

	private int size_;

	// Use this for initialization
	void Awake () {
		this.listBlocks_ = new List<GameObject>();
	}

	void Start () {
	
	}

	public void SetLevelDisplay(int _gridSize, List<Color> _blockColors){
		this.size_ = _gridSize;
		this.CreateBlocks (_blockColors);
		this.ResizeDisplay();
	}

	private void ResizeDisplay(){
		// Blocks are one unit apart, so a size of 10 gives a scale of 0.15 and a total width of
		// 1.5 units.
		float size = 10f / this.size_ * 0.15f;
		this.transform.localScale = new Vector3{
			x=size,
			y=size,
			z=1f
		};
	}
	
	private void CreateBlocks(List<Color> _blocks){

		float initXPos = - (this.size_/2f) + 0.5f;
		
		// Blocks are filled row by row from the bottom, with j = y * size + x, so the color list
		// needs at least size squared entries.
		for (int j = 0, y = 0; y < this.size_; y++) {
			for (int x = 0; x < this.size_; x++, j++) {
				Vector3 pos = new Vector3 ();
				pos.x = initXPos + (x);
				pos.y = initXPos + (y);
				pos.z = 0;
				GameObject pBlock = Instantiate (this.blockPrefab_, pos, Quaternion.identity) as GameObject;		
				pBlock.name = "LevelDisplayBlock" + y + "-" + x;
				LevelDisplayBlock blockScript = pBlock.GetComponent<LevelDisplayBlock>();
				pBlock.transform.SetParent(this.transform, false);				
				this.listBlocks_.Add(pBlock);
				blockScript.setColor(_blocks[j]);
			}
		}

	}
}

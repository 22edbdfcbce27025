/*
 * Animates the eye texture as a sprite sheet by shifting and scaling the main texture of the
 * renderer's material. Start and ResetEye show a single frame (one cell at 1 fps). When rollEye is
 * set, Update plays an 8-cell sequence at 48 fps for one second, then clears the flag and resets
 * to the single frame. Both random branches pass the same arguments.
 */
using UnityEngine;

public class FrogEyeTexAni : MonoBehaviour {
	public int colCount =4;
	public int rowCount =4;
	
	public int rowNumber = 0; //Zero Indexed
	public int colNumber = 0; //Zero Indexed
	
	public int totalCells = 4;
	public int fps = 10;
	
	private Vector2 offset;
	
	
	
	public float checkTime;
	public bool rollEye;
	private bool justOne =true;
	private int rndNum;
	void Start () 
	{
		PlayEyeAni(4,2,0,0,1,1);
	}
	
	void Update()
	{
		if(rollEye==true)
		{
			// checkTime counts the time the roll has been playing. At 1 second or more, the else
			// branch ends the roll and resets its state.
			checkTime += Time.deltaTime;
			if(checkTime < 1)
			{
				if(justOne == true)
				{
					justOne = false;
					rndNum = Random.Range(0, 2);
				}
				if(rndNum==0)
				{
					PlayEyeAni(4,2,0,0,8,48);
				}
				else
				{
					PlayEyeAni(4,2,0,0,8,48);
				}
				
			}
			else
			{
				checkTime=0;
				rollEye=false;
				justOne =true;
				PlayEyeAni(4,2,0,0,1,1);
			}
		}
		
	}
	
	
	public void ResetEye()
	{
		PlayEyeAni(4,2,0,0,1,1);
	}
	
	/// <summary>
	/// The parameters hide the public fields of the same names, so this method uses only the values
	/// passed in.
	/// </summary>
	public void PlayEyeAni(int colCount, int rowCount, int rowNumber,int colNumber,int totalCells,int fps)
	{
		// The frame comes from global Time.time rather than the moment the roll started, so a roll
		// can begin on any cell.
		float index = Time.time * fps;
		
		index = index % totalCells;
		
		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		
		// Cells run left to right, then down. With colCount 4 and totalCells 8, an index of 5.3
		// gives uIndex 1 and vIndex 1.
		var uIndex = (int)(index % colCount);
		var vIndex = (int)(index / colCount);
		
		// The V offset is measured from the top because UV origin is bottom-left. With rowCount 2,
		// size.y is 0.5, so row 0 gets y 0.5 and row 1 gets y 0.
		offset = new Vector2 ((uIndex + colNumber) * size.x,(1.0f - size.y) - (vIndex + rowNumber) * size.y);
		
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale  ("_MainTex", size);
	}
	
}

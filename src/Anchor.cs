/*
 * Pins a GUITexture to one corner of the screen. On Start its pixelInset is read as laid out for
 * an 800×480 design screen, and the gap to the chosen right or top edge is measured there. The
 * inset is then moved so that the same gap holds against the real Screen size. Only the first flag
 * set takes effect, checked in the order left-bottom, right-bottom, left-top, right-top.
 */
using UnityEngine;

public class Anchor : MonoBehaviour
{
	
	public float defaultWidth = 800;
	public float defaultHeight = 480;
	public float marginLeft = 0;
	public float marginRight = 0;
	public float marginTop = 0;
	public float marginBottom = 0;
	private float x;
	private float y;
	public bool LeftBottomAlign = false;
	public bool RightBottomAlign = false;
	public bool LeftTopAlign = false;
	public bool RightTopAlign = false;
	
	// Use this for initialization
	void Start()
	{
		// Left-bottom needs no change because pixelInset already counts from the left and bottom
		// edges, so the inset is rebuilt with the same values.
		if (LeftBottomAlign) { //HorSta TopSta
				x = guiTexture.pixelInset.x;
				y = guiTexture.pixelInset.y;
				guiTexture.pixelInset = new Rect (x, y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
		}
		else if (RightBottomAlign) { //HorEnd  TopSta
				// Example: inset x 650 and width 100 give marginRight 800-650-100 = 50; on a
				// 1280-wide screen x becomes 1280-100-50 = 1130.
				marginRight = defaultWidth - guiTexture.pixelInset.x - guiTexture.pixelInset.width;
				x = Screen.width - (int)guiTexture.pixelInset.width - marginRight;
				y = guiTexture.pixelInset.y;
				guiTexture.pixelInset = new Rect (x, y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
		}
		else if (LeftTopAlign) { //HorSta TopEnd
				marginTop = defaultHeight - guiTexture.pixelInset.y - guiTexture.pixelInset.height;
				x = guiTexture.pixelInset.x;
				y = Screen.height - (int)guiTexture.pixelInset.height - marginTop;
				guiTexture.pixelInset = new Rect (x, y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
		}
		else if (RightTopAlign) { //HorEnd  TopEnd
				marginRight = defaultWidth - guiTexture.pixelInset.x - guiTexture.pixelInset.width;
				marginTop = defaultHeight - guiTexture.pixelInset.y - guiTexture.pixelInset.height;
				x = Screen.width - (int)guiTexture.pixelInset.width - marginRight;
				y = Screen.height - (int)guiTexture.pixelInset.height - marginTop;
				guiTexture.pixelInset = new Rect (x, y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
		}
	}
}

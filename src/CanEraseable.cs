/*
 * Lets a sprite be painted over by dragging the mouse or a pen object. Start copies the sprite's
 * texture, or a nearly transparent blank the size of coverTex, into an editable texture. Each
 * Update, while the subclass's Check_bool allows it, a thick line is stamped from the last point
 * to the current one. In fill mode the stroke reveals coverTex's pixels, and in clear mode it
 * writes nearly transparent pixels. After each stroke a coarse sampling checks for completion and
 * then calls Finish_Fill or Finish_Clear.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine.UI;

public abstract class CanEraseable : MonoBehaviour
{
	public Texture2D coverTex;
	public bool canClear, canFill;
	public GameObject pen;
	/// <summary>
	/// Brush size in texture pixels: it shifts the hit point by R/2 and pads the drawn rectangle by
	/// R on each side.
	/// </summary>
	public int R = 30;

	private Vector3 adjust;
	private SpriteRenderer render;
	private Texture2D eraseTex;
	public Texture2D currentTex;
	private bool isClear, isFill;
	private Vector3 from, to;
	private bool isCleaning;

	public abstract void Before_Drawn ();

	public abstract bool Check_bool();

	public abstract void Finish_Fill();

	public abstract void Finish_Clear();

	void Start ()
	{
		isCleaning = false;
		render = GetComponent<SpriteRenderer> ();
		if (render.sprite == null && coverTex != null) {
			//If we haven't manually assigned a Texture2D, create one the same size as the cover.
			currentTex = new Texture2D (coverTex.width, coverTex.height);
			//Set every pixel of the Texture2d to nearly transparent.
			for (int x = 0; x < coverTex.width; x++) {
				for (int y = 0; y < coverTex.height; y++) {
					currentTex.SetPixel (x, y, new Color (1, 1, 1, .002f));
				}
			}
			currentTex.Apply ();

		} else {
			currentTex = render.sprite.texture; // set currentTex to our image.
		}
		//Allow this object to be erased.
		if (eraseTex == null) {
			eraseTex = new Texture2D (currentTex.width, currentTex.height); // creates an empty Texture2D same size as our image.
		}
		// The sprite is rebuilt from eraseTex, so strokes write into this copy rather than the
		// source texture, which must be readable for GetPixels.
		eraseTex.SetPixels (currentTex.GetPixels ()); // copy the pixels from our image to the eraseable image.
		eraseTex.Apply ();
		render.sprite = Sprite.Create (eraseTex, new Rect (0, 0, currentTex.width, currentTex.height), new Vector2 (0.5f, 0.5f));
		Before_Drawn ();	
	}

	public void setAdjust(Vector3 v){
		this.adjust = v;
	}

	public void setCoverText(Texture2D cover){
		this.coverTex = cover;
	}

	/// <summary>
	/// Enabling clear resets isClear so completion is checked again, and from moves to the current
	/// pointer so the next stroke does not join an earlier one.
	/// </summary>
	public void setCanClear(bool bo){
		this.canClear = bo;
		if (bo) {
			this.isClear = false;
		}

		Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition); 
		if (pen != null) {
			point = pen.transform.position;
		}
		point = point - transform.position + adjust;
		// World offset to pixel uses 100 pixels per unit and a centred pivot; for a 512-wide
		// texture with R = 30, an offset x of 0.5 gives 50 + 256 - 15 = 291.
		int x = (int)(point.x * 100) + eraseTex.width / 2 - R / 2;
		int y = (int)(point.y * 100) + eraseTex.height / 2 - R / 2;
		this.from.x = x;
		this.from.y = y;
	}

	public void setCanFill(bool bo){
		this.canFill = bo;
		if (bo) {
			this.isFill = false;
		}
		Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition); 
		if (pen != null) {
			point = pen.transform.position;
		}
		point = point - transform.position + adjust;
		int x = (int)(point.x * 100) + eraseTex.width / 2 - R / 2;
		int y = (int)(point.y * 100) + eraseTex.height / 2 - R / 2;
		this.from.x = x;
		this.from.y = y;
	}

	public void setFrom(Vector3 v){
		this.from = v;
	}

	void Update ()
	{
		if (!Check_bool()) {
			return;
		}
		if ((canClear && !isClear) || (canFill && !isFill)) {
			Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition); 
			if (pen != null) {
				point = pen.transform.position;
			}
			point = point - transform.position + adjust;

			//Calculate where the hit point is on the texture
			int x = (int)(point.x * 100) + eraseTex.width / 2 - R / 2;
			int y = (int)(point.y * 100) + eraseTex.height / 2 - R / 2;
			to.x = x;
			to.y = y;
			//Calculate the bounding rectangle for drawing the line, and clamp to texture size.
			float size = R;
			// Rectangle covering the segment from-to, widened by R and clamped to the texture;
			// from.x 100, to.x 120 and R 30 give x from 70 to 150.
			int startX = (int)Mathf.Clamp (Mathf.Min (from.x, to.x) - size, 0, eraseTex.width);
			int startY = (int)Mathf.Clamp (Mathf.Min (from.y, to.y) - size, 0, eraseTex.height);
			float endX = Mathf.Clamp (Mathf.Max (from.x, to.x) + size, 0, eraseTex.width);
			float endY = Mathf.Clamp (Mathf.Max (from.y, to.y) + size, 0, eraseTex.height);
			int blockWidth = (int)(endX - startX);
			int blockHeight = (int)(endY - startY);
			// A pixel is painted when its centre lies within R + 1 of the segment; for R = 30 that
			// is a squared distance of 961.
			float maxDist = (R + 1) * (R + 1);

			Color[] colors = eraseTex.GetPixels (startX, startY, blockWidth, blockHeight);		
			Color[] colorCan = colors;

			
			if (canFill) {
				// Fill reads the same rectangle from coverTex, so coverTex must be at least as
				// large as eraseTex.
				colorCan = coverTex.GetPixels (startX, startY, blockWidth, blockHeight);
			}
				
			Color tran = new Color (0, 0, 0, .002f);
			Vector2 block = new Vector2 (startX, startY);
			//For each pixel in the bounding rect, set the erase texture's pixel if it falls within the eraser's area.
			for (int ay = 0; ay < blockHeight; ay++) {
				for (int ax = 0; ax < blockWidth; ax++) {
					Vector2 p = new Vector2 (ax, ay) + block;
					Vector2 p2 = p + new Vector2 (0.5f, 0.5f);
					// Distance is measured to the nearest point on the segment, so fast pointer
					// motion still leaves an unbroken stroke.
					Vector2 diff = p2 - NearestPointStrict (from, to, p2);
					float sqrdDist = diff.sqrMagnitude;


					if(sqrdDist > maxDist)
						continue;

					if (canFill) {
						if (colorCan [ay * blockWidth + ax].a != 0) {
							colors [ay * blockWidth + ax] = colorCan [ay * blockWidth + ax];
						} else {
							colors [ay * blockWidth + ax] = tran;
						}
						
			
					} else if (canClear) {
						isCleaning = true;
						sqrdDist = GaussFalloff (Mathf.Sqrt (sqrdDist), R);

						if (sqrdDist > 0) {
						} else {
							tran = colors [ay * blockWidth + ax];
						}
						colors [ay * blockWidth + ax] = tran;
					}
				}
			}

			eraseTex.SetPixels (startX, startY, blockWidth, blockHeight, colors, 0);
			eraseTex.Apply ();

			//prepare for the next frame.
			from = to;

			// At most one completion check runs per frame, with clear taking priority; from was
			// already set to to so the next frame continues this stroke.
			if (!isClear &&canClear) {
				checkClear ();
			
			} else if (!isFill && canFill) {
				checkFill ();
			}
		}
	}

	public void clearEraseTex(){
		Color tt = new Color (1, 1, 1, .002f);
		for(int y = 0; y < eraseTex.height; y++)
		{
			for(int x = 0; x < eraseTex.width; x++)
			{
				eraseTex.SetPixel (x, y, tt);
			}
		}
		eraseTex.Apply ();
	}

	public bool checkClear(){
		int count = 0;
		int total = 0;
		// Samples a grid stepping width/10 by height/10, about ten by ten points; a 500 by 400
		// texture gives 100 samples, and more than 5 with alpha above 0.02 means not clear yet.
		int pixW = eraseTex.width / 10;
		int pixH = eraseTex.height / 10; 
		// isClear stays true on success, which stops further clear strokes in Update.
		isClear = true;
		for (int a = 0; a < eraseTex.width; a +=pixW) {
			
			for (int b = 0; b < eraseTex.height; b += pixH) {
				total++;
				if (eraseTex.GetPixel (a, b).a > 0.02f)
				{
					count++;
				}
			}
		}
		float k = (float)count / total;
		if (k > 0.05f) {
			isClear = false;
			return false;

		} else {
			clearEraseTex ();
			Finish_Clear ();
			return true;
		} 
	}

	public bool checkFill(){
		
		// Fill counts as done when each sampled point where the cover is visible (alpha above
		// 0.02) matches the cover; on success the whole cover is copied in.
		int pixW = eraseTex.width / 10;
		int pixH = eraseTex.height / 10; 
		isFill = true;
		for (int a = 0; a < eraseTex.width; a +=pixW) {
			for (int b = 0; b < eraseTex.height; b += pixH) {
				if (coverTex.GetPixel (a, b).a > 0.02f && eraseTex.GetPixel (a, b) != coverTex.GetPixel (a, b)){
					isFill = false;
					return false;
				}				
			}
		}
		eraseTex.SetPixels (coverTex.GetPixels ());
		eraseTex.Apply ();
		Finish_Fill ();
		return true;
	}

	//Normalize a point, aka "Set its length to 1"
	static Vector2 Normalize (Vector2 p)
	{
		// calculate the length of the point
		float length = p.magnitude;
		//Divide the X and Y components of point by the length
		return p / length;
	}


	/// <summary>
	/// Returns 360 to the power of -(distance/inRadius)^2.5 - 0.01, clamped to 0..1: about 0.94 at
	/// distance 0 and about 0.0016 at 1.03 radii.
	/// </summary>
	static float GaussFalloff (float distance, float inRadius)
	{
		
		return Mathf.Clamp01 (Mathf.Pow (360.0f, -Mathf.Pow (distance / inRadius, 2.5f) - 0.01f));
	}

	/// <summary>
	/// Projects point onto the segment and clamps it to the ends; a zero-length segment returns
	/// lineStart, and the divisor is 1 because the direction is normalised.
	/// </summary>
	static Vector2 NearestPointStrict (Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		Vector2 lineDirection = lineEnd - lineStart;
		if (lineDirection.sqrMagnitude == 0) {
			return lineStart;
		}
		Vector2 lineDirectionNormalized = Normalize (lineDirection);
		float closestPoint = Vector2.Dot (point - lineStart, lineDirectionNormalized) / Vector2.Dot (lineDirectionNormalized, lineDirectionNormalized);
		return lineStart + Mathf.Clamp (closestPoint, 0.0f, lineDirection.magnitude) * lineDirectionNormalized;
	}
}

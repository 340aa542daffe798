/*
 * Lets the player paint with the mouse onto a working copy of a sprite's texture. Start builds
 * that copy (eraseTex) from the sprite's texture, or from a near-transparent canvas sized like
 * coverTex when there is no sprite, and shows it as the sprite. While check is true, Update maps
 * the cursor to pixel coordinates (world offset × 100, centred on the texture). In ADDTEXT mode it
 * stamps muc there; in the other modes it sweeps a capsule of radius R from the previous point to
 * the current one and writes pixels by mode. The fields from, to and inReset carry a stroke from
 * frame to frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DrawnFinal : MonoBehaviour
{

	/// <summary>
	/// Picks how swept pixels are written. TEXT, DEL, YELLOWBOUND and INVISIONBOUND have their own
	/// cases, ADDTEXT takes the stamping path, and CO, BIGCO and SEVEL fall to the solid-colour
	/// default; BIGCO also triples the radius.
	/// </summary>
	public enum MODE
	{
		TEXT,
		ADDTEXT,
		CO,
		BIGCO,
		DEL,
		SEVEL,
		YELLOWBOUND,
		INVISIONBOUND
	}

	public MODE mode;
	[Header("4 add(add text)")]
	public Texture2D muc;
	[Header("4 drawn(-_-)")]
	public Texture2D coverTex;
	[Header("just active if things active:")]
	public GameObject[] thing2Checks;

	public Color myColor;
	/// <summary>
	/// Offset added to the cursor before pixel mapping in the brush modes and the setCan* methods,
	/// but not in ADDTEXT.
	/// </summary>
	Vector3 adjust;

	SpriteRenderer render;
	Texture2D eraseTex;
	Texture2D currentTex;
	bool isClear ;
	bool isFill ;
	/// <summary>
	/// Brush radius in pixels; R / 2 is also subtracted from the mapped cursor position.
	/// </summary>
	public int R = 30;
	Vector3 from;
	Vector3 to;
	/// <summary>
	/// While true, the next painted frame snaps from to to, so a new stroke does not join the last
	/// point of the previous one.
	/// </summary>
	bool inReset = true;
	public SpriteRenderer obEnd;
	public SpriteRenderer obEnd2;
	public bool check;
	public GameObject obCheck;

	void Start ()
	{
		myColor.a = 1f;
		render = GetComponent<SpriteRenderer> ();

		// The blank canvas uses alpha 0.002, nearly invisible but not zero, which matters to the
		// alpha tests in Update.
		if (render.sprite == null && coverTex != null) {
			currentTex = new Texture2D (coverTex.width, coverTex.height);
			for (int i = 0; i < coverTex.width; i++) {
				for (int j = 0; j < coverTex.height; j++) {
					currentTex.SetPixel (i, j, new Color (1, 1, 1, 0.002f));
				}
			}
			currentTex.Apply ();
		} else {
			// GetPixels on this texture needs it to be readable.
			currentTex = render.sprite.texture;
			currentTex.Apply ();
		}

		if (eraseTex == null) {
			eraseTex = new Texture2D (currentTex.width, currentTex.height);
		}
		// Copying lets strokes change eraseTex and leave the source texture untouched.
		eraseTex.SetPixels (currentTex.GetPixels ());
		eraseTex.Apply ();
		// A centred pivot and Sprite.Create's default of 100 pixels per unit match the "× 100 +
		// width / 2" mapping in Update.
		render.sprite = Sprite.Create (eraseTex, new Rect (0, 0, currentTex.width, currentTex.height), new Vector2 (0.5f, 0.5f));
		// Calls changemMaiCo every 0.05 s for the life of the component.
		InvokeRepeating ("changemMaiCo", 0.05f, 0.05f);
		Debug.Log ("Color:" + eraseTex.GetPixel (0, 0));

		Debug.Log ("W=" + currentTex.width + "H =" + currentTex.height);
	}


	/// <summary>
	/// Both renderers get sprites over eraseTex itself, so later strokes also appear on them.
	/// </summary>
	public void setObEnd ()
	{
		obEnd.sprite = Sprite.Create (eraseTex, new Rect (0, 0, eraseTex.width, eraseTex.height), new Vector2 (0.5f, 0.5f));



		obEnd2.sprite = Sprite.Create (eraseTex, new Rect (0, 0, eraseTex.width, eraseTex.height), new Vector2 (0.5f, 0.5f));
	}

	public void setAdjust (Vector3 v)
	{
		adjust = v;
	}

	public void setCoverText (Texture2D cover)
	{
		coverTex = cover;
	}
	/// <summary>
	/// The argument is unused; this only moves from to the cursor's pixel. Example: cursor 0.5
	/// units right, width 512, R 30 gives px = 50 + 256 − 15 = 291.
	/// </summary>
	public void setCanClear (bool bo)
	{
		Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		p = p - transform.position + adjust;

		int px = (int)(p.x * 100) + eraseTex.width / 2 - R / 2;
		int py = (int)(p.y * 100) + eraseTex.height / 2 - R / 2;

		from.x = px;
		from.y = py;
	}

	/// <summary>
	/// Same as setCanClear, including the unused argument.
	/// </summary>
	public void setCanFill (bool bo)
	{
		Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		p = p - transform.position + adjust;

		int px = (int)(p.x * 100) + eraseTex.width / 2 - R / 2;
		int py = (int)(p.y * 100) + eraseTex.height / 2 - R / 2;

		from.x = px;
		from.y = py;
	}

	public void setFrom (Vector3 v)
	{
		from = v;

	}

	/// <summary>
	/// True if any listed object is active; an empty array gives false, so painting never starts.
	/// </summary>
	bool checkActive ()
	{
		foreach (GameObject g in thing2Checks) {
			if (g.activeSelf) {
				return true;
			}
		}
		return false;
	}

	void OnMouseDown ()
	{
		check = checkActive ();
	}

	void OnMouseUp ()
	{
		check = false;
	}

	void Update ()
	{

		// Idle frames mark inReset so the next stroke starts fresh.
		if (!check) {
			if (!inReset) {
				inReset = true;
			}
			return;
		}
		if (mode == MODE.ADDTEXT) {
			// This local R shadows the field; (int)1 / 2 is 0, so no offset is applied.
			float R = 1;
			Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			p = p - transform.position;

			int px = (int)(p.x * 100) + eraseTex.width / 2 - (int)R / 2;
			int py = (int)(p.y * 100) + eraseTex.height / 2 - (int)R / 2;
			// Keeps a stamp centred on px inside the texture. Example: muc 64 wide, texture 512
			// gives px in [32, 480].
			px = Mathf.Clamp (px, muc.width / 2, eraseTex.width - muc.width / 2);
			py = Mathf.Clamp (py, muc.height / 2, eraseTex.height - muc.height / 2);

			// At px = 480 the width is still 64 and the stamp covers columns 448 to 511.
			int w = Mathf.Clamp (muc.width, 0, eraseTex.width - px);
			int h = Mathf.Clamp (muc.height, 0, eraseTex.height - py);


			Debug.Log (w + "," + h);
			Color[] colorRe = muc.GetPixels (0, 0, w, h, 0);

			Color[] colorCay = eraseTex.GetPixels (px - w / 2, py - h / 2, w, h, 0);
			// Stamp pixels whose alpha is exactly 0 keep the canvas pixel, so only the visible
			// parts of muc are written.
			for (int l = 0; l < colorRe.Length; l ++) {
				if (colorRe [l].a == 0) {
					colorRe [l] = colorCay [l];
				}
			}



			eraseTex.SetPixels (px - w / 2, py - h / 2, w, h, colorRe, 0);
			eraseTex.Apply ();
		} else {
			Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			p = p - transform.position + adjust;

			int px = (int)(p.x * 100) + eraseTex.width / 2 - R / 2;
			int py = (int)(p.y * 100) + eraseTex.height / 2 - R / 2;

			to.x = px;
			to.y = py;

			// On the first frame of a stroke from equals to, so the capsule is a disc.
			if (inReset) {
				from.x = to.x;
				from.y = to.y;

				inReset = false;

			}
			// Pads the segment's bounding box by the brush radius and clamps it to the texture, so
			// only that region is read and written.
			float paddingBorders = mode == MODE.BIGCO ? R * 3 : R;
			int minY = (int)Mathf.Clamp (Mathf.Min (from.y, to.y) - paddingBorders, 0, eraseTex.height);
			int minX = (int)Mathf.Clamp (Mathf.Min (from.x, to.x) - paddingBorders, 0, eraseTex.width);


			float maxY = Mathf.Clamp (Mathf.Max (from.y, to.y) + paddingBorders, 0, eraseTex.height);
			float maxX = Mathf.Clamp (Mathf.Max (from.x, to.x) + paddingBorders, 0, eraseTex.width);
			int width = (int)(maxX - minX);
			int height = (int)(maxY - minY);
			// The squared radius avoids a square root per pixel; R 30 gives 961.
			float Rsquared_1 = (R + 1) * (R + 1);

			if (mode == MODE.BIGCO) {
				Rsquared_1 = ((R * 3) + 1) * ((R * 3) + 1);
			}
			// GetPixels returns rows bottom-up, so pixel (x, y) of the box is at index y * width +
			// x.
			Color[] colorCongXanh = eraseTex.GetPixels (minX, minY, width, height, 0);




			// Outside TEXT this aliases the same array. In TEXT it reads the same box from
			// coverTex, which must be at least as large.
			Color[] colorCoFace = colorCongXanh;
			if (mode == MODE.TEXT) {
				colorCoFace = coverTex.GetPixels (minX, minY, width, height, 0);
			}

			Color colora = new Color (0, 0, 0, 0.002f);
			Vector2 from2d = new Vector2 (minX, minY);
			for (int y = 0; y < height; ++y) {
				for (int x = 0; x < width; ++x) {
					Vector2 fullPos = (new Vector2 (x, y) + from2d);
					Vector2 center = fullPos + new Vector2 (0.5f, 0.5f);
					// Squared distance from the pixel centre to the nearest point of the segment;
					// pixels outside the capsule are skipped.
					float distance = (center - NearestPointStrict (from, to, center)).sqrMagnitude;
					if (distance > Rsquared_1)
						continue;

					switch (mode) {
					case MODE.TEXT:
						// Reveals coverTex where it has any alpha, else writes a faint transparent
						// black.
						if (colorCoFace [y * width + x].a != 0) {
							colorCongXanh [y * width + x] = colorCoFace [y * width + x];
						} else {
							colorCongXanh [y * width + x] = colora;
						}
						break;
					case MODE.DEL:
						// Overwrites with black at alpha 0.02.
						colora = new Color (0, 0, 0, 0.02f);
						distance = GaussFalloff (Mathf.Sqrt (distance), R);
						if (distance <= 0) {
							colora = colorCongXanh [y * width + x];
						}
						colorCongXanh [y * width + x] = colora;
						break;
					case MODE.YELLOWBOUND:
						myColor.a = 1;
						colora = myColor;
						colora.a = 1;
						// Falloff drops below 0.05 beyond about 0.76 R (about 23 px at R 30), so
						// only a rim turns yellow, and only where ColorDes.Compare with myColor is
						// false.
						distance = GaussFalloff (Mathf.Sqrt (distance), R);
						if (distance > 0) {

							if (!ColorDes.Compare (colorCongXanh [y * width + x], myColor) && distance < 0.05) {
								colora = Color.yellow;
							}
						} else {
							colora = colorCongXanh [y * width + x];
						}

						// Pixels with alpha 0.1 or less stay unchanged, so painting stays inside
						// drawn or opaque areas.
						if (colorCongXanh [y * width + x].a > 0.1f) {
							colorCongXanh [y * width + x] = colora;
						}
						break;
					case MODE.INVISIONBOUND:
						myColor.a = 1;
						colora = myColor;
						colora.a = 1;
						distance = GaussFalloff (Mathf.Sqrt (distance), R);
						if (distance > 0) {

							if (ColorDes.Compare (colorCongXanh [y * width + x], myColor)) {
								colora = ColorDes.ColorFaceUp (colora);
							} else {
								// Falloff below 0.8 starts near 0.24 R and below 0.3 near 0.52 R.
								// Unmatched pixels get solid myColor in the core and lighter, more
								// transparent rings outward.
								if (distance < 0.8f) {
									colora.r = myColor.r + 0.1f;
									colora.g = myColor.g + 0.1f;
									colora.b = myColor.b + 0.1f;
									colora.a = 0.8f;
								}
								if (distance < 0.3f) {
									colora.r = myColor.r + 0.2f;
									colora.g = myColor.g + 0.2f;
									colora.b = myColor.b + 0.2f;
									colora.a = 0.5f;
								}
							}

						} else {
							colora = colorCongXanh [y * width + x];
						}

						if (colorCongXanh [y * width + x].a > 0.1f) {
							colorCongXanh [y * width + x] = colora;
						}
						break;
					default:
						// Solid opaque myColor; in SEVEL it is the random colour from
						// changemMaiCo.
						colora = myColor;
						colora.a = 1;
						distance = GaussFalloff (Mathf.Sqrt (distance), R);
						colorCongXanh [y * width + x] = colora;
						break;
					}
				}
			}

			// After the write, from becomes to, so the next frame continues the line from here.
			eraseTex.SetPixels (minX, minY, width, height, colorCongXanh, 0);
			eraseTex.Apply ();
			from = to;
		}
	}

	/// <summary>
	/// In SEVEL mode this picks a new random opaque colour every 0.05 s.
	/// </summary>
	void changemMaiCo ()
	{
		if (mode == MODE.SEVEL) {
			myColor = new Color (UnityEngine.Random.Range (0, 1f), UnityEngine.Random.Range (0, 1f), UnityEngine.Random.Range (0, 1f), 1f);
		}
	}

	/// <summary>
	/// Resets every pixel to the same near-transparent white that Start uses for a blank canvas.
	/// </summary>
	public void clearEraseTex ()
	{
		Color colora = new Color (1, 1, 1, 0.002f);
		for (int y = 0; y < eraseTex.height; ++y) {
			for (int x = 0; x < eraseTex.width; ++x) {
				eraseTex.SetPixel (x, y, colora);
			}
		}

		eraseTex.Apply ();		
	}

	static Vector2 Normalize (Vector2 p)
	{
		float magnitude = p.magnitude;
		return p / magnitude;
	}

	/// <summary>
	/// Computes 360^−((d / r)^2.5 + 0.01) clamped to 0..1: about 0.943 at d = 0 and about 0.0026 at
	/// d = r.
	/// </summary>
	static float GaussFalloff (float distance, float inRadius)
	{
		return Mathf.Clamp01 (Mathf.Pow (360, -Mathf.Pow (distance / inRadius, 2.5f) - 0.01f));
	}

	/// <summary>
	/// Projects point onto the segment and clamps it between the ends; a zero-length segment
	/// returns its start.
	/// </summary>
	static Vector2 NearestPointStrict (Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		Vector2 fullDirection = lineEnd - lineStart;
		if (fullDirection.sqrMagnitude == 0) {
			return lineStart;
		}
		Vector2 lineDirection = Normalize (fullDirection);
		float closestPoint = Vector2.Dot (point - lineStart, lineDirection) / Vector2.Dot (lineDirection, lineDirection);
		return lineStart + (Mathf.Clamp (closestPoint, 0.0f, fullDirection.magnitude) * lineDirection);
	}

	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is reset.
	/// </summary>
	public void Reset ()
	{
		inReset = true;
	}

	/// <summary>
	/// Copies inputText pixel by pixel into the same coordinates of eraseTex. Before Start has run,
	/// it sets the sprite instead, and Start then copies it.
	/// </summary>
	public void changeAllText (Texture2D inputText)
	{
		if (eraseTex != null) {
			for (int i = 0; i < inputText.width; i++) {
				for (int j = 0; j < inputText.height; j++) {
					eraseTex.SetPixel (i, j, inputText.GetPixel (i, j));
				}
			}
			eraseTex.Apply ();
		} else {
			SetText (Sprite.Create (inputText, new Rect (0, 0, inputText.width, inputText.height), new Vector2 (0.5f, 0.5f)));
		}
	}

	public void SetText (Sprite inputSprite)
	{
		gameObject.GetComponent<SpriteRenderer> ().sprite = inputSprite;
	}



}

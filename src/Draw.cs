using UnityEngine;

public class Draw : MonoBehaviour {
	public SpriteRenderer render;
	// Use this for initialization
	void Start () {
		this.GetComponent<SpriteRenderer>().sprite = Sprite.Create(render.sprite.texture, new Rect(0, 0, render.sprite.texture.width, render.sprite.texture.height), new Vector2(0.5f, 0.5f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

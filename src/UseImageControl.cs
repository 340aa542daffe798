/*
 * Holds a sprite chosen by index. Start picks it at random, from the saved IndexChar, or from a
 * saved index stored under the key of whichever category flag is set. Show later swaps the sprite
 * and writes the index back under the same key. Other methods fade the sprite, snap it onto a
 * same-tagged trigger object, spawn effects and play a random SoundList clip.
 */
using UnityEngine;

public class UseImageControl : MonoBehaviour {
	public Sprite[] sprite;
	SpriteRenderer render;
	public bool random;
	public bool check;
	public int id;
	bool visiable;
	public bool isBox;
	public GameObject []listCouter;
	public GameObject anny;
	public bool checkCouter;
	public bool checkZ;
	GameObject obTrigger;
	public GameObject effect;
	public GameObject RandomSource;
	public bool checkFeed;
	public bool checkUI;
	public bool checkLayer;
	public bool mimat,mat,longmay,longmi,moi,toc,bongtai,phanma,vienmat,nhubong,ao,tuixach,giay,vongco,vuognmien;
	// Use this for initialization
	void Start () {
		render = GetComponent<SpriteRenderer> ();
	
		// The flags are applied in this order, so when several are set the last matching one, down
		// to giay, decides the sprite.
		if(random)
		render.sprite=sprite[Random.Range(0,sprite.Length)];
		if(isBox)
			collider2D.enabled=true;
		// Every saved index must be below sprite's length, or the lookup throws.
		if(checkFeed)
		render.sprite=	sprite[PlayerPrefs.GetInt("IndexChar",0)];


		if(mimat)
			render.sprite=	sprite[PlayerPrefs.GetInt("mimat",0)];
		if(mat)
			render.sprite=	sprite[PlayerPrefs.GetInt("mat",0)];
		if(longmay)
			render.sprite=	sprite[PlayerPrefs.GetInt("longmay",0)];
		if(longmi)
			render.sprite=	sprite[PlayerPrefs.GetInt("longmi",0)];
		if(moi)
			render.sprite=	sprite[PlayerPrefs.GetInt("moi",0)];
		if(toc)
			render.sprite=	sprite[PlayerPrefs.GetInt("toc",0)];
		if(bongtai)
			render.sprite=	sprite[PlayerPrefs.GetInt("bongtai",0)];
		if(phanma)
			render.sprite=	sprite[PlayerPrefs.GetInt("phanma",0)];
		if(vienmat)
			render.sprite=	sprite[PlayerPrefs.GetInt("vienmat",0)];
		if(nhubong)
			render.sprite=	sprite[PlayerPrefs.GetInt("nhubong",0)];
		if(ao)
			render.sprite=	sprite[PlayerPrefs.GetInt("ao",0)];
		if(tuixach)
			render.sprite=	sprite[PlayerPrefs.GetInt("tuixach",0)];
		if(vongco)
			render.sprite=	sprite[PlayerPrefs.GetInt("vongco",0)];
		// The flag is spelled vuognmien but the key is vuongmien, the same key Show writes.
		if(vuognmien)
			render.sprite=	sprite[PlayerPrefs.GetInt("vuongmien",0)];
		if(giay)
			render.sprite=	sprite[PlayerPrefs.GetInt("giay",0)];

	}
	
	// Update is called once per frame
	void Update () {
		if(visiable)
		{
			Color c=gameObject.GetComponent<SpriteRenderer>().color;
			// Alpha falls by 0.005 each frame, so a full fade takes 200 frames whatever the frame
			// rate.
			c.a-=0.005f;
			if(c.a<=0)
			{
				c.a=0;
			}
			gameObject.GetComponent<SpriteRenderer>().color=c;
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{

			// Only colliders with this object's tag are remembered, and the latest one replaces
			// any earlier one.
			if (other.gameObject.tag == gameObject.tag)
			
				obTrigger = other.gameObject;
			

	}
	void EndMove()
	{
		// When a match exists, this object takes its position and parent, and the match is
		// destroyed.
		if(obTrigger!=null)
		{
			transform.position=obTrigger.transform.position;	
			transform.parent	=obTrigger.transform.parent;
			Destroy(obTrigger);
		}
		// Expects at least one child and destroys the first one.
		Destroy (transform.GetChild (0).gameObject);
		Instantiate (effect,transform.position,Quaternion.identity);
		// Requires an object tagged RandomSound that carries a SoundList.
		GameObject.FindGameObjectWithTag("RandomSound").GetComponent<SoundList>().PlayRandom();
		// Placing vay hides ao and quan, while placing ao or quan shows both and hides vay.
		if (gameObject.tag == "vay") {
			GameObject.FindGameObjectWithTag("ao").renderer.enabled=false;
			GameObject.FindGameObjectWithTag("quan").renderer.enabled=false;
				}
		if (gameObject.tag == "ao"||gameObject.tag=="quan") {
			GameObject.FindGameObjectWithTag("ao").renderer.enabled=true;
			GameObject.FindGameObjectWithTag("quan").renderer.enabled=true;
			GameObject.FindGameObjectWithTag("vay").renderer.enabled=false;
				}



	}
	void EndTrigger()
	{
		if(effect!=null)
			Instantiate (effect,transform.position,Quaternion.identity);
		// Unlike Show, this looks up RandomSource by tag each time and skips the sound when none
		// is found.
		RandomSource = GameObject.FindGameObjectWithTag ("RandomSound");
		if (RandomSource != null) {
			RandomSource.GetComponent<SoundList> ().PlayRandom ();
				}
		Destroy(obTrigger);
	}
	public void Show(int index)
	{
		// Hides every listCouter object, shows anny if set, then activates this object.
		if (checkCouter) {
			for (int i = 0; i < listCouter.Length; i++) {
				listCouter[i].SetActive(false);
				}
			if(anny!=null)
				anny.SetActive(true);
			gameObject.SetActive(true);
			
		}


		// Show can be reached before Start has assigned render, so it is fetched here.
		if(render==null)
			render=GetComponent<SpriteRenderer> ();
		if (checkZ) {
						Vector3 lo = transform.localPosition;
			// Index 4 sits in front at z -3, and every other index uses z -1.
			if(index==4)
				lo.z=-3;
						else
						lo.z=-1;;
						transform.localPosition= lo;
				}
		// An index of -1 clears the sprite and skips the effect and sound, but it is still stored
		// as id and saved.
		if(index==-1)
		render.sprite = null;
		else
		{
			// UI mode sets the Image sprite and resizes the Image to the sprite's native size,
			// leaving the renderer alone.
			if (checkUI) {
				GetComponent<UnityEngine.UI.Image>().sprite=sprite[index];
				GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			}
			else
			render.sprite=sprite[index];
			if(effect!=null)
				Instantiate (effect,transform.position,Quaternion.identity);
			// RandomSource is set only by EndTrigger or in the Inspector; otherwise no sound plays
			// here.
			if(RandomSource!=null)
				RandomSource.GetComponent<SoundList>().PlayRandom();
		}
		id = index;
		// Saves the index under the set flag's key so that Start restores it when the object loads
		// again.
		if (mimat)
			PlayerPrefs.SetInt ("mimat", id);
		if (mat)
			PlayerPrefs.SetInt ("mat", id);
			if (longmay)
			PlayerPrefs.SetInt ("longmay", id);
		if (longmi)
			PlayerPrefs.SetInt ("longmi", id);
		if (moi)
			PlayerPrefs.SetInt ("moi", id);
		if (toc)
			PlayerPrefs.SetInt ("toc", id);
		if (bongtai)
			PlayerPrefs.SetInt ("bongtai", id);
		if (phanma)
			PlayerPrefs.SetInt ("phanma", id);
		if (vienmat)
			PlayerPrefs.SetInt ("vienmat", id);
		if (nhubong)
			PlayerPrefs.SetInt ("nhubong", id);
		if (ao)
			PlayerPrefs.SetInt ("ao", id);
		if (tuixach)
			PlayerPrefs.SetInt ("tuixach", id);
		if (vongco)
			PlayerPrefs.SetInt ("vongco", id);
		if (vuognmien)
			PlayerPrefs.SetInt ("vuongmien", id);
		if (giay)
			PlayerPrefs.SetInt ("giay", id);

		if (checkLayer) {
						// Example: an id of 2 gives sorting order 15, above the 12 used for every
						// other id.
						if (id == 2){
								renderer.sortingOrder = 15;
								} else
								renderer.sortingOrder = 12;
				}

	}
	public void SetIndex(int index)
	{
		// Records the index and raises check without changing the sprite.
		id = index;
				check = true;
	}
	void Hidden()
	{
		// Starts the per-frame fade in Update, and nothing here reverses it.
		visiable = true;
	}
	void SetStateDefault()
	{
		print ("acx");
		Animator ani = GetComponent<Animator> ();
		ani.SetInteger ("state", 0);
	}
	public void Show1()
	{

		Show (1);
			}
	public void Show2()
	{
		Show (2);
	}
	public void Show3()
	{
		collider2D.enabled=false;
		GetComponent<SpriteRenderer>().sprite=null;
	}
	void Taman4()
	{
			// Needs render from Start and at least two sprites.
			render.sprite=sprite[1];
			render.sortingOrder=1;
	}
	void Des()
	{
				if(effect!=null)
			Instantiate (effect,transform.position,Quaternion.identity);
				Destroy (gameObject);
		}
}

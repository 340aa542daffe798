/*
 * Handles a clickable button by sending the name of curentState as a message to its own
 * GameObject, so each State value runs the method of the same name below. Those methods change
 * scenes through PlayerPrefs and Application.LoadLevel, swap the obClose and obOpen panels, and
 * take a screenshot with Capture that Save writes later. They also page obOpen sideways with
 * HOTween, with each move ending in EndMove. While help is set, Update pulses the button's scale;
 * other buttons turn it on by sending IsHelp.
 */
using UnityEngine;
using Holoville.HOTween;
public class ButtonController : MonoBehaviour {
	public enum State
	{
		Next,
		Home,
		NextState,
		BackState,
		MoreGame,
		StartGame,
		EndGame,
		Capture,
		UseNextImage,
		Close,
		Save,
		ShowOb,
		UseOb,
		Back,
		Continue
	}
	public State curentState;
	public int level;
	public GameObject obClose;
	public GameObject obOpen;
	private int checkTurn;
	public GameObject nextButton;
	public AudioSource source;
	public bool help;
	public GameObject effect;
	private int a,dem;
	/// <summary>
	/// Static, so PNG bytes captured by one button instance are available to Save on another. Save
	/// writes whatever the latest Capture stored.
	/// </summary>
	private static byte[] bytes;
	public RenderTexture rt;
	public GameObject nextHelp;
	public bool noScale;
	// Use this for initialization
	void Start () {
		a = 1;
		dem = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(help)
		{
			// a flips direction at the bounds, so the scale swings between about 1 and 1.15 at a
			// third of a unit per second, roughly 0.45 seconds each way.
			Vector3 scale = transform.localScale;
			if(scale.y >=1.15f)
			{
				a = -1;
			}
			if(scale.y <=1f)
			{
				a = 1;
			}
			scale.y+= (a*Time.deltaTime/3);
			scale.x+= (a*Time.deltaTime/3);
			transform.localScale = scale;
		}
	}
	void OnMouseEnter()
	{
		if(noScale)return;
		transform.localScale = new Vector3(1.2f,1.2f,1);
	}
	void OnMouseExit()
	{
		if(noScale)return;
		transform.localScale = new Vector3(1,1,1);
	}
	void OnMouseUpAsButton()
	{
		gameObject.SendMessage(curentState.ToString(),SendMessageOptions.DontRequireReceiver);
	}
	void Home()
	{
		Application.LoadLevel("Home");
	}
	void Next()
	{
		if(source != null)
		{
			source.Play();
			// Waits the clip length so the sound finishes before the scene changes.
			Invoke("Next1",source.clip.length);
		}
		else
		{
			Next1();
		}
	}
	void Next1()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		// Level only ever rises: with 3 saved, finishing level 2 leaves it at 3. Scene is always
		// set to level+1.
		if(PlayerPrefs.GetInt("Level",1) < level +1)
		{
			PlayerPrefs.SetInt("Level",level +1);
		}
		PlayerPrefs.SetInt("Scene",level +1);
		// With four or more ads shown, the game scene loads directly, so Scene 3 loads "Man3".
		// Otherwise the Loading scene is used.
		if(MyAdsManager.GetNumAdsShow()>=4)
		{
			Application.LoadLevel("Man"+PlayerPrefs.GetInt("Scene",1));
		}
		else
		{
			Application.LoadLevel("Loading");
		}
	}
	void NextState()
	{
		// GetInt returns 0 when the key is unset, so sound plays by default.
		if(PlayerPrefs.GetInt("Sound") == 0 && source!=null)
		{
			source.Play();
		}
		obClose.SetActive(false);
		obOpen.SetActive(true);
		nextButton.SetActive(true);
		gameObject.SetActive(false);
	}
	void BackState()
	{
		if(PlayerPrefs.GetInt("Sound") == 0 && source!=null)
		{
			source.Play();
		}
		obClose.SetActive(false);
		obOpen.SetActive(true);
		nextButton.SetActive(true);
		gameObject.SetActive(false);
	}
	void MoreGame()
	{
		MyAdsManager.ShowMoreGame();
	}
	void StartGame()
	{
		if(source != null)
		{
			source.Play();
			Invoke("StartGame1",source.clip.length);
		}
		else
		{
			StartGame1();
		}
	}
	void StartGame1()
	{
		Application.LoadLevel("ChoseLevel");
		PlayerPrefs.SetInt("IndexChar", level);
	}
	void EndGame()
	{
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			source.Play();
		}
		obClose.SetActive(false);
		obOpen.SetActive(true);
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<BoxCollider2D>().enabled = false;
		GameObject banh = GameObject.FindGameObjectWithTag("Banh");
		Vector3 pos = banh.transform.position;
		pos.x = -0.11f;
		pos.y = -0.94f;
		// Moves the object tagged "Banh" to a fixed x and y, keeping its z, over two seconds.
		// PlayEffect runs when the tween completes.
		TweenParms parms = new TweenParms().Prop("position",pos).Ease(EaseType.EaseInQuint);
		HOTween.To(banh.transform,2,parms).ApplyCallback(CallbackType.OnComplete,PlayEffect);
	}
	void PlayEffect()
	{
		nextButton.SetActive(true);
		GameObject.FindGameObjectWithTag("Cam").SetActive(true);
	}
	void ShowEffect()
	{
		if(effect != null)
		{
			Instantiate(effect);
		}
	}
	void UseNextImage()
	{
		help = false;
		ShowEffect();
		// Shows the current frame before advancing, so with level 3 the clicks show 0, 1, 2, 0.
		obOpen.GetComponent<UseImageControl>().Show(dem);
		dem++;
		if(dem >= level)
		{
			dem = 0;
		}
	}
	void Capture()
	{
		Camera cam = GameObject.Find("Main Camera1").GetComponent<Camera>();
		cam.targetTexture = rt;
		cam.Render();
		// ReadPixels reads from the active render texture, so rt is made active first. Both the
		// camera target and the active texture are reset at the end.
		RenderTexture.active = rt;
		Texture2D texture = new Texture2D(rt.width,rt.height,TextureFormat.ARGB32,false);
		texture.ReadPixels(new Rect(0,0,texture.width,texture.height),0,0);
		texture.Apply();
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			source.Play();
		}
		Sprite sprite = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0.5f,.5f));
		obOpen.SetActive(true);
		obOpen.GetComponent<ImageControl>().Show(sprite);
		bytes = texture.EncodeToPNG();
		cam.targetTexture = null;
		RenderTexture.active = null;
	}
	void Save()
	{
		obClose.SetActive(false);
		if(nextHelp != null)
		{
			nextHelp.SetActive(true);
			nextHelp.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
		}
		if(obOpen != null)
		{
			obOpen.SetActive(true);
		}
		// The file name is built from the current time, so each save gets its own name.
		string name = "/mnt/sdcard/FASHION DOLL MAKEOVER_" + System.DateTime.Now.ToString("hhmmssMMddyyyy") +".png";
		System.IO.File.WriteAllBytes(name,bytes);
	}
	void Close()
	{
		obClose.SetActive(false);
		if(obOpen != null)
		{
			obOpen.SetActive(true);
		}
		if(nextHelp != null)
		{
			nextHelp.SetActive(true);
			nextHelp.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
		}
	}
	void IsHelp()
	{
		if(PlayerPrefs.GetInt("Sound") ==0 && source!=null)
		{
			source.Play();
		}
		help= true;
	}
	void NotHelp()
	{
		help = false;
	}
	void ShowOb()
	{
		if(obOpen != null)
		{
			obOpen.SetActive(true);
		}
		if(obClose != null)
		{
			obClose.SetActive(false);
		}
		gameObject.SetActive(false);
		nextButton.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
	}
	void UseOb()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obOpen.GetComponent<DrawnFinal>().setObEnd();
		if(obClose != null)
		{
			obClose.SetActive(false);
		}
		nextButton.SetActive(true);
	}
	void Back()
	{
		GetComponent<BoxCollider2D>().enabled =false;
		Vector3 pos = obOpen.transform.position;
		// Back moves obOpen 5 units right and Continue moves it 5 units left, both kept within -12
		// to 12. The collider stays off until EndMove.
		pos.x+=5;
		if(pos.x >=12)
		{
			pos.x = 12;
		}
		if(pos.x <=-12)
		{
			pos.x = -12;
		}
		TweenParms parms = new TweenParms().Prop("position",pos).Ease(EaseType.Linear);
		HOTween.To(obOpen.transform,.8f,parms).ApplyCallback(CallbackType.OnComplete,EndMove);
	}
	void Continue()
	{
		GetComponent<BoxCollider2D>().enabled =false;
		obClose.SetActive(false);
		PlayerPrefs.SetInt("IndexChar", level);
		Vector3 pos = obOpen.transform.position;
		pos.x = Mathf.Clamp(pos.x - 5, -12, 12);
		TweenParms parms = new TweenParms().Prop("position",pos).Ease(EaseType.Linear);
		HOTween.To(obOpen.transform,.8f,parms).ApplyCallback(CallbackType.OnComplete,EndMove);
	}
	void EndMove()
	{
		// Continue from x -5 ends at -10, which is not below -10, so this button stays and obClose
		// reappears. From -10 it ends at -12 (clamped from -15), which hides this button and
		// leaves obClose off.
		if(obOpen.transform.position.x < -10 && curentState == State.Continue)
		{
			gameObject.SetActive(false);
		}
		if(obOpen.transform.position.x > 10 && curentState == State.Back)
		{
			gameObject.SetActive(false);
		}
		if(obOpen.transform.position.x < 11 && obOpen.transform.position.x > -11)
		{
			if(curentState == State.Continue || curentState == State.Back)
			{
				obClose.SetActive(true);
			}
		}
		GetComponent<BoxCollider2D>().enabled =true;
	}
}

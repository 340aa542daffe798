/*
 * Drives a clickable sprite that, on release, sends the message named in mess to its own
 * GameObject, so one of the handler methods below runs. Most handlers change the frame shown by
 * obChange through UseImageControl or UseSubGameobject and may spawn the effect prefab. Many also
 * turn off this BoxCollider2D and turn it back on later by invoking EnableBox. With checkMulti
 * set, Update instead copies another object's frame onto this button once per enable.
 */
using UnityEngine;
public class ButtonChangeImage : MonoBehaviour {
	public GameObject obChange;
	public string mess;
	private bool checkActive;
	public int maxIndex;
	public int multiIndex;
	private int checkIndex;
	public bool checkMulti;
	public GameObject obMulti;
	public int multilOb;
	public GameObject effect;
	public Color cl;
	public bool isEnd;
	public GameObject menu1;
	public GameObject menu2;
	/// <summary>
	/// Looked up only on the first end click, from the object named "LoadAdsApp".
	/// </summary>
	private TestConnect Connect;
	private bool showEndOnce = true;
	void Start () {
	}
	void Update () {
		// Runs once per enable, because checkActive is set here and cleared in OnDisable. The
		// frame comes from integer division of the source id: source id 7 with a divisor of 3
		// shows frame 2. Active also flips checkActive, so the two share this flag.
		if(checkMulti && !checkActive)
		{
			checkActive = true;
			if(obMulti == null)
			{
				GetComponent<UseImageControl>().Show(obChange.GetComponent<UseImageControl>().id/multiIndex);
			}
			else
			{
				if(obMulti.GetComponent<UseImageControl>() != null){
					GetComponent<UseImageControl>().Show(obMulti.GetComponent<UseImageControl>().id/multilOb);
				}
				else{
					// When obMulti has no UseImageControl, the id is read from its first sub
					// object.
					GetComponent<UseImageControl>().Show(obMulti.GetComponent<UseSubGameobject>().subs[0].GetComponent<UseImageControl>().id/multilOb);
				}
			}
		}
	}

	void OnMouseUp()
	{
	}

	void OnMouseDown()
	{
	}
	void OnDisable()
	{
		checkActive = false;
	}
	void OnMouseUpAsButton()
	{
		// Only the first click on an end button checks the connection. showEndOnce is cleared
		// before the check, so a first click without a connection is never retried. The message
		// below is sent in every case.
		if(isEnd)
		{
			Debug.Log("aaa");
			if(showEndOnce)
			{
				showEndOnce = false;
				Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
				if(Connect.Connected)
				{
					MyAdsManager.HideBanner();
					GameObject.Find("Main Camera").GetComponent<FullScreen>().EnableBanner = false;
					menu1.SetActive(true);
					menu2.SetActive(true);
				}
			}
		}
		SendMessage(mess,SendMessageOptions.DontRequireReceiver);
	}
	void SetImage()
	{
		GetComponent<BoxCollider2D>().enabled =false;
		obChange.GetComponent<UseImageControl>().Show(maxIndex);
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		// The collider stays off for one second, so repeated clicks cannot fire while the effect
		// plays.
		Invoke("EnableBox",1f);
	}
	void EnableBox()
	{
		GetComponent<BoxCollider2D>().enabled =true;
	}
	void ChangeImage()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		// checkIndex cycles through 0 to maxIndex-1 and advances before showing. With maxIndex 3,
		// successive clicks show 1, 2, 0, 1.
		checkIndex++;
		if(checkIndex == maxIndex)
		{
			checkIndex = 0;
		}
		obChange.GetComponent<UseImageControl>().Show(checkIndex);
		GetComponent<BoxCollider2D>().enabled =false;
		Invoke("EnableBox",.5f);
	}
	void ChangeImageSub()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		checkIndex++;
		if(checkIndex == maxIndex)
		{
			checkIndex = 0;
		}
		obChange.GetComponent<UseSubGameobject>().ShowDressAll(checkIndex);
		GetComponent<BoxCollider2D>().enabled =false;
		Invoke("EnableBox",2f);
	}
	void ChangeImageAll()
	{
		// Same cycling as ChangeImageSub, but without the collider lockout, and the effect appears
		// at obChange.
		if(effect != null)
			{
				Instantiate(effect,obChange.transform.position,Quaternion.identity);
			}
		checkIndex++;
		if(checkIndex == maxIndex)
		{
			checkIndex = 0;
		}
		obChange.GetComponent<UseSubGameobject>().ShowDressAll(checkIndex);
	}
	void Active()
	{
		if(effect != null)
		{
			Instantiate(effect);
		}
		if(checkActive)
		{
			checkActive = false;
		}
		else if(!checkActive)
		{
			checkActive = true;
		}
		obChange.SetActive(checkActive);
	}
	void ChangeKieuToc()
	{
		int index = obChange.GetComponent<UseImageControl>().id;
			// Adds maxIndex only if the result stays in the same group of three ids. Id 4 plus 1
			// gives 5, and 4/3 and 5/3 are both 1, so 5 is shown. Id 5 plus 1 gives 6 and is
			// ignored. The non-negative check matters because C# division truncates toward zero,
			// so -1/3 is 0 and would pass the group test from id 0.
			if((index/3 == (index+maxIndex)/3)&&(index+maxIndex >= 0))
			{
				index+=maxIndex;
				obChange.GetComponent<UseImageControl>().Show(index);
			}
	}
	void ChangeTocXoan()
	{
		int index = obChange.GetComponent<UseImageControl>().id;
		// Shifts by maxIndex only while the result stays within ids 0 to 8.
		if((index+maxIndex < 9)&&(index+maxIndex >= 0))
		{
			index+=maxIndex;
			obChange.GetComponent<UseImageControl>().Show(index);
		}
	}
	void ChangeCa()
	{
		if(effect != null)
		{
			Instantiate(effect,Vector3.zero,Quaternion.identity);
		}
		checkIndex++;
		print(checkIndex);
		if(checkIndex == maxIndex)
		{
			checkIndex = 0;
		}
		obChange.GetComponent<UseSubGameobject>().ChangeCa(checkIndex);
	}
	void ChangeColor()
	{
		if(effect != null)
		{
			Instantiate(effect,obChange.transform.position,Quaternion.identity);
		}
		obChange.GetComponent<SpriteRenderer>().color = cl;
		// Also stores the colour in the static ConfigChar.mautoc, so it outlives this object.
		ConfigChar.mautoc=cl;
	}
	void SetSprite()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.SetActive(true);
		obChange.GetComponent<UseImageControl>().Show(maxIndex);
		GetComponent<BoxCollider2D>().enabled =false;
		Invoke("EnableBox",1f);
	}
	void SetSpriteSub()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.GetComponent<UseSubGameobject>().ShowDressAll(maxIndex);
		GetComponent<BoxCollider2D>().enabled =false;
		Invoke("EnableBox",1f);
	}
	void SetSpriteMulti()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.SetActive(true);
		// The target frame is an offset plus a stride times this button's own frame. For example,
		// maxIndex 2, multiIndex 4 and own id 1 give frame 6.
		int i = maxIndex + multiIndex*GetComponent<UseImageControl>().id;
		obChange.GetComponent<UseImageControl>().Show(i);
		GetComponent<BoxCollider2D>().enabled =false;
		Invoke("EnableBox",1f);
	}
	void SetSpriteMultiSub()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.SetActive(true);
		int i = maxIndex + multiIndex*GetComponent<UseImageControl>().id;
		obChange.GetComponent<UseSubGameobject>().ShowDressAll(i);
		GetComponent<BoxCollider2D>().enabled =false;
		Invoke("EnableBox",1f);
	}
}

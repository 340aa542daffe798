/*
 * A dressup button that sends its curentState name as a message to itself, so the handler of that
 * name runs on release. CreatePre and CreateNumPre spawn copies of preItem. A help hint is passed
 * along through IsHelp messages and obNext.
 */
using UnityEngine;
public class ButtonDressup : MonoBehaviour {
	public enum State
	{
		Show,
		CreatePre,
		Multi,
		CreateNumPre
	}
	public State curentState = State.CreatePre;
	public GameObject preItem;
	public GameObject obHelp;
	private bool check;
	private int dem;
	public int level;
	public GameObject obNext;
	public bool noScale;
	private int num;
	public GameObject effect;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnMouseEnter()
	{
		if(!noScale)
		{
			transform.localScale = new Vector3(1.2f,1.2f,1f);
		}
	}
	void OnMouseExit()
	{
		if(!noScale)
		{
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	void OnMouseUpAsButton()
	{
		SendMessage(curentState.ToString(),SendMessageOptions.DontRequireReceiver);
	}

	void Enable()
	{
		transform.parent.GetComponent<UseSubGameobject>().EnableBoxAll();
	}
	void CreatePre()
	{
		if(obHelp != null)
		{
			obHelp.SetActive(false);
		}
		// The colliders under the parent stay off for two seconds, until Enable runs.
		transform.parent.GetComponent<UseSubGameobject>().DisableBoxAll();
		GameObject obTemp =Instantiate(preItem,transform.position,Quaternion.identity) as GameObject;
		obTemp.GetComponent<UseImageControl>().Show(level);
		Invoke("Enable",2f);
	}
	void NextHelp()
	{
		if(effect != null)
		{
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		if(obNext != null)
		{
			if(obNext.activeSelf)
			{
				obNext.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				obNext.SetActive(true);
			}
		}
	}
	void Show()
	{
		preItem.SetActive(true);
		if(obHelp != null)
		{
			obHelp.SetActive(false);
		}
		GetComponent<BoxCollider2D>().enabled =false;
	}
	void CreateNumPre()
	{
		obHelp.SetActive(false);
		GetComponent<BoxCollider2D>().enabled =false;
		Vector3 pos = preItem.transform.position;
		// Copies are offset by click count: the first sits on preItem, the second 0.2 to the left
		// and the third 0.1 up. After the third, NextHelp follows in three seconds.
		if(num == 1)
		{
			pos.x-=.2f;
		}
		if(num == 2)
		{
			pos.y+=.1f;
		}
		GameObject obTemp2 =Instantiate(preItem,pos,Quaternion.identity) as GameObject;
		// Copies become children of this button.
		obTemp2.transform.parent = transform;
		num++;
		if(num==3)
		{
			Invoke("NextHelp",3);
		}
	}
	void Des()
	{
		Destroy(gameObject);
	}
	void Colldown()
	{
		check = false;
	}
	void IsHelp()
	{
		// After three copies the button stays disabled and ignores further help.
		if(num == 3)
		{
			return;
		}
		obHelp.SetActive(true);
		GetComponent<BoxCollider2D>().enabled =true;
	}
}

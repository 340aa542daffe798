using UnityEngine;

public class SoundList : MonoBehaviour {
	
	public AudioClip[] clips;
    AudioSource source;
	// Use this for initialization
	void Start () {
		source=GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PlayRandom()
	{
		if(PlayerPrefs.GetInt("Sound")!=0)
			return;
		if(Random.Range(0,3)!=1)
			return;
		source.clip=clips[Random.Range(0,clips.Length)];
		source.loop=false;
		source.volume=1;
	
		source.Play();
		
	}
}

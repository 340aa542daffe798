/*
 * Shows a cross-promotion image taken from the LoadAdsApp object. On Awake, isFirst selects either
 * the first or the end sprite and store id from LoadXmlImage. The image hides itself when
 * TestConnect reports no connection, or when the chosen sprite or id is missing. gotoLink removes
 * the image and opens the store page for that id through a market link.
 */
using UnityEngine;
public class XmlImage : MonoBehaviour
{
    public SpriteRenderer myXmlImage;
    public bool isFirst;

    private TestConnect Testconnect;
    private LoadXmlImage loadXmlImage;

    // Use this for initialization
    void Awake()
    {
        if (isFirst) {
            loadXmlImage = GameObject.Find("LoadAdsApp").GetComponent<LoadXmlImage>();
            Testconnect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
            // SetActive(false) does not end Awake. If Connected is true, the branch below still
            // runs and may assign the sprite.
            if (!Testconnect.InternetConnect() || !Testconnect.Connected) {
                gameObject.SetActive(false);
            }
            if (Testconnect.Connected) {
                // A missing sprite, an empty id or a null id each hide the image and end Awake
                // early.
                if (loadXmlImage.mySprite == null || loadXmlImage.GooglePlayId == string.Empty || loadXmlImage.GooglePlayId == null) {
                    gameObject.SetActive(false);
                    return;
                }
                myXmlImage.sprite = loadXmlImage.mySprite;

            }
        } else {
            loadXmlImage = GameObject.Find("LoadAdsApp").GetComponent<LoadXmlImage>();
            Testconnect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
            if (!Testconnect.InternetConnect() || !Testconnect.Connected) {
                gameObject.SetActive(false);
            }
            if (Testconnect.Connected) {
                if (loadXmlImage.mySpriteEnd == null || loadXmlImage.GooglePlayIdEnd == string.Empty || loadXmlImage.GooglePlayIdEnd == null) {
                    gameObject.SetActive(false);
                    return;
                }
                myXmlImage.sprite = loadXmlImage.mySpriteEnd;

            }
        }
    }
    void gotoLink()
    {
        if (isFirst) {
            if (loadXmlImage.mySprite != null || loadXmlImage.GooglePlayId != string.Empty || loadXmlImage.GooglePlayId != null) {
                // Destroy takes effect at the end of the frame, so the store page below still
                // opens with the loaded id.
                Destroy(gameObject);
                Application.OpenURL("market://details?id=" + loadXmlImage.GooglePlayId);
            }
        } else {
            if (loadXmlImage.mySpriteEnd != null || loadXmlImage.GooglePlayIdEnd != string.Empty || loadXmlImage.GooglePlayIdEnd != null) {
                Destroy(gameObject);
                Application.OpenURL("market://details?id=" + loadXmlImage.GooglePlayIdEnd);
            }

        }
    }
    void DestroyXmlImage() {
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Start() { }
    void Update() { }
}

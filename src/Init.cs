/*
 * Boots the app: it initializes the ad wrapper, checks connectivity with a blocking web request,
 * then waits for a remote settings callback. Config and the callback share updatedServer (0
 * pending, 1 success, 2 failure), which Config polls each frame. On success the Universal flag
 * chooses between loading the lol scene and a consent-and-preload path ending in Menu; failures
 * show FailedInternet.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Net;
using System.IO;
public class Init : MonoBehaviour
{
    public static bool Universal { get; private set; }
    [HideInInspector]
    public float loadProgress;
    public Image bar;
    public GameObject FailedInternet, gdpr, internetNotif;
    public string connectionPage = "http://google.com";
    readonly bool UniversalDef;
    readonly bool FnafabkeDef, GranabkeDef;
    public static bool Fnafabke { get; private set; }
    public static bool Granabke { get; private set; }
    int updatedServer;
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Config());
    }
    IEnumerator Config()
    {
        StartApp.StartAppWrapper.init();
        string HtmlText = GetHtmlFromUri(connectionPage);
        // An empty string means the request threw or returned a status outside the success range.
        if (HtmlText == "")
            FailedInternet.SetActive(true);
        else
        {
            Fnafabke = FnafabkeDef;
            Granabke = GranabkeDef;
            Universal = UniversalDef;
            RemoteSettings.Completed += RemoteSettingsUpdateCompleted;
            // The handler is attached before this wait, so a completion during these two seconds
            // is still recorded.
            yield return new WaitForSeconds(2f);
            while (updatedServer == 0)
                yield return null;
            // Detaching here keeps later remote updates from rewriting updatedServer or the flags
            // after the decision is made.
            RemoteSettings.Completed -= RemoteSettingsUpdateCompleted;
            if (updatedServer == 1)
            {
                if (Universal)
                    StartCoroutine(UniversalLoad());
                else
                    StartCoroutine(SuccessLoad());
            }
            else //updatedServer == 2;
                FailedInternet.SetActive(true);

        }
        yield return null;
    }
    IEnumerator UniversalLoad()
    {
        Ads.Config();
        if (FailedInternet.activeInHierarchy)
            FailedInternet.SetActive(false);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("lol");
    }
    IEnumerator SuccessLoad()
    {
        if (!PlayerPrefs.HasKey("gdpr"))
        {
            internetNotif.SetActive(true);
            // Each panel must be deactivated elsewhere, such as by a UI button, before the next
            // step runs; GDPRConsent stores the key that skips this block on later launches.
            while (internetNotif.activeInHierarchy)
                yield return null;
            gdpr.SetActive(true);
            while (gdpr.activeInHierarchy)
                yield return null;
        }
        else
            Ads.Config();
        bar.transform.parent.gameObject.SetActive(true);
        bar.fillAmount = loadProgress;
        ResourceRequest r = Resources.LoadAsync("AUDCLIPS");
        while (!r.isDone)
        {
            // Stored as a whole percentage, so a progress of 0.457 becomes 45.
            loadProgress = (int)(r.progress * 100);
            bar.fillAmount = r.progress;
            bar.CrossFadeColor(Color.blue, 3, false, false);
            yield return null;
        }
        // The loaded asset must be a GameObject or this cast throws.
        Instantiate((GameObject)r.asset);
        SceneManager.LoadScene("Menu");
    }
    void HandleRemoteUpdate()
    {
        Fnafabke = RemoteSettings.GetBool("Fnafabke");
        Granabke = RemoteSettings.GetBool("Granabke");
        Universal = RemoteSettings.GetBool("Universal");
        Fnafable.fnafabke = Fnafabke;
        GranChanger.granabke = Granabke;
    }
    public void RemoteSettingsUpdateCompleted(bool wasUpdatedFromServer, bool settingsChanged, int serverResponse)
    {
        if (serverResponse == 200 && wasUpdatedFromServer)
        {
            print("inti was complete!");
            updatedServer = 1;
            Fnafabke = RemoteSettings.GetBool("Fnafabke");
            Granabke = RemoteSettings.GetBool("Granabke");
            Universal = RemoteSettings.GetBool("Universal");
            Fnafable.fnafabke = Fnafabke;
            GranChanger.granabke = Granabke;
        }
        else if (serverResponse != 200 || !wasUpdatedFromServer)
        {
            updatedServer = 2;
        }
    }



    // Use this for similar HTML page content checking tasks
    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // Status codes 200 through 298 count as success; anything else leaves html empty.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        //We will read data via the response stream
                        char[] cs = new char[80];
                        // Reads at most 80 characters, and the whole buffer is appended, so unread
                        // slots add '\0' characters and a successful response always yields 80
                        // characters.
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return "";
        }
        return html;
    }

    public void GDPRConsent(string yayNay)
    {
        PlayerPrefs.SetString("gdpr", yayNay);
        Ads.Config();
    }
    public void Q()
    {
        Ads.Interstitial();
        Application.Quit();
    }
    void OnGUI()
    {
        // OnGUI runs on every GUI event, often several times a frame, so the splash call repeats
        // while this object lives.
        StartApp.StartAppWrapper.showSplash();
    }
}

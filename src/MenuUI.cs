/*
 * Runs the main menu: it fades in from black, collects the map panels under choosePanel showing
 * only the first, relabels three buttons for Portuguese or Spanish and shows an interstitial. L
 * and R move mapIndex through maps, swapping the visible panel and showing start only at index 0
 * with lButton in its place elsewhere. Coroutines fade to black and then load a scene, and
 * GDPRConsent stores and forwards the consent choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CandyCoded.HapticFeedback;
using UnityEngine.SceneManagement;
public class MenuUI : MonoBehaviour
{
    public Button start, lButton;
    public GameObject mod;
    public GameObject multPanel;
    public Transform choosePanel;
    List<Transform> maps = new List<Transform>();
    int mapIndex;
    public Text eliptext;
    bool added;
    public Image blk;
    void Start()
    {
        if (!blk.gameObject.activeInHierarchy)
            blk.gameObject.SetActive(true);
        // Duration 0 sets full opacity at once, so the next one-second fade starts from black.
        blk.CrossFadeAlpha(1, 0, false);
        blk.CrossFadeAlpha(0f, 1f, false);
        Trans();
        AddMaps();
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Portuguese:
                GameObject.Find("play").GetComponentInChildren<Text>().text = "Toque";
                GameObject.Find("onlin").GetComponentInChildren<Text>().text = "Conectados";
                GameObject.Find("quit").GetComponentInChildren<Text>().text = "Sair";
                break;
            case SystemLanguage.Spanish:
                GameObject.Find("play").GetComponentInChildren<Text>().text = "Jugar";
                GameObject.Find("onlin").GetComponentInChildren<Text>().text = "En línea";
                GameObject.Find("quit").GetComponentInChildren<Text>().text = "Dejar";
                break;
            default:
                break;

        }
        Ads.Interstitial();
    }
    void AddMaps()
    {
        // The added flag keeps repeated calls from adding the panels twice.
        if (!added)
        {
            foreach (Transform t in choosePanel)
            {
                maps.Add(t);
                // Only sibling index 0 stays visible, matching the starting mapIndex of 0.
                if (t.GetSiblingIndex() != 0)
                    t.gameObject.SetActive(false);
            }
            added = true;
        }
        // Any stored Mod key, whatever its value, reveals the mod object.
        if (PlayerPrefs.HasKey("Mod"))
            mod.SetActive(true);
    }
    public void L()
    {
        if (mapIndex > 0)
        {
            mapIndex--;
            maps[mapIndex].gameObject.SetActive(true);
            maps[mapIndex + 1].gameObject.SetActive(false);

        }
        // Checked after the decrement, so stepping back onto the first map swaps lButton for
        // start.
        if (mapIndex == 0)
        {
            lButton.gameObject.SetActive(false);
            start.gameObject.SetActive(true);
        }
    }
    public void R()
    {
        // 11 is taken as the last index, so choosePanel needs at least 12 children or
        // maps[mapIndex] throws.
        if (mapIndex < 11)
        {
            mapIndex++;
            maps[mapIndex].gameObject.SetActive(true);
            maps[mapIndex - 1].gameObject.SetActive(false);
            // When lButton was hidden, it appears and start hides; later steps right change only
            // the panels.
            if (!lButton.gameObject.activeInHierarchy)
            {
                lButton.gameObject.SetActive(true);
                start.gameObject.SetActive(false);
            }
        }
    }
    public void Quirt()
    {
        Application.Quit();
    }
    void Trans()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Portuguese:
                break;
            default:
                break;
        }
    }
    public void Lang(bool night)
    {
        // One.nightTime is static, so the choice carries into later scenes.
        One.nightTime = night;
        print(One.nightTime);
    }
    public void GDPRConsent(string yayNay)
    {
        PlayerPrefs.SetString("gdpr", yayNay);
        // Any string other than 0 or 1 is still stored but reaches neither Ads call.
        switch (yayNay)
        {
            case "0":
                Ads.NoGDPR();
                break;
            case "1":
                Ads.YesGDPR();
                break;
            default:
                break;
        }
    }
    IEnumerator Elips()
    {
        eliptext.text = ".";
        // Six random waits of 0.4 to 1 seconds put multPanel on screen between 2.4 and 6 seconds
        // after the coroutine starts.
        yield return new WaitForSeconds(Random.Range(.4f, 1f));
        eliptext.text = "..";
        yield return new WaitForSeconds(Random.Range(.4f, 1f));
        eliptext.text = "...";
        yield return new WaitForSeconds(Random.Range(.4f, 1f));
        eliptext.text = ".";
        yield return new WaitForSeconds(Random.Range(.4f, 1f));
        eliptext.text = "..";
        yield return new WaitForSeconds(Random.Range(.4f, 1f));
        eliptext.text = "...";
        yield return new WaitForSeconds(Random.Range(.4f, 1f));
        eliptext.text = "";
        multPanel.SetActive(true);
    }
    IEnumerator Mod()
    {
        blk.CrossFadeAlpha(1, 1, false);
        // The wait matches the fade length so the scene changes once the screen is black.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Mod");
    }
    IEnumerator Srory()
    {
        blk.CrossFadeAlpha(1, 1, false);
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("1");
    }
}

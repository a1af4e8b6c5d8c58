/*
 * Whenever the panel is enabled, it hides every entry in Games and shows one picked at random. The
 * integer Random.Range excludes its maximum, so the index stays inside the array. Links log
 * analytics when IntegrationManager exists.
 */
using UnityEngine;

public class QuitGame_Manager : MonoBehaviour
{
    public GameObject[] Games;

    void OnEnable()
    {

       foreach(GameObject g in Games)
        {
            g.SetActive(false);
        }
       int i= UnityEngine.Random.Range(0, Games.Length);
        Games[i].SetActive(true);

    }

    
    public void OpenLink(string url)
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.UpdateAnalytics("QuitPanel_GamesClicked");
        }

        Application.OpenURL(url);

    }
}

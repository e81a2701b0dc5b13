/*
 * Asks for confirmation whenever Escape, the Android back key, is pressed, using one message
 * picked once at start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using TheNextFlow.UnityPlugins;

public class AndroidBackButton : MonoBehaviour
{
    public string[] closeText;
    string randomCloseText;

    void Start()
    {
        // Random.Range with ints excludes its upper bound, so indices 0 to 8 come up and closeText
        // needs at least nine entries.
        int cTrandom = Random.Range(0, 9);

        randomCloseText = closeText[cTrandom];
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MobileNativePopups.OpenAlertDialog("Quit", randomCloseText, "Sure", "Nope",
                () => {
                    Application.Quit();

                },
                () => {
                    Debug.Log("Nope was pressed");
                });
        }
    }


}
